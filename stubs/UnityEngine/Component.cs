// Stand-in for Unity's engine (Component, Behaviour, MonoBehaviour): only the members that the
// scripts call; the messages come from Engine.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return this.gameObject.transform; } }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return this.gameObject.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.gameObject.GetComponentsInChildren<T>();
        }

        public bool CompareTag(string tag)
        {
            return this.gameObject.CompareTag(tag);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            this.gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                bool was = this.isEnabled;
                this.isEnabled = value;
                // Disabling sends no OnDisable in this stub, unlike Unity, which does.
                if (value && !was && this.awoken && this.gameObject.activeInHierarchy)
                {
                    Engine.Call(this, "OnEnable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            this.StartCoroutine(Engine.Later(this, methodName, time));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Gives null here, unlike Unity, which returns the started Coroutine.
            Engine.Step(new Coroutine(this, routine));
            return null;
        }
    }
}
