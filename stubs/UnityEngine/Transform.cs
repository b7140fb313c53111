// Stand-in for Unity's engine (UnityEngine.Transform): world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 place;
        private Transform parentTransform;

        /// <summary>
        /// Rotation and scale are only stored; changing them neither turns nor moves the children,
        /// as Unity's Transform would.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get
            {
                return this.place;
            }
            set
            {
                Vector3 offset = value - this.place;
                this.place = value;
                foreach (Transform child in this.children)
                {
                    child.position = child.position + offset;
                }
            }
        }

        public Vector3 forward
        {
            get { return this.rotation * Vector3.forward; }
        }

        public Transform parent
        {
            get
            {
                return this.parentTransform;
            }
            set
            {
                if (!(this.parentTransform is null))
                {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (!(value is null))
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform root
        {
            get { return this.parentTransform is null ? this : this.parentTransform.root; }
        }

        public void LookAt(Transform target)
        {
            this.rotation = Quaternion.LookRotation(target.position - this.position);
        }
    }
}
