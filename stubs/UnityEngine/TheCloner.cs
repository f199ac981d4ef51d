// Stand-in for Unity's Instantiate: clones a whole hierarchy, copying each component's serialized
// fields (public or [SerializeField], of a serializable type) and pointing references into the
// cloned hierarchy at the copies. Other fields keep their initial values, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class TheCloner
    {
        public static Object Clone(Object _original, Vector3? _position)
        {
            GameObject _source = _original as GameObject ?? ((Component)_original).gameObject;
            Dictionary<object, object> _map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool _oldDefer = TheEngine.bDeferLifecycle;
            TheEngine.bDeferLifecycle = true;
            GameObject _root;
            try
            {
                _root = CloneObject(_source, null, _map);
                foreach (KeyValuePair<object, object> _pair in new List<KeyValuePair<object, object>>(_map))
                {
                    if (_pair.Key is Component) CopyFields(_pair.Key, _pair.Value, _map);
                }
                _root.name = _source.name + "(Clone)";
                _root.transform.m_LocalPosition = _position ?? _source.transform.position;
            }
            finally
            {
                TheEngine.bDeferLifecycle = _oldDefer;
            }
            TheEngine.RefreshActivation(_root);
            return (Object)_map[_original];
        }

        private static GameObject CloneObject(GameObject _source, Transform _parent, Dictionary<object, object> _map)
        {
            GameObject _copy = new GameObject(_source.name);
            _copy.tag = _source.tag;
            _copy.layer = _source.layer;
            _copy.bActiveSelf = _source.bActiveSelf;
            _map[_source] = _copy;
            _map[_source.transform] = _copy.transform;
            if (_parent != null)
            {
                _copy.transform.m_Parent = _parent;
                _parent.LIST_CHILD.Add(_copy.transform);
            }
            foreach (Component _component in _source.LIST_COMPONENT)
            {
                if (_component is Transform) continue;
                Component _new = (Component)Activator.CreateInstance(_component.GetType(), true);
                _copy.Attach(_new);
                TheEngine.RegisterComponent(_new);
                _map[_component] = _new;
            }
            foreach (Transform _child in _source.transform.LIST_CHILD)
            {
                CloneObject(_child.gameObject, _copy.transform, _map);
            }
            return _copy;
        }

        private static bool IsSerializedField(FieldInfo _field)
        {
            return !_field.IsStatic && !_field.IsInitOnly && !_field.IsNotSerialized
                && (_field.IsPublic || _field.IsDefined(typeof(SerializeField), true))
                && IsSerializableType(_field.FieldType);
        }

        private static bool IsSerializableType(Type _type)
        {
            // Fields typed object count as serialized here, though Unity's serializer skips them.
            if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || _type == typeof(object)) return true;
            if (typeof(Object).IsAssignableFrom(_type)) return true;
            if (_type.IsArray) return IsSerializableType(_type.GetElementType());
            // Recurses into the element type, so a list of lists or an array of arrays is copied,
            // which Unity does not serialize.
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(_type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(_type)) return false;
            // Any struct passes, with or without [Serializable], which Unity requires of custom
            // structs.
            return _type.IsValueType || _type.IsSerializable;
        }

        private static void CopyFields(object _source, object _target, Dictionary<object, object> _map)
        {
            for (Type _type = _source.GetType(); _type != null && _type != typeof(object); _type = _type.BaseType)
            {
                foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerializedField(_field)) _field.SetValue(_target, CloneValue(_field.GetValue(_source), _map) ?? EmptyValue(_field.FieldType));
                }
            }
        }

        /// <summary>
        /// Unity's serializer never leaves a string, list, array or serializable class null.
        /// </summary>
        private static object EmptyValue(Type _type)
        {
            if (_type == typeof(string)) return string.Empty;
            if (_type.IsArray) return Array.CreateInstance(_type.GetElementType(), 0);
            if (_type.IsClass && _type != typeof(object) && !typeof(Object).IsAssignableFrom(_type)) return Activator.CreateInstance(_type, true);
            return null;
        }

        /// <summary>What loading a scene does to the fields its builder left null.</summary>
        internal static void Deserialize(Component _component)
        {
            for (Type _type = _component.GetType(); _type != null && _type != typeof(object); _type = _type.BaseType)
            {
                foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerializedField(_field) && _field.GetValue(_component) == null) _field.SetValue(_component, EmptyValue(_field.FieldType));
                }
            }
        }

        private static object CloneValue(object _value, Dictionary<object, object> _map)
        {
            if (_value == null) return null;
            Type _type = _value.GetType();
            if (_type.IsPrimitive || _type.IsEnum || _value is string) return _value;
            if (_value is Object)
            {
                object _mapped;
                return _map.TryGetValue(_value, out _mapped) ? _mapped : _value;
            }
            if (_value is Array _array)
            {
                Array _copy = Array.CreateInstance(_type.GetElementType(), _array.Length);
                for (int i = 0; i < _array.Length; i++) _copy.SetValue(CloneValue(_array.GetValue(i), _map), i);
                return _copy;
            }
            if (_value is IList _list && _type.IsGenericType)
            {
                IList _copy = (IList)Activator.CreateInstance(_type);
                foreach (object _item in _list) _copy.Add(CloneValue(_item, _map));
                return _copy;
            }
            if (_type.IsValueType && _type.Namespace == "UnityEngine") return _value;
            object _clone = _type.IsValueType ? RuntimeHelpers.GetUninitializedObject(_type) : Activator.CreateInstance(_type, true);
            CopyFields(_value, _clone, _map);
            return _clone;
        }
    }
}
