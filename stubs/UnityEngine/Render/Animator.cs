// Stand-in for Unity's Animator, AnimatorStateInfo and AnimationClip: plain state, only the members src calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string name)
        {
            stateName = name;
        }

        // True only for the state last played; with none played the info is empty.
        public bool IsName(string name)
        {
            return stateName != null && stateName == name;
        }
    }

    // There are no controller assets: the animator remembers its parameters and the last state
    // played, and nothing moves.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private string currentState;

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        // Leaves recorder playback mode; the stand-in has no recorder, so the state stays.
        public void StopPlayback()
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }
    }
}
