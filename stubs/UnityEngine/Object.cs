// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Transform), written
// from the callers in src/ and Unity's documentation. It renders nothing; see TheEngine.cs for
// the frame loop and the host-facing calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool bDestroyed;
        [NonSerialized] private string strName;

        public virtual string name
        {
            get { return strName; }
            set { strName = value; }
        }

        private static bool IsNull(Object _obj)
        {
            return ReferenceEquals(_obj, null) || _obj.bDestroyed;
        }

        // Fake null: a destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object _obj)
        {
            return !IsNull(_obj);
        }

        public override bool Equals(object other)
        {
            return other is Object _other ? this == _other : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Gives the short type name, as in "Player (GameObject)". Unity prints the full name with
        /// its namespace, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)TheCloner.Clone(original, null);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub; Unity sets the copy's rotation to it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)TheCloner.Clone(original, position);
        }

        public static void Destroy(Object obj)
        {
            TheEngine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            TheEngine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject _obj = target as GameObject ?? (target as Component)?.gameObject;
            if (_obj) _obj.transform.root.gameObject.bDontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> LIST_COMPONENT = new List<Component>();
        [NonSerialized] internal bool bActiveSelf = true;
        [NonSerialized] internal bool bAsset;
        [NonSerialized] internal bool bDontDestroy;
        [NonSerialized] internal int iOrder;
        /// <summary>
        /// Any string can be assigned here; Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here; Unity allows only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            TheEngine.RegisterObject(this);
        }

        public Transform transform
        {
            get { return (Transform)LIST_COMPONENT[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return bActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (bActiveSelf == value) return;
            bActiveSelf = value;
            TheEngine.RefreshActivation(this);
        }

        internal void Attach(Component _component)
        {
            _component.gameObject = this;
            LIST_COMPONENT.Add(_component);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent _require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(_require.m_Type) == null) AddComponent(_require.m_Type);
            }
            Component _component = (Component)Activator.CreateInstance(componentType, true);
            Attach(_component);
            TheEngine.RegisterComponent(_component);
            TheEngine.RefreshActivation(this);
            return _component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component _component in LIST_COMPONENT)
            {
                if (!_component.bDestroyed && type.IsInstanceOfType(_component)) return _component;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component _component in LIST_COMPONENT)
            {
                if (!_component.bDestroyed && _component is T _found) return _found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T _found = GetComponent<T>();
            if (_found != null) return _found;
            foreach (Transform _child in transform.LIST_CHILD.ToArray())
            {
                _found = _child.gameObject.GetComponentInChildren<T>();
                if (_found != null) return _found;
            }
            return default(T);
        }

        /// <summary>
        /// Compares the whole name only. Unity also accepts a path with '/' and walks the hierarchy
        /// along it.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject _obj in TheEngine.SceneObjects())
            {
                if (_obj.name == name && _obj.activeInHierarchy) return _obj;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined finds nothing and gives null in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject _obj in TheEngine.SceneObjects())
            {
                if (_obj.tag == tag && _obj.activeInHierarchy) return _obj;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject objGameObject;

        public GameObject gameObject
        {
            get { return objGameObject; }
            internal set { objGameObject = value; }
        }

        public Transform transform
        {
            get { return objGameObject.transform; }
        }

        public override string name
        {
            get { return objGameObject.name; }
            set { objGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return objGameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return objGameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                TheEngine.RefreshActivation(gameObject);
            }
        }
    }

    public class Transform : Component
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Vector3 m_EulerAngles;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> LIST_CHILD = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        // Positions add up the parent chain; rotation and scale move no children.
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(Repeat(m_EulerAngles.x), Repeat(m_EulerAngles.y), Repeat(m_EulerAngles.z)); }
            set { m_EulerAngles = value; }
        }

        private static float Repeat(float _angle)
        {
            _angle %= 360f;
            return _angle < 0f ? _angle + 360f : _angle;
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return LIST_CHILD.Count; }
        }

        public void SetParent(Transform p)
        {
            Vector3 _world = position;
            if (m_Parent != null) m_Parent.LIST_CHILD.Remove(this);
            m_Parent = p;
            if (p != null) p.LIST_CHILD.Add(this);
            position = _world;
            TheEngine.RefreshActivation(gameObject);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= LIST_CHILD.Count) throw new UnityException("Transform child out of bounds");
            return LIST_CHILD[index];
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.LIST_CHILD.Remove(this);
            m_Parent.LIST_CHILD.Add(this);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
