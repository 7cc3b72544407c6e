// Stand-in for Unity's player loop: object registry, messages, frames, coroutines, Invoke, Destroy
// and scene loads, driven by the host (Frame) and the tests (Reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private struct Delayed
        {
            public Object target;
            public float time;
        }

        private struct LaterAction
        {
            public Action action;
            public int frame;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        private struct PointerState
        {
            public bool down;
            public Vector2 pos;
        }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Component> s_Components = new List<Component>();
        private static readonly List<Delayed> s_Destroy = new List<Delayed>();
        private static readonly List<LaterAction> s_Later = new List<LaterAction>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
        private static readonly Queue<PointerState> s_Pointer = new Queue<PointerState>();
        private static int s_PendingScene = -1;
        private static AsyncOperation s_PendingAsync;
        private static bool s_PointerDown;
        private static Vector2 s_PointerPos;
        internal static int s_ActiveScene;

        static EngineLoop()
        {
            PinCulture();
        }

        /// <summary>
        /// Unity leaves the thread culture as the system sets it, so number text can vary by
        /// locale; here every thread is pinned to the invariant culture.
        /// </summary>
        internal static void PinCulture()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public static void RegisterScene(int index, Action build)
        {
            s_Scenes[index] = build;
        }

        public static void Later(Action a, int frames = 1)
        {
            LaterAction l = new LaterAction();
            l.action = a;
            l.frame = Time.s_FrameCount + Math.Max(1, frames);
            s_Later.Add(l);
        }

        public static void SetPointer(bool down, Vector2 screenPos)
        {
            PointerState p = new PointerState();
            p.down = down;
            p.pos = screenPos;
            s_Pointer.Enqueue(p);
        }

        // Makes go a prefab template, as a prefab asset is: never awake in the scene, kept across
        // scene loads, and its copies come out active (when go's own flag is set).
        public static void Prefab(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.m_IsPrefab = true;
            if (was)
            {
                Deactivate(go);
            }
        }

        public static IEnumerable<T> Active<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in s_Components)
            {
                if (c is T t && !c.m_Destroyed && c.m_GameObject != null && c.m_GameObject.activeInHierarchy)
                {
                    list.Add(t);
                }
            }
            return list;
        }

        public static IEnumerable<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && !go.m_IsPrefab && go.m_Transform.m_Parent == null)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        internal static List<GameObject> AllObjects()
        {
            return new List<GameObject>(s_Objects);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
            }
            foreach (Component c in s_Components)
            {
                c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Components.Clear();
            s_Destroy.Clear();
            s_Later.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Pointer.Clear();
            s_PendingScene = -1;
            s_PendingAsync = null;
            PhysicsEngine.Reset();
            s_PointerDown = false;
            s_PointerPos = Vector2.zero;
            s_ActiveScene = 0;
            Input.s_Touches = new Touch[0];
            Input.s_MousePosition = Vector2.zero;
            Input.s_Held = false;
            Input.s_Down = false;
            Input.s_Up = false;
            Time.s_Time = 0f;
            Time.s_DeltaTime = 0f;
            Time.s_FixedTime = 0f;
            Time.s_FrameCount = 0;
            Time.s_InFixedStep = false;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Application.s_QuitRequested = false;
            Application.s_OpenedUrls.Clear();
            PlayerPrefs.Reload();
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.s_FrameCount++;
            Time.s_DeltaTime = dt * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            RunLater();
            UpdateInput();

            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Started && CanRun(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }

            // Unity caps the fixed steps of one frame by Time.maximumDeltaTime; this loop has no
            // cap, so a large dt runs as many FixedUpdate and physics steps as it covers, e.g. a
            // dt of 1 at the default fixedDeltaTime of 0.02 runs about 50 steps in one frame.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    PhysicsEngine.Step(Time.fixedDeltaTime);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }

            CallAll("Update");
            RunCoroutines();
            RunInvokes();
            CallAll("LateUpdate");
            Camera.RenderCameras();
            // Unity destroys objects after the Update loop but before rendering; here pending
            // destroys run only after Camera.RenderCameras, so objects destroyed this frame are
            // still present while the cameras render.
            RunDestroys();
            RunSceneLoad();
        }

        private static bool CanRun(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.m_GameObject.activeInHierarchy;
        }

        private static void CallAll(string message)
        {
            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Started && CanRun(mb))
                {
                    Call(mb, message);
                }
            }
        }

        private static void RunLater()
        {
            if (s_Later.Count == 0)
            {
                return;
            }
            List<LaterAction> due = new List<LaterAction>();
            for (int i = 0; i < s_Later.Count; i++)
            {
                if (s_Later[i].frame <= Time.s_FrameCount)
                {
                    due.Add(s_Later[i]);
                    s_Later.RemoveAt(i);
                    i--;
                }
            }
            foreach (LaterAction l in due)
            {
                try
                {
                    l.action();
                }
                catch (Exception e)
                {
                    LogException(e, "EngineLoop.Later");
                }
            }
        }

        /// <summary>
        /// Unity reports device touches, several at once; here one simulated finger with id 0 is
        /// built from the queued SetPointer states, and the loop stops at the first change of down,
        /// so a press and a release queued together take two frames: Began on the first, Ended on
        /// the next.
        /// </summary>
        private static void UpdateInput()
        {
            bool wasDown = s_PointerDown;
            Vector2 lastPos = s_PointerPos;
            while (s_Pointer.Count > 0)
            {
                PointerState p = s_Pointer.Dequeue();
                s_PointerPos = p.pos;
                if (p.down != s_PointerDown)
                {
                    s_PointerDown = p.down;
                    break;
                }
            }
            Input.s_Down = !wasDown && s_PointerDown;
            Input.s_Up = wasDown && !s_PointerDown;
            Input.s_Held = s_PointerDown;
            Input.s_MousePosition = s_PointerPos;
            if (!wasDown && !s_PointerDown)
            {
                Input.s_Touches = new Touch[0];
                return;
            }
            Touch t = new Touch();
            t.fingerId = 0;
            t.position = s_PointerPos;
            if (!wasDown)
            {
                t.phase = TouchPhase.Began;
                t.deltaPosition = Vector2.zero;
            }
            else if (!s_PointerDown)
            {
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
            }
            else
            {
                t.deltaPosition = s_PointerPos - lastPos;
                t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
            }
            Input.s_Touches = new Touch[] { t };
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Register(Component c)
        {
            s_Components.Add(c);
        }

        internal static void Replace(Component old, Component now)
        {
            int i = s_Components.IndexOf(old);
            if (i >= 0)
            {
                s_Components[i] = now;
            }
            else
            {
                s_Components.Add(now);
            }
        }

        // ---- messages ----

        // The method a message calls: with no parameter, or (when allowArg) with one.
        private static MethodInfo FindMethod(Type type, string name, bool allowArg)
        {
            MethodInfo found;
            if (s_Methods.TryGetValue((type, name, allowArg), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= (allowArg ? 1 : 0) && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length == 0)
                        {
                            found = m;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Methods[(type, name, allowArg)] = found;
            return found;
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                return m.Invoke(mb, ps.Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, mb.GetType().Name + "." + m.Name);
            }
            catch (ArgumentException e)
            {
                LogException(e, mb.GetType().Name + "." + m.Name);
            }
            return null;
        }

        internal static void LogException(Exception e, string where)
        {
            Console.Error.WriteLine("Exception in " + where + ": " + e);
        }

        private static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, false);
            if (m == null)
            {
                return;
            }
            object result = Invoke(mb, m, null);
            if (result is IEnumerator routine && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                StartCoroutine(mb, routine);
            }
        }

        /// <summary>
        /// Unity's SendMessage by default logs an error when no component has the method; here a
        /// message with no receiver is dropped silently.
        /// </summary>
        public static void Send(GameObject go, string message, object arg)
        {
            if (!Object.IsAlive(go) || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), message, true);
                if (m != null)
                {
                    Invoke(mb, m, arg);
                }
            }
        }

        // ---- activation ----

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                Activate(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_EnableSent && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableSent = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Disable(c as MonoBehaviour);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
            // Coroutines stop when their object is deactivated.
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner.m_GameObject == go)
                {
                    co.m_Done = true;
                }
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb != null && mb.m_EnableSent)
            {
                mb.m_EnableSent = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled)
            {
                Activate(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float t)
        {
            Delayed d = new Delayed();
            d.target = obj;
            d.time = Time.s_Time + t;
            s_Destroy.Add(d);
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < s_Destroy.Count; i++)
            {
                if (s_Destroy[i].time <= Time.s_Time + 1e-6f)
                {
                    Object o = s_Destroy[i].target;
                    s_Destroy.RemoveAt(i);
                    i--;
                    if (Object.IsAlive(o))
                    {
                        DestroyNow(o);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                SendOnDestroy(go);
                if (go.m_Transform.m_Parent != null)
                {
                    go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                }
                MarkDestroyed(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    if (mb.m_Awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
                if (c.m_GameObject != null)
                {
                    c.m_GameObject.m_Components.Remove(c);
                }
                c.m_Destroyed = true;
                s_Components.Remove(c);
                StopOwned(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                SendOnDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                s_Components.Remove(c);
                StopOwned(c);
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        private static void StopOwned(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == mb)
                {
                    co.m_Done = true;
                }
            }
            s_Invokes.RemoveAll(e => e.owner == mb);
        }

        // ---- coroutines ----

        internal static IEnumerator CallRoutine(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, false);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Invoke(mb, m, null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = mb;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e, "coroutine of " + co.m_Owner.GetType().Name);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_ReadyFrame = Time.s_FrameCount + 1;
                WaitForSeconds w = y as WaitForSeconds;
                co.m_ReadyTime = w != null ? Time.time + w.m_Seconds : 0f;
                return;
            }
        }

        /// <summary>
        /// Unity resumes WaitForFixedUpdate after FixedUpdate and WaitForEndOfFrame after
        /// rendering; here any yielded value other than an IEnumerator, WaitForSeconds, Coroutine
        /// or AsyncOperation, null included, resumes after Update on the next frame.
        /// </summary>
        private static bool IsReady(Coroutine co)
        {
            if (Time.s_FrameCount < co.m_ReadyFrame)
            {
                return false;
            }
            object w = co.m_Wait;
            if (w is WaitForSeconds)
            {
                return Time.s_Time >= co.m_ReadyTime - 1e-6f;
            }
            if (w is Coroutine other)
            {
                return other.m_Done;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                MonoBehaviour mb = co.m_Owner;
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (IsReady(co))
                {
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = mb;
            e.method = method;
            e.time = Time.s_Time + time;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(e => e.owner == mb && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_Invokes.Exists(e => e.owner == mb && e.method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (Time.s_Time + 1e-6f < e.time)
                {
                    continue;
                }
                s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, false);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Invoke(e.owner, m, null);
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(int index)
        {
            s_PendingScene = index;
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_SceneIndex = index;
            s_PendingAsync = op;
            return op;
        }

        /// <summary>
        /// Real async loading advances with the load work; here progress rises a fixed 0.3 per
        /// frame, 0.3, 0.6 then 0.9, and on a later frame with allowSceneActivation set it jumps to
        /// 1 and the scene loads.
        /// </summary>
        private static void RunSceneLoad()
        {
            if (s_PendingScene >= 0)
            {
                int index = s_PendingScene;
                s_PendingScene = -1;
                LoadNow(index);
                return;
            }
            AsyncOperation op = s_PendingAsync;
            if (op == null)
            {
                return;
            }
            if (op.m_Progress < 0.9f)
            {
                op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
            }
            else if (op.allowSceneActivation)
            {
                s_PendingAsync = null;
                op.m_Progress = 1f;
                op.m_IsDone = true;
                LoadNow(op.m_SceneIndex);
            }
        }

        private static void LoadNow(int index)
        {
            Action build;
            if (!s_Scenes.TryGetValue(index, out build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: no builder is registered.");
                return;
            }
            foreach (GameObject go in Roots())
            {
                if (!go.m_KeepOnLoad && !go.m_Destroyed)
                {
                    DestroyNow(go);
                }
            }
            s_ActiveScene = index;
            build();
        }
    }
}
