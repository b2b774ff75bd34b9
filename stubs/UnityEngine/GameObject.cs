// Stands in for the Unity engine: GameObject, its components and its Transform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine {
    /// <summary>
    /// An object of the scene, holding components and children.
    /// </summary>
    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool isAsset;

        /// <summary>
        /// Makes an active object in the scene.
        /// </summary>
        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        /// <summary>
        /// The object's place in the scene.
        /// </summary>
        public Transform transform { get; }
        /// <summary>
        /// The object's tag.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Whether the object itself is active.
        /// </summary>
        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// Whether the object and all its parents are active.
        /// </summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The first active object of the scene with that name.
        /// </summary>
        public static GameObject Find(string name) {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// The first active object of the scene with that tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>
        /// Activates or deactivates the object; components made active for the first time wake.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            Wake();
        }

        /// <summary>
        /// The object's first component of type T, or null.
        /// </summary>
        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Adds a component; it wakes at once if the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        /// <summary>
        /// Calls Awake once on each component of this active object and its active children.
        /// </summary>
        internal void Wake() {
            if (isAsset || !activeInHierarchy) {
                return;
            }
            foreach (Component component in components.ToArray()) {
                if (!component.awake) {
                    component.awake = true;
                    PlayerLoop.Call(component, "Awake");
                }
            }
            foreach (Transform child in transform) {
                child.gameObject.Wake();
            }
        }

        /// <summary>
        /// Copies this object, its components' fields and its children under parent; assets stay shared.
        /// </summary>
        internal GameObject Clone(Transform parent) {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (Component component in components) {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform) {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }

        /// <summary>
        /// Takes this object and its children out of the scene as an asset that never wakes.
        /// </summary>
        internal void MakeAsset() {
            isAsset = true;
            PlayerLoop.objects.Remove(this);
            foreach (Transform child in transform) {
                child.gameObject.MakeAsset();
            }
        }

        /// <summary>
        /// Destroys this object, its components and its children now.
        /// </summary>
        internal void Remove() {
            destroyed = true;
            transform.destroyed = true;
            components.ForEach(c => c.destroyed = true);
            foreach (Transform child in transform) {
                child.gameObject.Remove();
            }
            transform.parent = null;
            PlayerLoop.objects.Remove(this);
        }

        /// <summary>
        /// This object and its active children, depth first.
        /// </summary>
        internal IEnumerable<GameObject> Tree() {
            yield return this;
            foreach (Transform child in transform.Where(t => t.gameObject.activeSelf)) {
                foreach (GameObject o in child.gameObject.Tree()) {
                    yield return o;
                }
            }
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object {
        internal bool awake;
        internal bool started;

        /// <summary>
        /// The object this component is on.
        /// </summary>
        public GameObject gameObject { get; internal set; }
        /// <summary>
        /// The object's Transform.
        /// </summary>
        public Transform transform => gameObject.transform;
        /// <summary>
        /// The object's tag.
        /// </summary>
        public string tag => gameObject.tag;
        /// <summary>
        /// The object's name.
        /// </summary>
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        /// <summary>
        /// The object's first component of type T, or null.
        /// </summary>
        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The components of type T on the object itself and its active children.
        /// </summary>
        public T[] GetComponentsInChildren<T>() {
            return gameObject.Tree().SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// A copy of this component with its fields, not yet woken.
        /// </summary>
        internal Component Copy() {
            Component copy = (Component)MemberwiseClone();
            copy.awake = false;
            copy.started = false;
            return copy;
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component {
        /// <summary>
        /// Whether the component takes part in frames.
        /// </summary>
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Enabled, on an active object.
        /// </summary>
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A script: the loop calls its Awake, Start, Update and OnGUI.
    /// </summary>
    public class MonoBehaviour : Behaviour {
        /// <summary>
        /// Runs the routine up to its first yield, then on in the frames to come.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// An object's position, rotation and place among parents and children.
    /// </summary>
    public class Transform : Component, IEnumerable<Transform> {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        internal Quaternion localRotation = Quaternion.Identity;

        /// <summary>
        /// Position relative to the parent.
        /// </summary>
        public Vector3 localPosition { get; set; }

        /// <summary>
        /// The parent, or null at the scene's root.
        /// </summary>
        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        Quaternion parentRotation => parent == null ? Quaternion.Identity : parent.rotation;
        Quaternion rotation => parentRotation * localRotation;

        /// <summary>
        /// Position in the world.
        /// </summary>
        public Vector3 position {
            get => parent == null ? localPosition : parent.position + localPosition.Turned(parent.rotation);
            set => localPosition = parent == null ? value : (value - parent.position).Turned(Quaternion.Inverse(parent.rotation));
        }

        /// <summary>
        /// Turns the object about its own axes by the angles in degrees; children turn with it.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) {
            localRotation *= Quaternion.CreateFromYawPitchRoll(yAngle * Vector3.Deg2Rad, xAngle * Vector3.Deg2Rad, zAngle * Vector3.Deg2Rad);
        }

        /// <summary>
        /// Turns the object about its own axes by the angles in degrees.
        /// </summary>
        public void Rotate(Vector3 eulers) {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        /// <summary>
        /// Turns the object by angle degrees about the axis through point.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion turn = Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(axis.x, axis.y, axis.z), angle * Vector3.Deg2Rad);
            position = point + (position - point).Turned(turn);
            localRotation = Quaternion.Inverse(parentRotation) * turn * rotation;
        }

        /// <summary>
        /// The children, in the order they were added.
        /// </summary>
        public IEnumerator<Transform> GetEnumerator() {
            return children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public struct Vector3 {
        internal const float Deg2Rad = System.MathF.PI / 180;

        /// <summary>
        /// The components.
        /// </summary>
        public float x, y, z;

        /// <summary>
        /// Makes a vector of the three components.
        /// </summary>
        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// (0, 0, 1).
        /// </summary>
        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// The sum.
        /// </summary>
        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        /// <summary>
        /// The difference.
        /// </summary>
        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        internal Vector3 Turned(Quaternion rotation) {
            System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(x, y, z), rotation);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
