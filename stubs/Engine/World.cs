// Stand-in for the Unity player loop: lifecycle messages, coroutines, triggers, deferred destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as fixed steps: each Step advances Time.time by Time.fixedDeltaTime, calls
    /// Start on behaviours that became live, then FixedUpdate, resumes due coroutines, ticks
    /// DOTween, sends OnTriggerEnter, carries out queued destroys and loads pending scenes, all
    /// within that one call. Messages are found by name through reflection and cached per type, and
    /// an exception thrown by one is collected in exceptions and printed instead of reaching the
    /// caller.
    /// </summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<SceneLoad> sceneLoads = new List<SceneLoad>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static int building;

        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> fixedUpdaters = new List<MonoBehaviour>();
        private static readonly List<Collider> colliders = new List<Collider>();
        private static readonly Dictionary<string, Dictionary<Type, MethodInfo>> messages = new Dictionary<string, Dictionary<Type, MethodInfo>>();
        private static HashSet<long> touching = new HashSet<long>();
        private static readonly Dictionary<Collider, long> colliderIds = new Dictionary<Collider, long>();
        private static long nextColliderId;
        private static int step;

        internal static void Step()
        {
            step++;
            Time.time = (float)(step * (double)Time.fixedDeltaTime);
            foreach (MonoBehaviour mono in pendingStart.ToArray())
            {
                if (mono.destroyed)
                {
                    pendingStart.Remove(mono);
                }
                else if (mono.live)
                {
                    pendingStart.Remove(mono);
                    mono.started = true;
                    Call(mono, "Start");
                }
            }
            foreach (MonoBehaviour mono in fixedUpdaters.ToArray())
            {
                if (mono.live && mono.started)
                {
                    Call(mono, "FixedUpdate");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && Due(coroutine))
                {
                    Resume(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.stopped);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Triggers();
            FlushDestroy();
            LoadScenes();
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            sceneLoads.Clear();
            scenes.Clear();
            exceptions.Clear();
            pendingStart.Clear();
            fixedUpdaters.Clear();
            colliders.Clear();
            colliderIds.Clear();
            touching.Clear();
            building = 0;
            step = 0;
            Time.time = 0f;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            exceptions.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static void Register(Component component)
        {
            Collider collider = component as Collider;
            if ((object)collider != null)
            {
                colliders.Add(collider);
                colliderIds[collider] = nextColliderId++;
            }
        }

        /// <summary>
        /// Only public fields are filled here, while Unity's serializer also fills private fields
        /// marked SerializeField.
        /// </summary>
        internal static void FillEmpty(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null || field.IsInitOnly)
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
                else if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        #region 生命周期
        private static MethodInfo Message(Type type, string name)
        {
            Dictionary<Type, MethodInfo> cache;
            if (!messages.TryGetValue(name, out cache))
            {
                cache = new Dictionary<Type, MethodInfo>();
                messages[name] = cache;
            }
            MethodInfo method;
            if (!cache.TryGetValue(type, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                cache[type] = method;
            }
            return method;
        }

        /// <summary>
        /// Any message that returns an IEnumerator is run as a coroutine, whereas Unity does this
        /// only for Start and the collision and trigger messages.
        /// </summary>
        private static void Call(MonoBehaviour mono, string name, params object[] args)
        {
            MethodInfo method = Message(mono.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                IEnumerator routine = method.Invoke(mono, args.Length == 0 ? null : args) as IEnumerator;
                if (routine != null)
                {
                    mono.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Activate(Component component)
        {
            MonoBehaviour mono = component as MonoBehaviour;
            if ((object)mono == null || mono.destroyed)
            {
                return;
            }
            if (!mono.awoken)
            {
                mono.awoken = true;
                Call(mono, "Awake");
            }
            if (!mono.live && !mono.destroyed && mono.gameObject.activeInHierarchy)
            {
                Enable(mono);
            }
        }

        internal static void Enable(MonoBehaviour mono)
        {
            mono.live = true;
            if (Message(mono.GetType(), "FixedUpdate") != null)
            {
                fixedUpdaters.Add(mono);
            }
            if (!mono.started && !pendingStart.Contains(mono))
            {
                pendingStart.Add(mono);
            }
            Call(mono, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mono)
        {
            if (!mono.live)
            {
                return;
            }
            mono.live = false;
            fixedUpdaters.Remove(mono);
            Call(mono, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (building > 0)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree, true);
            foreach (GameObject g in tree)
            {
                if (g.destroyed || g.activeInHierarchy != nowActive)
                {
                    continue;
                }
                foreach (Component component in g.components.ToArray())
                {
                    if (nowActive)
                    {
                        Activate(component);
                    }
                    else if (component is MonoBehaviour)
                    {
                        Disable((MonoBehaviour)component);
                        StopCoroutines((MonoBehaviour)component);
                    }
                }
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree, bool activeOnly)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                if (!activeOnly || child.gameObject.active)
                {
                    Collect(child.gameObject, tree, activeOnly);
                }
            }
        }
        #endregion

        #region 协程
        internal static void Resume(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutine.stopped = true;
                return;
            }
            coroutine.waitingFor = coroutine.routine.Current;
            coroutine.yieldedAtStep = step;
            WaitForSeconds wait = coroutine.waitingFor as WaitForSeconds;
            if (wait != null)
            {
                coroutine.resumeAt = step * (double)Time.fixedDeltaTime + wait.seconds;
            }
        }

        /// <summary>
        /// A yield other than WaitForSeconds or an AsyncOperation, a nested coroutine included,
        /// resumes on the next step, while Unity waits for a nested coroutine to end. Waits are
        /// rounded up to whole steps: with a 0.02 step, WaitForSeconds(0.05) yielded at step 10
        /// gives resumeAt 0.25, step 12 reaches only 0.24, so it resumes at step 13.
        /// </summary>
        private static bool Due(Coroutine coroutine)
        {
            if (coroutine.waitingFor is WaitForSeconds)
            {
                return step * (double)Time.fixedDeltaTime >= coroutine.resumeAt - 1e-4;
            }
            AsyncOperation operation = coroutine.waitingFor as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            return step > coroutine.yieldedAtStep;
        }

        internal static void StopCoroutines(MonoBehaviour mono)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner == mono)
                {
                    coroutine.stopped = true;
                }
            }
        }
        #endregion

        #region 物理
        internal static List<Collider> ActiveColliders()
        {
            List<Collider> active = new List<Collider>();
            foreach (Collider collider in colliders)
            {
                if (collider.enabled && !collider.destroyed && collider.gameObject.activeInHierarchy)
                {
                    active.Add(collider);
                }
            }
            return active;
        }

        /// <summary>
        /// This method checks no isTrigger flag or Rigidbody, which Unity requires before sending
        /// OnTriggerEnter; a pair counts once the Bounds from GetBounds intersect, and colliders on
        /// the same GameObject never pair.
        /// </summary>
        private static void Triggers()
        {
            List<Collider> active = ActiveColliders();
            Bounds[] boxes = new Bounds[active.Count];
            for (int i = 0; i < active.Count; i++)
            {
                boxes[i] = active[i].GetBounds();
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < active.Count; i++)
            {
                for (int j = i + 1; j < active.Count; j++)
                {
                    if (active[i].gameObject == active[j].gameObject || !boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    long a = colliderIds[active[i]];
                    long b = colliderIds[active[j]];
                    long key = Math.Min(a, b) * 1000000007L + Math.Max(a, b);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add(new Collider[] { active[i], active[j] });
                    }
                }
            }
            touching = now;
            foreach (Collider[] pair in entered)
            {
                if (!pair[0].enabled || !pair[1].enabled)
                {
                    continue;
                }
                SendTrigger(pair[0].gameObject, pair[1]);
                SendTrigger(pair[1].gameObject, pair[0]);
            }
        }

        private static void SendTrigger(GameObject go, Collider other)
        {
            if (go.destroyed || other.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour mono = component as MonoBehaviour;
                if ((object)mono != null && !mono.destroyed)
                {
                    Call(mono, "OnTriggerEnter", other);
                }
            }
        }
        #endregion

        #region 销毁与场景
        private static void FlushDestroy()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    if (obj.destroyed)
                    {
                        continue;
                    }
                    if (obj is GameObject)
                    {
                        DestroyNow((GameObject)obj);
                    }
                    else if (obj is Component)
                    {
                        DestroyNow((Component)obj);
                        ((Component)obj).gameObject.components.Remove((Component)obj);
                    }
                    else
                    {
                        obj.destroyed = true;
                    }
                }
            }
            objects.RemoveAll(g => g.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        /// <summary>
        /// Sends OnDisable and stops coroutines but sends no OnDestroy, which Unity sends to
        /// behaviours that were awake.
        /// </summary>
        private static void DestroyNow(Component component)
        {
            MonoBehaviour mono = component as MonoBehaviour;
            if ((object)mono != null)
            {
                Disable(mono);
                StopCoroutines(mono);
            }
            component.destroyed = true;
        }

        private static void DestroyNow(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree, false);
            foreach (GameObject g in tree)
            {
                foreach (Component component in g.components.ToArray())
                {
                    DestroyNow(component);
                }
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
            }
            Transform parent = go.transform.parentTransform;
            if ((object)parent != null)
            {
                parent.children.Remove(go.transform);
            }
        }

        /// <summary>
        /// A build index with no entry in scenes throws KeyNotFoundException out of Step, where
        /// Unity logs an error instead.
        /// </summary>
        private static void LoadScenes()
        {
            foreach (SceneLoad load in sceneLoads.ToArray())
            {
                if (!load.allowSceneActivation)
                {
                    continue;
                }
                sceneLoads.Remove(load);
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in objects.ToArray())
                    {
                        if (!go.destroyed && (object)go.transform.parentTransform == null && !go.dontDestroyOnLoad)
                        {
                            DestroyNow(go);
                        }
                    }
                    objects.RemoveAll(g => g.destroyed);
                    colliders.RemoveAll(c => c.destroyed);
                }
                Build(load.buildIndex);
                load.progress = 1f;
                load.done = true;
            }
        }

        private static void Build(int buildIndex)
        {
            int before = objects.Count;
            building++;
            try
            {
                scenes[buildIndex]();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.GetRange(before, objects.Count - before))
            {
                if ((object)go.transform.parentTransform == null && go.activeInHierarchy)
                {
                    ActivationChanged(go, true);
                }
            }
        }
        #endregion

        #region 克隆
        internal static T Clone<T>(T original, bool setPose, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = setPose ? position : source.transform.position;
            copy.transform.localRotation = setPose ? rotation : source.transform.rotation;
            if (copy.activeInHierarchy)
            {
                ActivationChanged(copy, true);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            if ((object)parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            objects.Add(copy);
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Only public fields are copied, so private SerializeField fields keep their constructor
        /// values, unlike Unity's Instantiate; fields of plain serializable classes are skipped
        /// too, where Unity would copy them.
        /// </summary>
        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsInitOnly && Serialized(field.FieldType))
                {
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static bool Serialized(Type type)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return Serialized(type.GetElementType());
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0]);
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            Object mapped;
            if ((object)obj != null)
            {
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
        #endregion
    }
}
