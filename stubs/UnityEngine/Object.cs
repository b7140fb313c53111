// Stand-in for Unity's engine (UnityEngine.Object): only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj, float t = 0.0F)
        {
            Engine.Destroy(obj, t);
        }

        /// <summary>
        /// Only GameObjects can be copied here, since any other Object fails the cast; Unity's
        /// Instantiate also copies components and assets.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject copy = Engine.Copy((GameObject)original);
            copy.SetActive(true);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Active())
            {
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }
}
