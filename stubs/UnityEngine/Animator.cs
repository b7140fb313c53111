// Stand-in for Unity's engine (Animator, audio, NavMeshAgent): the animator keeps its parameters,
// the audio source lists what it played, and Engine moves the agents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed = 1.0F;

        public void SetBool(string name, bool value)
        {
            this.parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object value;
            return this.parameters.TryGetValue(name, out value) && (bool)value;
        }

        public void SetTrigger(string name)
        {
            this.parameters[name] = true;
        }

        public void SetInteger(string name, int value)
        {
            this.parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            object value;
            return this.parameters.TryGetValue(name, out value) ? (int)value : 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Stand-in only: each clip that PlayOneShot played, in order.
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            this.played.Add(clip);
        }
    }

    // In namespace UnityEngine, as in Unity 5.
    public class NavMeshAgent : Behaviour
    {
        internal Vector3 target;
        internal bool hasPath;

        public float speed = 3.5F;
        public float angularSpeed = 120.0F;
        public int avoidancePriority = 50;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            this.hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            this.hasPath = false;
        }
    }
}
