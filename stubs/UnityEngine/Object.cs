// Stand-in for the Unity engine, written here: objects, game objects, components, transforms,
// coroutine instructions and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Equals here compares references only, so a destroyed object does not equal null through
        /// Equals, unlike Unity, whose Equals follows the same null rules as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Host.DontDestroyOnLoad(target); }
        public static T Instantiate<T>(T original) where T : Object { return Host.Instantiate(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Instantiate(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Host.FindAll(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindAll(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, woken, keepOnLoad;

        /// <summary>
        /// Any string is kept as the tag and any int as the layer here, while Unity throws for a
        /// tag not defined in the project and rejects layers outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Host.Attach(this, transform);
            Host.Register(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)Host.AddComponent(this, typeof(T)); }
        public Component AddComponent(Type componentType) { return Host.AddComponent(this, componentType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>Finds an active object by name, or by a path of names such as "a/b".</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            return Host.Objects.FirstOrDefault(go =>
            {
                if (!go.activeInHierarchy || go.name != names[names.Length - 1]) return false;
                var t = go.transform;
                for (int i = names.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != names[i]) return false;
                }
                return true;
            });
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awakened, enabledFired, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal virtual bool IsEnabled { get { return true; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        internal override bool IsEnabled { get { return m_Enabled; } }

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutine(routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs and the name becomes the type name here, while Unity also
            // calls Awake and OnEnable on the new instance and leaves its name empty.
            var obj = Activator.CreateInstance<T>();
            obj.name = typeof(T).Name;
            return obj;
        }
    }

    /// <summary>
    /// Position, z rotation and scale relative to the parent; a child follows its parent's
    /// position, rotation and scale.
    /// </summary>
    public class Transform : Component
    {
        Vector3 pos, scale = new Vector3(1, 1, 1);
        float angle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return pos; } set { pos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        internal float WorldAngle { get { return angle + (parentTransform == null ? 0 : parentTransform.WorldAngle); } }

        internal Vector2 LossyScale
        {
            get
            {
                var p = parentTransform == null ? new Vector2(1, 1) : parentTransform.LossyScale;
                return new Vector2(p.x * scale.x, p.y * scale.y);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? pos : parentTransform.TransformPoint(pos); }
            set { pos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { angle = WorldAngle }; }
            set { angle = value.angle - (parentTransform == null ? 0 : parentTransform.WorldAngle); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS2D(pos, angle, new Vector3(scale.x, scale.y, 1));
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            var local = new Quaternion { angle = angle } * new Vector3(v.x * scale.x, v.y * scale.y, v.z) + pos;
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            if (parentTransform != null) v = parentTransform.InverseTransformPoint(v);
            v = new Quaternion { angle = -angle } * (v - pos);
            return new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, v.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var worldPos = position;
            var worldAngle = WorldAngle;
            var lossy = LossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                angle = worldAngle - (newParent == null ? 0 : newParent.WorldAngle);
                var p = newParent == null ? new Vector2(1, 1) : newParent.LossyScale;
                scale = new Vector3(p.x == 0 ? 0 : lossy.x / p.x, p.y == 0 ? 0 : lossy.y / p.y, scale.z);
            }
            Host.Refresh(gameObject);
        }

        /// <summary>
        /// The x and y angles are ignored and z is added to the stored angle, while Unity rotates
        /// about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { angle += zAngle; }

        public void SetAsLastSibling()
        {
            // A root transform is left as it is here, whereas Unity moves it to the end of the
            // scene's root objects.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        /// <summary>Stand-in addition for the host: the children in sibling order.</summary>
        public IEnumerable<Transform> Children { get { return children; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame, fixedStep;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        /// <summary>
        /// Only one required type can be given here; Unity also has constructors taking two or
        /// three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        /// <summary>
        /// The old name is dropped and no oldName property is kept, while Unity exposes it and uses
        /// it to load data saved under that name.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
