// Stand-in for the Unity engine's player loop and scene manager (UnityEngine.Time,
// UnityEngine.SceneManagement): a plain replacement that runs the scripts' life cycle as Unity does.
// Engine is the host's side: it registers the code that builds each scene, runs one frame of a given
// length per call, marks prefabs, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int DontDestroyScene = -1;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static bool loading;
        static int? pendingScene;
        internal static int activeScene = DontDestroyScene;

        /// <summary>Number of frames run so far.</summary>
        public static int frameCount { get; private set; }

        /// <summary>Registers the code that creates the objects of one build index.</summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            sceneBuilders[buildIndex] = build;
        }

        /// <summary>Takes an object built during a scene build out of the scene: it becomes an asset that
        /// gets no life cycle and serves Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.isAsset = true;
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == g);
            }
            return go;
        }

        /// <summary>All live objects of the loaded scenes, those kept across loads included.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            return objects.Where(o => !o.destroyed).ToList();
        }

        /// <summary>Runs one frame: a pending scene load, Start, Update, Invoke, coroutines, tweens,
        /// then the destroys that are due.</summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                LoadNow(index);
            }

            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, "Update");
                }
            }
            foreach (var invoke in invokes.ToList())
            {
                if (invoke.due <= Time.time)
                {
                    invokes.Remove(invoke);
                    if (!invoke.owner.destroyed)
                    {
                        Call(invoke.owner, invoke.method);
                    }
                }
            }
            foreach (Coroutine routine in routines.ToList())
            {
                if (!routine.stopped && routine.waitFrame < frameCount && routine.waitUntil <= Time.time)
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.stopped);
            DG.Tweening.DOTween.Tick(deltaTime);

            foreach (var pending in pendingDestroy.ToList())
            {
                if (pending.due <= Time.time)
                {
                    pendingDestroy.Remove(pending);
                    DestroyNow(pending.target);
                }
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            if (!sceneBuilders.ContainsKey(buildIndex))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = buildIndex;
        }

        static void LoadNow(int index)
        {
            int old = activeScene;
            if (old != DontDestroyScene)
            {
                // sceneUnloaded is raised here while the old scene's objects still exist, so a
                // handler can still find them; Unity raises it only after those objects are
                // destroyed.
                SceneManager.RaiseUnloaded(old);
                foreach (GameObject go in objects.Where(o => o.sceneIndex == old && o.transform.parent == null).ToList())
                {
                    DestroyNow(go);
                }
            }
            activeScene = index;
            loading = true;
            try
            {
                sceneBuilders[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (MonoBehaviour mb in behaviours.Where(b => b.gameObject.sceneIndex == index).ToList())
            {
                Enable(mb);
            }
            SceneManager.RaiseLoaded(index);
        }

        /// <summary>Application.Quit: OnApplicationQuit on every behaviour, then every object goes.</summary>
        internal static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    Call(mb, "OnApplicationQuit");
                }
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
        }

        /// <summary>Forgets every object, scene, coroutine, tween and stand-in state, for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            activeScene = DontDestroyScene;
            frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Application.hasQuit = false;
            SceneManager.Reset();
            DG.Tweening.DOTween.Reset();
            InputSystem.InputSystem.Reset();
            EventSystems.EventSystem.current = null;
            Cursor.Reset();
            Screen.fullScreen = true;
            Steamworks.SteamUserStats.Reset();
            Lean.Localization.LeanLocalization.Instances.Clear();
        }

        internal static void Register(GameObject go)
        {
            go.sceneIndex = activeScene;
            objects.Add(go);
        }

        internal static void MoveToScene(GameObject go, int sceneIndex)
        {
            foreach (GameObject g in Tree(go))
            {
                g.sceneIndex = sceneIndex;
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb && !component.gameObject.isAsset)
            {
                behaviours.Add(mb);
                if (!loading)
                {
                    Enable(mb);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (loading || go.isAsset)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy))
                {
                    g.components.OfType<MonoBehaviour>().ToList().ForEach(Enable);
                }
            }
            else if (!now && wasActive)
            {
                foreach (GameObject g in Tree(go))
                {
                    g.components.OfType<MonoBehaviour>().ToList().ForEach(Disable);
                    routines.ForEach(r => r.stopped |= r.owner.gameObject == g);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (loading || mb.gameObject.isAsset || !mb.awoken)
            {
                return;
            }
            if (mb.isActiveAndEnabled)
            {
                Enable(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutine.stopped = true;
                return;
            }
            coroutine.waitFrame = frameCount;
            // Only WaitForSeconds delays by time; any other yielded value, a Coroutine included,
            // resumes on the next frame, whereas Unity waits for a yielded Coroutine to finish.
            coroutine.waitUntil = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.time + delay));
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target is null)
            {
                return;
            }
            pendingDestroy.Add((target, Time.time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.SetActive(false);
                }
                foreach (GameObject g in Tree(go).Reverse())
                {
                    foreach (Component c in g.components.ToList())
                    {
                        DestroyComponent(c);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component component)
            {
                if (component is MonoBehaviour mb)
                {
                    Disable(mb);
                }
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                target.destroyed = true;
            }
        }

        static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
                routines.ForEach(r => r.stopped |= r.owner == mb);
            }
            component.destroyed = true;
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                loading = wasLoading;
            }
            if (!loading)
            {
                foreach (GameObject g in Tree(copy).Where(g => g.activeInHierarchy))
                {
                    g.components.OfType<MonoBehaviour>().ToList().ForEach(Enable);
                }
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            foreach (Component component in source.components.Where(x => !(x is Transform)))
            {
                var clone = (Component)component.RawCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = mb.onEnableCalled = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
                ComponentAdded(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and unserialized ones too, and
                    // values of non-serializable classes are shared with the original; Unity's
                    // Instantiate copies only serialized fields and leaves the rest as a newly
                    // created instance has them.
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        /// <summary>Copies serialized data deeply, as Unity's Instantiate does; references to objects
        /// inside the copied tree point at their copies.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                // The return value is dropped, so a Start or other message declared as IEnumerator
                // does not run as a coroutine, unlike in Unity.
                method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event Events.UnityAction<Scene> sceneUnloaded;

        /// <summary>Loads the scene at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        internal static void RaiseLoaded(int index)
        {
            sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
        }

        internal static void RaiseUnloaded(int index)
        {
            sceneUnloaded?.Invoke(new Scene { buildIndex = index });
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
