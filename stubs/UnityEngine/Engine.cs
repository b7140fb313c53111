// Stand-in for Unity's engine: the host's loop (stand-in only). Run plays frames of 0.02 s and
// calls the scripts' messages; Reset empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> waiting = new List<Coroutine>();
        private static readonly List<Object> doomed = new List<Object>();
        private static double now;
        private static int frame;
        internal static bool constructing;

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02F); i++)
            {
                Frame();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                Remove(go);
            }
            waiting.Clear();
            doomed.Clear();
            Resources.assets.Clear();
            now = 0.0;
            Time.now = 0.0F;
            Time.timeScale = 1.0F;
            Random.generator = new System.Random(0);
        }

        private static void Frame()
        {
            frame++;
            // Every frame has the same deltaTime, 0.02 s times timeScale, and FixedUpdate and
            // Update each run once per frame; in Unity, Update's deltaTime follows real frame time
            // and FixedUpdate can run zero or several times in a frame.
            Time.deltaTime = 0.02F * Time.timeScale;
            now += Time.deltaTime;
            Time.now = (float)now;
            // Start where due, also for behaviours that a Start adds.
            List<MonoBehaviour> due;
            while ((due = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in due)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                Call(b, "FixedUpdate", null);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                Call(b, "Update", null);
            }
            foreach (NavMeshAgent agent in Active().SelectMany(go => go.components.OfType<NavMeshAgent>()).Where(a => a.enabled && a.hasPath))
            {
                // Agents move in a straight line toward agent.target at a constant speed, with no
                // navmesh, path or acceleration, unlike Unity's NavMeshAgent, which follows a path
                // over a baked navmesh and accelerates.
                agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.target, agent.speed * Time.deltaTime);
                agent.hasPath = agent.transform.position != agent.target;
            }
            foreach (Coroutine c in waiting.Where(c => c.due <= now + 1E-05 && c.frame < frame).ToList())
            {
                waiting.Remove(c);
                if (c.owner is null || c.owner)
                {
                    Step(c);
                }
            }
            foreach (Object obj in doomed.ToList())
            {
                doomed.Remove(obj);
                Remove(obj);
            }
        }

        internal static IEnumerable<GameObject> Active()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children)
            {
                tree.AddRange(Tree(child.gameObject));
            }
            return tree;
        }

        internal static void Activate(GameObject root)
        {
            Wake(Tree(root).Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToList());
        }

        // Awake on the components that never had it, then OnEnable on the enabled behaviours.
        internal static void Wake(List<Component> components)
        {
            foreach (Component c in components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.enabled))
            {
                Call(b, "OnEnable", null);
            }
        }

        // Calls the message, public or private, when the component's class has it.
        internal static void Call(Component target, string methodName, object value)
        {
            if (!(target is MonoBehaviour) || !target)
            {
                return;
            }
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName))
            {
                int count = method.GetParameters().Length;
                if (count == 0 || (count == 1 && value != null))
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new object[] { value }, null);
                    return;
                }
            }
        }

        internal static IEnumerator Later(MonoBehaviour owner, string methodName, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Call(owner, methodName, null);
        }

        // Runs the coroutine to its next yield and queues it for the time that the yield asks.
        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.due = now + (wait == null ? 0.0 : wait.seconds);
            c.frame = frame;
            waiting.Add(c);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t <= 0.0F)
            {
                doomed.Add(obj);
                return;
            }
            Step(new Coroutine(null, DestroyLater(obj, t)));
        }

        // As in Unity, a component's constructor and field initializers may not read Time.time.
        internal static Component Construct(Type type)
        {
            constructing = true;
            Component component = (Component)Activator.CreateInstance(type);
            constructing = false;
            return component;
        }

        private static IEnumerator DestroyLater(Object obj, float t)
        {
            yield return new WaitForSeconds(t);
            doomed.Add(obj);
        }

        private static void Remove(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go is null)
            {
                Component c = obj as Component;
                obj.destroyed = true;
                c?.gameObject.components.Remove(c);
                return;
            }
            foreach (GameObject part in Tree(go))
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
                objects.Remove(part);
            }
            go.transform.parent = null;
        }

        // An inactive copy in the scene: each component's public fields, and copies of the children.
        internal static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = false;
            copy.tag = original.tag;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component part = Construct(c.GetType());
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(part, field.GetValue(c));
                }
                if (c is Behaviour)
                {
                    ((Behaviour)part).enabled = ((Behaviour)c).enabled;
                }
                copy.Attach(part);
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject);
                childCopy.activeSelf = child.gameObject.activeSelf;
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double due;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static float now;
        public static float deltaTime;
        public static float timeScale = 1.0F;

        public static float time
        {
            get
            {
                if (Engine.constructing)
                {
                    throw new InvalidOperationException("Time.time may not be read in a component's constructor");
                }
                return now;
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset;
        }

        // Stand-in only: takes the object out of the scene and keeps it as the asset at path.
        public static void Add(string path, GameObject gameObject)
        {
            gameObject.transform.parent = null;
            foreach (GameObject part in Engine.Tree(gameObject))
            {
                part.inScene = false;
                Engine.objects.Remove(part);
            }
            assets[path] = gameObject;
        }
    }
}
