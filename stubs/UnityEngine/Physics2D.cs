// Stand-in for Unity's 2D physics, kept plain: axis-aligned shapes at the world position, gravity
// and landing for bodies that aren't kinematic, raycasts, and trigger enter and exit messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public bool usedByComposite;
        public Vector2 offset;

        internal Vector2 Center
        {
            get { return (Vector2)transform.position + offset; }
        }

        /// <summary>The nearest Rigidbody2D on this object or a parent, or null.</summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform _tran = transform; _tran != null; _tran = _tran.parent)
                {
                    Rigidbody2D _body = _tran.gameObject.GetComponent<Rigidbody2D>();
                    if (_body) return _body;
                }
                return null;
            }
        }

        /// <summary>The boxes (min, max) that make this shape; a circle answers its own test.</summary>
        internal virtual IEnumerable<(Vector2, Vector2)> Boxes()
        {
            yield break;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override IEnumerable<(Vector2, Vector2)> Boxes()
        {
            Vector2 _half = size / 2f;
            yield return (Center - _half, Center + _half);
        }
    }

    /// <summary>
    /// Unlike Unity, a circle never lands or is pushed out in Step, because Step only separates
    /// boxes and a circle yields none. Circles still take part in trigger overlaps and raycasts.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public class CompositeCollider2D : Collider2D
    {
        public enum GenerationType
        {
            Synchronous,
            Manual
        }

        /// <summary>
        /// generationType is ignored. In Unity, Synchronous rebuilds the shape when child colliders
        /// change. Here the shape stays as the last GenerateGeometry call left it, and it is empty
        /// until the first call.
        /// </summary>
        public GenerationType generationType;
        [NonSerialized] private List<BoxCollider2D> LIST_BOX = new List<BoxCollider2D>();

        /// <summary>Takes the child boxes marked usedByComposite as this collider's shape.</summary>
        public void GenerateGeometry()
        {
            LIST_BOX = new List<BoxCollider2D>();
            List<Transform> _list = new List<Transform> { transform };
            for (int i = 0; i < _list.Count; i++)
            {
                _list.AddRange(_list[i].LIST_CHILD);
                BoxCollider2D _box = _list[i].gameObject.GetComponent<BoxCollider2D>();
                if (_box && _box.usedByComposite) LIST_BOX.Add(_box);
            }
        }

        internal override IEnumerable<(Vector2, Vector2)> Boxes()
        {
            foreach (BoxCollider2D _box in LIST_BOX)
            {
                if (_box) foreach ((Vector2, Vector2) _shape in _box.Boxes()) yield return _shape;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        /// <summary>
        /// Stored but never read: every body moves in one discrete step per frame, whatever the
        /// mode, where Unity's Continuous mode sweeps the body to catch fast contacts.
        /// </summary>
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    /// <summary>
    /// Carries only the collider and the distance; Unity's RaycastHit2D also gives point, normal
    /// and fraction, and it converts to bool.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A fixed downward pull, where Unity reads a settable Physics2D.gravity vector.
        /// </summary>
        public const float GRAVITY = -9.81f;
        private static readonly HashSet<(Collider2D, Collider2D)> SET_CONTACT = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> LiveColliders()
        {
            List<Collider2D> _list = new List<Collider2D>();
            foreach (GameObject _obj in TheEngine.SceneObjects())
            {
                if (!_obj.activeInHierarchy) continue;
                foreach (Component _component in _obj.LIST_COMPONENT)
                {
                    if (_component is Collider2D _collider && _collider.enabled && !_collider.usedByComposite) _list.Add(_collider);
                }
            }
            return _list;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D _circleA && b is CircleCollider2D _circleB)
            {
                return (_circleA.Center - _circleB.Center).magnitude < _circleA.radius + _circleB.radius;
            }
            if (b is CircleCollider2D) return Overlap(b, a);
            foreach ((Vector2 _min, Vector2 _max) in b.Boxes())
            {
                if (a is CircleCollider2D _circle)
                {
                    Vector2 _near = new Vector2(Math.Clamp(_circle.Center.x, _min.x, _max.x), Math.Clamp(_circle.Center.y, _min.y, _max.y));
                    if ((_near - _circle.Center).magnitude < _circle.radius) return true;
                    continue;
                }
                foreach ((Vector2 _minA, Vector2 _maxA) in a.Boxes())
                {
                    if (_minA.x < _max.x && _maxA.x > _min.x && _minA.y < _max.y && _maxA.y > _min.y) return true;
                }
            }
            return false;
        }

        /// <summary>The nearest active collider on a layer of the mask, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D _hit = new RaycastHit2D { distance = float.MaxValue };
            Vector2 _dir = direction / direction.magnitude;
            foreach (Collider2D _collider in LiveColliders())
            {
                if (((1 << _collider.gameObject.layer) & layerMask) == 0) continue;
                float _enter = RayDistance(_collider, origin, _dir);
                if (_enter <= distance && _enter < _hit.distance)
                {
                    _hit = new RaycastHit2D { collider = _collider, distance = _enter };
                }
            }
            if (_hit.collider == null) _hit.distance = 0f;
            return _hit;
        }

        private static float RayDistance(Collider2D _collider, Vector2 _origin, Vector2 _dir)
        {
            float _best = float.MaxValue;
            List<(Vector2, Vector2)> _boxes = new List<(Vector2, Vector2)>(_collider.Boxes());
            if (_collider is CircleCollider2D _circle)
            {
                Vector2 _r = new Vector2(_circle.radius, _circle.radius);
                _boxes.Add((_circle.Center - _r, _circle.Center + _r));
            }
            foreach ((Vector2 _min, Vector2 _max) in _boxes)
            {
                float _tMin = 0f, _tMax = float.MaxValue;
                if (!Slab(_origin.x, _dir.x, _min.x, _max.x, ref _tMin, ref _tMax)) continue;
                if (!Slab(_origin.y, _dir.y, _min.y, _max.y, ref _tMin, ref _tMax)) continue;
                _best = Math.Min(_best, _tMin);
            }
            return _best;
        }

        private static bool Slab(float _origin, float _dir, float _min, float _max, ref float _tMin, ref float _tMax)
        {
            if (Math.Abs(_dir) < 1e-8f) return _origin >= _min && _origin <= _max;
            float _t1 = (_min - _origin) / _dir, _t2 = (_max - _origin) / _dir;
            _tMin = Math.Max(_tMin, Math.Min(_t1, _t2));
            _tMax = Math.Min(_tMax, Math.Max(_t1, _t2));
            return _tMin <= _tMax;
        }

        private static void SendTrigger(string _message, Collider2D _self, Collider2D _other)
        {
            List<GameObject> _targets = new List<GameObject> { _self.gameObject };
            Rigidbody2D _body = _self.attachedRigidbody;
            if (_body && _body.gameObject != _self.gameObject) _targets.Add(_body.gameObject);
            foreach (GameObject _target in _targets)
            {
                if (!_target.activeInHierarchy) continue;
                foreach (Component _component in _target.LIST_COMPONENT.ToArray())
                {
                    if (_component is MonoBehaviour _behaviour && _behaviour.bLive) TheEngine.Send(_behaviour, _message, _other);
                }
            }
        }

        /// <summary>Moves the bodies that aren't kinematic, then sends trigger enter and exit.</summary>
        internal static void Step(float _deltaTime)
        {
            List<Collider2D> _colliders = LiveColliders();
            foreach (Collider2D _collider in _colliders)
            {
                Rigidbody2D _body = _collider.GetComponent<Rigidbody2D>();
                if (_body == null || _body.isKinematic || _body.bDestroyed) continue;
                if (_collider != _body.GetComponent<Collider2D>()) continue;
                _body.velocity.y += GRAVITY * _body.gravityScale * _deltaTime;
                _body.transform.position += (Vector3)(_body.velocity * _deltaTime);
                if (_collider.isTrigger) continue;
                foreach (Collider2D _other in _colliders)
                {
                    if (_other == _collider || _other.isTrigger) continue;
                    Rigidbody2D _otherBody = _other.attachedRigidbody;
                    // Only colliders without a body or with a kinematic body push a moving body
                    // back, so two moving bodies pass through each other here, where Unity would
                    // resolve the contact.
                    if (_otherBody && (_otherBody == _body || !_otherBody.isKinematic)) continue;
                    foreach ((Vector2 _min, Vector2 _max) in _other.Boxes())
                    {
                        foreach ((Vector2 _ownMin, Vector2 _ownMax) in _collider.Boxes())
                        {
                            if (!(_ownMin.x < _max.x && _ownMax.x > _min.x && _ownMin.y < _max.y && _ownMax.y > _min.y)) continue;
                            // Out along the axis of least overlap: up from a floor, down from a
                            // ceiling, sideways from a wall, losing the speed into it; landing
                            // also stops the slide.
                            float _upOrDown = _ownMin.y + _ownMax.y >= _min.y + _max.y ? _max.y - _ownMin.y : _min.y - _ownMax.y;
                            float _side = _ownMin.x + _ownMax.x >= _min.x + _max.x ? _max.x - _ownMin.x : _min.x - _ownMax.x;
                            if (Math.Abs(_upOrDown) <= Math.Abs(_side))
                            {
                                _body.transform.position += new Vector3(0f, _upOrDown, 0f);
                                if (_upOrDown > 0f) _body.velocity = new Vector2(0f, Math.Max(_body.velocity.y, 0f));
                                else _body.velocity.y = Math.Min(_body.velocity.y, 0f);
                            }
                            else
                            {
                                _body.transform.position += new Vector3(_side, 0f, 0f);
                                _body.velocity.x = 0f;
                            }
                        }
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> _now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < _colliders.Count; i++)
            {
                for (int j = i + 1; j < _colliders.Count; j++)
                {
                    Collider2D a = _colliders[i], b = _colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D _bodyA = a.attachedRigidbody, _bodyB = b.attachedRigidbody;
                    if (_bodyA == null && _bodyB == null || _bodyA == _bodyB) continue;
                    if (Overlap(a, b)) _now.Add((a, b));
                }
            }
            // Only enter and exit are sent; Unity also sends OnTriggerStay2D on each step that a
            // pair stays in contact.
            foreach ((Collider2D a, Collider2D b) in _now)
            {
                if (SET_CONTACT.Contains((a, b))) continue;
                if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                SendTrigger("OnTriggerEnter2D", a, b);
                if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                SendTrigger("OnTriggerEnter2D", b, a);
            }
            foreach ((Collider2D a, Collider2D b) in SET_CONTACT)
            {
                if (_now.Contains((a, b)) || !a || !b) continue;
                SendTrigger("OnTriggerExit2D", a, b);
                SendTrigger("OnTriggerExit2D", b, a);
            }
            SET_CONTACT.Clear();
            SET_CONTACT.UnionWith(_now);
        }
    }
}
