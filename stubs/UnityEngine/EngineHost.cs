// Stand-in for Unity's player loop, written for this project: it keeps the live objects, sends the
// messages (Awake, OnEnable, Start, Update...) found by reflection on the most derived type, steps
// the coroutines on one thread and runs the frames in Unity's order. The host program (example/)
// builds the scene between BeginScene and EndScene, then calls RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The fixed, deterministic length of a frame.</summary>
        public const float FrameTime = 1f / 60f;

        private static readonly List<Object> s_Objects = new List<Object>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_Methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static readonly HashSet<MonoBehaviour> s_EnabledSent = new HashSet<MonoBehaviour>();
        private static int s_DeferDepth;
        private static float s_FixedAccumulator;
        private static bool s_InEndOfFrame;
        private static bool s_InCoroutinePhase;

        /// <summary>Called by Application.OpenURL with the address.</summary>
        public static Action<string> OpenURLHandler;
        /// <summary>Called by Application.Quit.</summary>
        public static Action QuitHandler;

        #region Registry

        internal static void Register(Object o)
        {
            s_Objects.Add(o);
            if (o is MonoBehaviour b)
            {
                s_Behaviours.Add(b);
            }
        }

        internal static IEnumerable<Object> AllObjects()
        {
            return s_Objects.Where(o => !o.m_Destroyed).ToList();
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return s_Objects.OfType<T>().Where(c => !c.m_Destroyed && c.m_GameObject != null && c.m_GameObject.activeInHierarchy).ToList();
        }

        internal static bool IsActiveSceneObject(Object o)
        {
            if (o is GameObject go)
            {
                return go.activeInHierarchy;
            }
            if (o is Component c)
            {
                return c.m_GameObject != null && c.m_GameObject.activeInHierarchy;
            }
            return true;
        }

        /// <summary>Every live GameObject, in creation order (for the host's screen print).</summary>
        public static IEnumerable<GameObject> GameObjects()
        {
            return s_Objects.OfType<GameObject>().Where(g => !g.m_Destroyed).ToList();
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                    if (method != null)
                    {
                        break;
                    }
                }
                s_Methods[key] = method;
            }
            return method;
        }

        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo method = FindMethod(b.GetType(), message);
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            // Any message that returns an IEnumerator is run as a coroutine here, Awake and Update
            // included; Unity accepts this for Start and some event messages but reports an error
            // for Update, LateUpdate and FixedUpdate.
            if (result is IEnumerator routine)
            {
                StartCoroutine(b, routine, message);
            }
        }

        /// <summary>Sends a message to every behaviour of a GameObject, as SendMessage does.</summary>
        internal static void SendToObject(GameObject go, string message, object argument = null, bool toDisabled = false)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                // With toDisabled false, disabled behaviours are skipped, whereas Unity's
                // SendMessage also reaches disabled scripts on an active object.
                if (b.isActiveAndEnabled || (toDisabled && go.activeInHierarchy))
                {
                    Send(b, message, argument);
                }
            }
        }

        private static void Activate(MonoBehaviour b)
        {
            if (b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy && s_EnabledSent.Add(b))
            {
                Send(b, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour b)
        {
            if (s_EnabledSent.Remove(b))
            {
                Send(b, "OnDisable");
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (s_DeferDepth == 0 && c is MonoBehaviour b)
            {
                Activate(b);
            }
        }

        internal static void OnBehaviourEnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (s_DeferDepth > 0 || !(behaviour is MonoBehaviour b))
            {
                return;
            }
            if (enabled)
            {
                Activate(b);
            }
            else
            {
                Deactivate(b);
            }
        }

        private static IEnumerable<GameObject> ActiveHierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToList())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    foreach (GameObject g in ActiveHierarchy(child.gameObject))
                    {
                        yield return g;
                    }
                }
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            if (s_DeferDepth > 0)
            {
                return;
            }
            foreach (GameObject g in ActiveHierarchy(go).ToList())
            {
                foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (active)
                    {
                        Activate(b);
                    }
                    else
                    {
                        Deactivate(b);
                        StopCoroutines(b, c => true);
                    }
                }
            }
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (s_DeferDepth == 0 && go.activeInHierarchy)
            {
                OnHierarchyActiveChanged(go, true);
            }
        }

        private sealed class Deferral : IDisposable
        {
            public void Dispose()
            {
                s_DeferDepth--;
            }
        }

        internal static IDisposable DeferMessages()
        {
            s_DeferDepth++;
            return new Deferral();
        }

        /// <summary>Starts building the scene: Awake and OnEnable wait until EndScene, as when Unity loads a scene.</summary>
        public static void BeginScene()
        {
            s_DeferDepth++;
        }

        /// <summary>Ends the scene build: every active object gets Awake then OnEnable.</summary>
        public static void EndScene()
        {
            s_DeferDepth--;
            foreach (GameObject root in GameObjects().Where(g => g.transform.parent == null).ToList())
            {
                AwakeHierarchy(root);
            }
        }

        internal static IEnumerable<Type> RequiredComponents(Type type)
        {
            foreach (object attribute in type.GetCustomAttributes(true))
            {
                if (attribute.GetType().Name == "RequireComponent" || attribute.GetType().Name == "RequireComponentAttribute")
                {
                    foreach (FieldInfo f in attribute.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (f.FieldType == typeof(Type) && f.GetValue(attribute) is Type required)
                        {
                            yield return required;
                        }
                    }
                    foreach (PropertyInfo p in attribute.GetType().GetProperties())
                    {
                        if (p.PropertyType == typeof(Type) && p.GetValue(attribute) is Type required)
                        {
                            yield return required;
                        }
                    }
                }
            }
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, as Unity does before it stops.</summary>
        public static void SendApplicationQuit()
        {
            SendToAll("OnApplicationQuit");
        }

        /// <summary>Sends OnApplicationPause to every behaviour, as Unity does when the application goes to the background or comes back.</summary>
        public static void SendApplicationPause(bool pause)
        {
            SendToAll("OnApplicationPause", pause);
        }

        private static void SendToAll(string message, object argument = null)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (!b.m_Destroyed && b.m_GameObject != null)
                {
                    Send(b, message, argument);
                }
            }
        }

        /// <summary>Forgets the whole scene and starts the clock again, as a new start of the player.</summary>
        public static void Reset()
        {
            foreach (Object o in s_Objects)
            {
                o.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_EnabledSent.Clear();
            s_DeferDepth = 0;
            s_FixedAccumulator = 0f;
            Time.frameCount = 0;
            Time.time = Time.unscaledTime = Time.fixedTime = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Physics2D.Reset();
        }

        #endregion

        #region Coroutines

        private static readonly object s_NextFrame = new object();
        private static readonly object s_CoroutinePhase = new object();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
            co.m_Routines.Add(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)owner && !co.m_Done && match(co))
                {
                    co.m_Done = true;
                }
            }
        }

        private static bool IsWaiting(Coroutine co)
        {
            object w = co.m_Waiting;
            if (w == null)
            {
                return false;
            }
            if (w == s_NextFrame)
            {
                return Time.frameCount <= co.m_WaitFrame;
            }
            if (w == s_CoroutinePhase)
            {
                return !(s_InCoroutinePhase && Time.frameCount >= co.m_WaitFrame);
            }
            if (w is WaitForEndOfFrame)
            {
                return !(s_InEndOfFrame && Time.frameCount >= co.m_WaitFrame);
            }
            if (w is WaitForSeconds)
            {
                return Time.time < co.m_WaitUntil;
            }
            if (w is Coroutine other)
            {
                return !other.m_Done;
            }
            if (w is AsyncOperation op)
            {
                return !op.isDone;
            }
            return false;
        }

        private static void Step(Coroutine co)
        {
            int guard = 0;
            while (!co.m_Done)
            {
                if (IsWaiting(co))
                {
                    return;
                }
                co.m_Waiting = null;
                IEnumerator top = co.m_Routines[co.m_Routines.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Routines.RemoveAt(co.m_Routines.Count - 1);
                    if (co.m_Routines.Count == 0)
                    {
                        co.m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is CustomYieldInstruction && !s_InCoroutinePhase)
                {
                    // As in Unity, a WaitUntil yielded from Update or a message is first tested
                    // after Update, with the other coroutines.
                    co.m_Routines.Add((IEnumerator)y);
                    co.m_Waiting = s_CoroutinePhase;
                    co.m_WaitFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else if (y is IEnumerator nested)
                {
                    co.m_Routines.Add(nested);
                }
                else if (y is Coroutine || y is AsyncOperation)
                {
                    co.m_Waiting = y;
                }
                else if (y is WaitForSeconds ws)
                {
                    co.m_Waiting = ws;
                    co.m_WaitUntil = Time.time + ws.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    // Already at the end of this frame: the end of the next one.
                    co.m_Waiting = y;
                    co.m_WaitFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else
                {
                    co.m_Waiting = s_NextFrame;
                    co.m_WaitFrame = Time.frameCount;
                }
                if (++guard > 100000)
                {
                    co.m_Waiting = s_NextFrame;
                    co.m_WaitFrame = Time.frameCount;
                }
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToList())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed || co.m_Owner.m_GameObject == null || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if ((co.m_Waiting is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                Step(co);
            }
        }

        #endregion

        #region Frames

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            // Every frame lasts exactly FrameTime however long it really took, so
            // realtimeSinceStartup and unscaledTime advance 1/60 s per frame, where Unity measures
            // real elapsed time.
            Time.unscaledDeltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.unscaledTime += FrameTime;
            // Unlike Unity, nothing caps the scaled frame at Time.maximumDeltaTime: at timeScale
            // 30 a frame is 0.5 s and runs 25 fixed steps of 0.02, where Unity's default cap of a
            // third of a second allows about 16.
            float scaled = FrameTime * Time.timeScale;

            // Fixed steps, each followed by the physics.
            s_FixedAccumulator += scaled;
            while (Time.timeScale > 0f && s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                SendToStarted("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }

            Time.deltaTime = scaled;
            Time.time += scaled;

            // Start runs after this frame's fixed steps, and FixedUpdate goes only to started
            // behaviours, so a new behaviour misses this frame's fixed steps; in Unity, Start
            // precedes them.
            RunPendingStarts();
            Physics2D.ParticleCollisions();
            SendToStarted("Update");
            s_InCoroutinePhase = true;
            StepCoroutines(false);
            s_InCoroutinePhase = false;
            SendToStarted("LateUpdate");
            Renderer.UpdateVisibility();
            s_InEndOfFrame = true;
            StepCoroutines(true);
            s_InEndOfFrame = false;
            RunDestroys();
        }

        private static void RunPendingStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = s_Behaviours.Where(b => !b.m_Started && b.isActiveAndEnabled && b.m_Awoken).ToList();
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour b in pending)
                {
                    if (!b.m_Started && b.isActiveAndEnabled)
                    {
                        b.m_Started = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        private static void SendToStarted(string message)
        {
            // Behaviours get the message in the order they were registered, and no script
            // execution order is applied, unlike Unity's project setting.
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (b.m_Started && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.Where(p => p.Value <= Time.time).ToList();
            s_PendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var pair in due)
            {
                DestroyNow(pair.Key);
            }
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(o => o.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    OnHierarchyActiveChanged(go, false);
                }
                foreach (Transform child in go.transform.m_Children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.m_Components.ToList())
                {
                    DestroyComponent(c);
                }
                go.transform.SetParentInternal(null);
                go.m_Destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    // A Transform is silently left in place; Unity refuses this too but logs an
                    // error.
                    return;
                }
                if (c is MonoBehaviour b)
                {
                    Deactivate(b);
                }
                DestroyComponent(c);
                c.m_GameObject?.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                StopCoroutines(b, co => true);
                if (b.m_Awoken)
                {
                    Send(b, "OnDestroy");
                }
                s_EnabledSent.Remove(b);
            }
            c.m_Destroyed = true;
        }

        #endregion
    }
}
