// Plain stand-in for the Unity engine: objects, components, transforms and the frame loop, in the
// simplest form that the scripts of src/ need. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Clones a GameObject with its children; fields that referred into the original refer to the clone.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned here, since any other original becomes null, whereas
            // Unity also clones a component together with its object and returns the copy of that
            // component.
            GameObject clone = Clone(original as GameObject, null, map);
            foreach (Component part in map.Values.OfType<Component>())
            {
                for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is Object value && map.TryGetValue(value, out Object copy))
                            field.SetValue(part, copy);
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component part in original.components.Skip(1))
            {
                // MemberwiseClone also copies the started flag, so a clone of a script that has
                // already started never gets Start, whereas Unity calls Start on every new
                // instance.
                var copy = (Component)part.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[part] = copy;
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, clone.transform, map);
            return clone;
        }

        /// <summary>Removes a GameObject and its children once t seconds have passed (0: at the end of this frame).</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Engine.FrameAfter(t)));

        /// <summary>The components of type T on the objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component => GameObject.live.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => (Transform)components[0];

        /// <summary>A new object joins the scene.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindWithTag(string tag) => live.Find(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>Takes the object and its children out of the scene.</summary>
        internal void Unlist()
        {
            live.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Unlist();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume((this, routine, 0));

        /// <summary>Calls the script's own method of that name, as the engine sends its messages.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>Keeps the local values; the world ones follow the new parent.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>Scale stays local: a parent moves and turns its children without stretching them.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

        /// <summary>Moves in the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
        }
    }

    /// <summary>The host's side of the engine: one call runs one frame.</summary>
    public static class Engine
    {
        internal static readonly List<(Object obj, int frame)> destroys = new List<(Object, int)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();

        internal static int FrameAfter(float seconds) => Time.frameCount + (int)Math.Ceiling(seconds / Time.deltaTime - 0.001);

        internal static void Resume((MonoBehaviour owner, IEnumerator routine, int frame) coroutine)
        {
            routines.Remove(coroutine);
            if (coroutine.routine.MoveNext())
                routines.Add((coroutine.owner, coroutine.routine, FrameAfter((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        /// <summary>Physics, Start, Update, coroutines, destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Physics.Step();
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            // Start runs here even for a disabled script, whereas Unity waits until the script is
            // enabled.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.enabled))
                behaviour.Send("Update");
            routines.RemoveAll(c => !GameObject.live.Contains(c.owner.gameObject));
            foreach (var coroutine in routines.Where(c => c.frame <= Time.frameCount).ToList())
                Resume(coroutine);
            foreach (var destroy in destroys.Where(d => d.frame <= Time.frameCount).ToList())
            {
                destroys.Remove(destroy);
                // Only a destroyed GameObject leaves the scene; destroying a component does
                // nothing here, whereas Unity removes that component.
                if (destroy.obj is GameObject gameObject)
                {
                    gameObject.transform.parent = null;
                    gameObject.Unlist();
                }
            }
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        internal static void Clear()
        {
            GameObject.live.Clear();
            destroys.Clear();
            routines.Clear();
        }
    }
}
