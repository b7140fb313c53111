// Stand-in for Unity's engine (UnityEngine.GameObject): only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            this.tag = "Untagged";
            this.activeSelf = true;
            this.transform = new Transform();
            this.Attach(this.transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public bool activeSelf { get; internal set; }

        internal bool activeInHierarchy
        {
            get { return this.activeSelf && (this.transform.parent is null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = this.activeInHierarchy;
            this.activeSelf = value;
            if (!was && this.activeInHierarchy && this.inScene)
            {
                Engine.Activate(this);
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            this.components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Engine.Construct(typeof(T));
            this.Attach(component);
            if (this.inScene && this.activeInHierarchy)
            {
                Engine.Wake(new List<Component> { component });
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return this.components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(this).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// options is ignored, so a message that no behaviour takes passes silently even with
        /// RequireReceiver, where Unity logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(go => go.CompareTag(tag)).ToArray();
        }
    }
}
