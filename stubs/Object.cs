// Stand-in for the engine (UnityEngine), which cannot run here: objects, their components and the
// messages src/ sends between them. Positions and rotations are kept in world space; a parent gives
// activity, lossyScale and FindChild.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        // Copies the object with its children and its components' field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is accepted here, so a component argument fails the cast, whereas
        /// Unity keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static void DestroyImmediate(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.IsUnder(gameObject))
                    go.Destroy();
            gameObject.transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating only runs Awake on behaviours that have not yet woken; unlike Unity, no
        /// OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        // Calls each method of that name on the behaviours that takes no argument or the value's type.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour))
                    continue;
                foreach (MethodInfo method in c.GetType().GetMethods(Engine.Flags))
                {
                    if (method.Name != methodName)
                        continue;
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 0)
                        Engine.Invoke(c, method, null);
                    else if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value))
                        Engine.Invoke(c, method, new[] { value });
                    else
                        continue;
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// This matches the whole name only, whereas Unity also accepts a path separated by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        internal bool IsUnder(GameObject root)
        {
            return this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
        }

        /// <summary>
        /// This only flags the object and removes it from the list; unlike Unity, references to it
        /// still compare non-null afterwards.
        /// </summary>
        internal void Destroy()
        {
            destroyed = true;
            Engine.objects.Remove(this);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (c != transform)
                    copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal virtual Component CopyTo(GameObject owner)
        {
            // This is a memberwise copy, so fields that point at the original or its children
            // still point there, whereas Unity redirects references inside the copied hierarchy to
            // the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Positions are kept in world space, so moving a parent does not move its children, unlike
        /// Unity, where children follow their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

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

        public Vector3 lossyScale
        {
            get
            {
                if (parent == null)
                    return localScale;
                Vector3 above = parent.lossyScale;
                return new Vector3(above.x * localScale.x, above.y * localScale.y, above.z * localScale.z);
            }
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        // Turns about the object's own axes, in degrees.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 1e-5f)
                rotation = Quaternion.LookRotation(direction, worldUp);
        }

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Transform target) => LookAt(target.position);

        public Transform FindChild(string name) => children.Find(child => child.name == name);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        // Runs the method up to its first yield now; the rest resumes once a frame, after Update.
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Call(this, methodName);
            // Whatever the routine yields, it resumes on the next frame, whereas Unity waits on
            // yielded instructions such as WaitForSeconds.
            if (routine.MoveNext())
                coroutines.Add(routine);
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            copy.coroutines = new List<IEnumerator>();
            return copy;
        }
    }

    // A sphere of half the largest lossyScale axis at its object's position.
    public class Collider : Component
    {
        internal float radius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return Math.Max(scale.x, Math.Max(scale.y, scale.z)) / 2;
            }
        }
    }

    public class CanvasGroup : Component
    {
        float value = 1;

        public float alpha
        {
            get => value;
            set => this.value = Math.Clamp(value, 0f, 1f);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine(FormattableString.Invariant($"[sound] {clip.name} at volume {volumeScale}"));
        }
    }
}
