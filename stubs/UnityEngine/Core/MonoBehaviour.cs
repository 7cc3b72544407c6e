// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and print; messages are found by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Hands coroutines and the Invoke, CancelInvoke and IsInvoking calls, together with this
    /// behaviour, to EngineLoop, and sends print to Debug.Log.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = EngineLoop.CallRoutine(this, methodName);
            if (routine == null)
            {
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
