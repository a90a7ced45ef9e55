// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Transform) and the scene.
// Objects live in a tree of Transforms; a GameObject made with `new` is a root of the scene, a prefab
// loaded by Resources is outside the scene (not found, never updated) until Instantiate copies it in.
// A destroyed Object compares equal to null and tests false, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int instanceId = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        /// <summary>As Unity: using a destroyed object throws MissingReferenceException.</summary>
        internal void CheckAlive()
        {
            // Only GameObject.transform, SetActive, AddComponent and
            // Component.gameObject/transform call this check. Reading name or calling GetComponent
            // on a destroyed object still works here, whereas Unity throws
            // MissingReferenceException for those too.
            if (destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name
                    + "' has been destroyed but you are still trying to access it.");
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return CompareBaseObjects(a, b); }
        public static bool operator !=(Object a, Object b) { return !CompareBaseObjects(a, b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null) return false;
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++nextId;
            return copy;
        }

        /// <summary>Destroys a GameObject (with its subtree) or a Component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            SceneGraph.pendingDestroy.Add(obj);
        }

        /// <summary>A copy of a GameObject with its whole subtree, put into the scene.</summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // The cast accepts only a GameObject, so passing a Component throws
            // InvalidCastException here. Unity's Instantiate also takes a component: it copies the
            // component's whole GameObject and returns the copied component.
            return SceneGraph.CloneIntoScene((GameObject)original);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in SceneGraph.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform transformComponent;
        bool active = true;
        internal bool isAsset;   // a prefab root loaded by Resources: outside the scene

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null)
        {
            SceneGraph.roots.Add(this);
        }

        /// <summary>An object outside the scene's roots: a child of parent, or the root of a prefab or a copy.</summary>
        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transformComponent = new Transform();
            Attach(transformComponent);
            if (parent == null) return;
            transformComponent.parentTransform = parent;
            parent.children.Add(transformComponent);
        }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Transform transform { get { CheckAlive(); return transformComponent; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform p = transformComponent.parentTransform;
                return p == null ? !isAsset : p.owner.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now) SceneGraph.ActivationChanged(this, now);
        }

        // ---- components ----

        internal Component AddComponent(Type type)
        {
            CheckAlive();
            Component c = (Component)Activator.CreateInstance(type, nonPublic: true);
            Attach(c);
            if (activeInHierarchy) SceneGraph.Awaken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component by its type's simple name, searched in every loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            Type t = SceneGraph.ComponentType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: no component type named '" + className + "'");
                return null;
            }
            return AddComponent(t);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        /// <summary>Depth first over this object and its children; only active objects, as in Unity.</summary>
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        internal Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component own = GetComponent(type);
            if (own != null) return own;
            foreach (Transform child in transformComponent.children)
            {
                Component c = child.owner.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method of that name (any access level) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Reflect.Message(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Reflect.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        /// <summary>
        /// An active object in the scene by name, or by path "A/B/C" (C whose parent is B whose parent is A).
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in SceneGraph.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentTransform;
                    ok = t != null && t.owner.name == parts[i];
                }
                if (ok) return go;
            }
            return null;
        }

        // ---- shortcuts of the old engine ----

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    /// <summary>Thrown when a destroyed object is used.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { CheckAlive(); return owner; } }
        public Transform transform { get { CheckAlive(); return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        public Animation animation { get { return owner.GetComponent<Animation>(); } }
        public Camera camera { get { return owner.GetComponent<Camera>(); } }
    }

    /// <summary>Position, rotation and scale of an object, relative to its parent; `foreach` gives the children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale, as the product of the scales up the tree (exact without skew).</summary>
        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        /// <summary>Setting it moves the transform under the new parent (null: to the scene roots), keeping its
        /// world position, rotation and scale; activation follows the new parent.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (value == parentTransform) return;
                Vector3 pos = position, scl = lossyScale;
                Quaternion rot = rotation;
                bool wasActive = gameObject.activeInHierarchy;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else SceneGraph.roots.Remove(owner);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (!owner.isAsset) SceneGraph.roots.Add(owner);
                position = pos;
                rotation = rot;
                localScale = value == null ? scl : Div(scl, value.lossyScale);
                bool isActive = owner.activeInHierarchy;
                if (wasActive != isActive) SceneGraph.ActivationChanged(owner, isActive);
            }
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        /// <summary>A child by name, or a descendant by path "A/B"; inactive children are found too.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.owner.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // ---- space conversions ----

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        // ---- movement ----

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        /// <summary>Turns about the transform's own axes (Euler angles in degrees).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>Turns the forward axis toward the target, keeping world up as up.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
    }

    /// <summary>The scene: its root objects, deferred destroys, activation, copying.</summary>
    internal static class SceneGraph
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        internal static void Clear()
        {
            foreach (GameObject go in AllObjects()) MarkDestroyed(go);
            roots.Clear();
            pendingDestroy.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        /// <summary>Every object of the scene, depth first from the roots (a snapshot).</summary>
        internal static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Collect(r.transform, all);
            return all;
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.owner);
            foreach (Transform c in t.children) Collect(c, into);
        }

        internal static Type ComponentType(string simpleName)
        {
            if (componentTypes.TryGetValue(simpleName, out Type found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                found = Array.Find(types, t => t != null && t.Name == simpleName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                if (found != null) return componentTypes[simpleName] = found;
            }
            return null;
        }

        // ---- lifecycle ----

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Reflect.CallLifecycle(mb, "Awake");
            }
            if (mb.enabled && c.owner.activeInHierarchy) Reflect.CallLifecycle(mb, "OnEnable");
        }

        /// <summary>The object's active-in-hierarchy state changed: Awake/OnEnable or OnDisable down its subtree.</summary>
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (nowActive)
                {
                    Awaken(mb);
                }
                else
                {
                    if (mb.enabled && mb.awoken) Reflect.CallLifecycle(mb, "OnDisable");
                    Coroutines.StopAll(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.owner.activeSelf) ActivationChanged(child.owner, nowActive);
            }
        }

        /// <summary>Runs the destroys asked for during the frame.</summary>
        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                Transform t = go.transform;
                DestroyTree(go);
                if (t.parentTransform != null) t.parentTransform.children.Remove(t);
                else roots.Remove(go);
                return;
            }
            // A Transform reaches this branch like any other component: it is marked destroyed and
            // removed from the list, and its GameObject stays. Unity refuses to destroy a
            // Transform on its own and logs an error instead.
            Component c = (Component)o;
            DestroyCallbacks(c, c.owner.activeInHierarchy);
            c.destroyed = true;
            c.owner.components.Remove(c);
        }

        /// <summary>OnDisable/OnDestroy down the whole tree first (parents before children), then all is marked destroyed.</summary>
        static void DestroyTree(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray()) DestroyCallbacks(c, active);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.owner);
            MarkDestroyed(go);
        }

        static void DestroyCallbacks(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (active && mb.enabled && mb.awoken) Reflect.CallLifecycle(mb, "OnDisable");
            Coroutines.StopAll(mb);
            if (mb.awoken) Reflect.CallLifecycle(mb, "OnDestroy");
        }

        // ---- Instantiate ----

        /// <summary>A copy of the subtree, its components copied field by field, put into the scene at the
        /// original's world position and rotation.</summary>
        internal static GameObject CloneIntoScene(GameObject original)
        {
            GameObject copy = CloneTree(original, null);
            copy.name = original.name + "(Clone)";
            Transform ot = original.transform;
            copy.transform.localPosition = ot.position;
            copy.transform.localRotation = ot.rotation;
            roots.Add(copy);
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent)
        {
            GameObject go = new GameObject(src.name, parent);
            go.layer = src.layer;
            if (!src.activeSelf) go.SetActive(false);
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies each field as it stands. A copied component's references
                // to objects in the original's subtree therefore still point at the originals.
                // Unity's Instantiate redirects such references to the matching copies.
                Component cc = (Component)c.ShallowCopy();
                cc.owner = go;
                go.components.Add(cc);
            }
            foreach (Transform child in st.children) CloneTree(child.owner, t);
            return go;
        }
    }

    /// <summary>Reflection helpers: lifecycle methods and messages (any access level), cached per type.</summary>
    internal static class Reflect
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The most derived method of that name with no parameters (null if none).</summary>
        internal static MethodInfo Lifecycle(Type type, string name)
        {
            return Find(type, name, true);
        }

        /// <summary>The most derived method of that name taking no or one parameter (null if none).</summary>
        internal static MethodInfo Message(Type type, string name)
        {
            return Find(type, name, false);
        }

        static MethodInfo Find(Type type, string name, bool noParams)
        {
            var key = (type, name, noParams);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(Declared))
                {
                    if (mi.Name != name) continue;
                    int n = mi.GetParameters().Length;
                    if (n == 0 || (!noParams && n == 1)) { m = mi; if (n == 0) break; }
                }
            }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls the lifecycle method of that name, if the behaviour has one.</summary>
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = Lifecycle(mb.GetType(), name);
            if (m != null) Call(mb, m, null);
        }

        /// <summary>Invokes the method; an exception is logged and the frame goes on, as Unity does.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
