// Stand-in for the engine's object model (UnityEngine), not the engine: objects, game objects,
// components, transforms and behaviours as plain C# objects, run by the frame loop in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed object compares equal to null, as the scripts expect.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the current frame.
        public static void Destroy(Object obj) => Engine.pending.Add(obj);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Engine.Find<T>(includeInactive).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(parent, map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                component.Remap(map);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches the object and all its descendants whether active or not. Unity's
        /// GetComponentInChildren skips inactive objects by default.
        /// </summary>
        public T GetComponentInChildren<T>() => Hierarchy().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal IEnumerable<GameObject> Hierarchy() => transform.children.SelectMany(c => c.gameObject.Hierarchy()).Prepend(this);

        internal IEnumerable<MonoBehaviour> Behaviours() => Hierarchy().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!value)
                {
                    // Deactivation sends no OnDisable here, unlike in Unity. It only clears
                    // enableSent, so that OnEnable comes again on reactivation, and it stops
                    // coroutines.
                    behaviour.enableSent = false;
                    Engine.StopCoroutines(behaviour);
                }
                else if (behaviour.Running && !behaviour.enableSent)
                {
                    behaviour.enableSent = true;
                    behaviour.Call("OnEnable");
                }
            }
        }

        // Calls the method on each behaviour of the object; an inactive object gets no message.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A method that no behaviour has is skipped silently. By default, Unity's
                // SendMessage logs an error then.
                behaviour.Call(methodName, value);
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.components = components.Select(c => c.Copy(copy, map)).ToList();
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            Engine.scene.Add(copy);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// No OnDestroy is sent here; Unity calls it on each destroyed behaviour.
        /// </summary>
        internal void DestroyNow()
        {
            foreach (GameObject obj in Hierarchy().ToList())
            {
                obj.destroyed = true;
                Engine.scene.Remove(obj);
                foreach (Component component in obj.components)
                {
                    component.destroyed = true;
                    Engine.StopCoroutines(component);
                }
            }
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component Copy(GameObject owner, Dictionary<Object, Object> map)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.started = behaviour.enableSent = false;
            }
            map[this] = copy;
            return copy;
        }

        // A field that pointed at the original's own objects points at the copy's.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (System.Type type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position and the direction vectors are plain fields here. A child does not move with its
        /// parent, and forward does not follow rotation, unlike in Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward = Vector3.forward;
        public Vector3 right = new Vector3(1, 0, 0);
        public Vector3 up = new Vector3(0, 1, 0);
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal bool enableSent;

        internal bool Running => !destroyed && gameObject.activeInHierarchy && Engine.scene.Contains(gameObject);

        // Message methods are private and found by name.
        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.coroutines.Remove(coroutine);
    }
}
