// Stands in for the Unity engine: Object, the plain assets and the attributes that the game's scripts use.
using System;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Base of everything the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object {
        internal bool destroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the original GameObject with its components and children under parent; the clone
        /// wakes at once.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent) {
            GameObject clone = ((GameObject)original).Clone(parent);
            clone.name += "(Clone)";
            clone.Wake();
            return clone;
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj != null) {
                PlayerLoop.destroying.Add(obj);
            }
        }

        /// <summary>
        /// Keeps the target's GameObject when a scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        /// <summary>
        /// The components of type T on the scene's active objects, in the order they were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Equal when both are the same object, or both are null or destroyed.
        /// </summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        /// <summary>
        /// Not equal, as == tells it.
        /// </summary>
        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Equal as == tells it.
        /// </summary>
        public override bool Equals(object other) {
            return other is Object o && this == o;
        }

        /// <summary>
        /// The object's identity.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object {
    }

    /// <summary>
    /// An image asset; here a blank placeholder.
    /// </summary>
    public class Sprite : Object {
    }

    /// <summary>
    /// A sound asset; here a placeholder with no samples.
    /// </summary>
    public class AudioClip : Object {
    }

    /// <summary>
    /// Marks a private field as set by the scene and written by JsonUtility.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    /// <summary>
    /// Names the editor's menu entry that makes the asset; the editor is not here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute {
        /// <summary>
        /// The menu entry.
        /// </summary>
        public string menuName { get; set; }
        /// <summary>
        /// The new asset's file name.
        /// </summary>
        public string fileName { get; set; }
    }
}
