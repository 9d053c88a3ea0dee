// Stand-in for UnityEngine's object model: Object (name, a destroyed object equal to null,
// Instantiate, Destroy, DontDestroyOnLoad), Component, Behaviour and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Destroy only queues an object in StandIn.pendingDestroy; Instantiate rebuilds the source
    /// GameObject tree by reflection, copies fields, and redirects references inside the tree to
    /// their copies.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = Copy(original, out GameObject source, out GameObject copy);
            copy.transform.localPosition = source.transform.position;
            StandIn.Wake(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Dictionary<Object, Object> map = Copy(original, out GameObject source, out GameObject copy);
            if (parent != null)
            {
                copy.transform.Attach(parent);
            }
            else
            {
                copy.transform.localPosition = source.transform.position;
            }
            StandIn.Wake(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> map = Copy(original, out GameObject source, out GameObject copy);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            StandIn.Wake(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (!(obj is null))
            {
                StandIn.pendingDestroy.Add(obj);
            }
        }

        /// <summary>
        /// Flags any object here, a child included, whereas Unity keeps only root GameObjects
        /// across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keepOnLoad = true;
        }

        // Copies the whole hierarchy of the original's GameObject; the map leads from each original
        // object and component to its copy.
        static Dictionary<Object, Object> Copy(Object original, out GameObject source, out GameObject copy)
        {
            source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            return map;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var made = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies every instance field not marked NonSerialized, private ones too, unlike Unity,
        /// which clones only serialized fields (public or SerializeField); a field Unity skips,
        /// such as a Dictionary, is shared by reference here, since only arrays and generic lists
        /// are rebuilt.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour behaviour)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : value;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}
