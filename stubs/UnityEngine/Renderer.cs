// Stand-in for Unity's engine (renderers, meshes, materials): they hold their values and draw
// nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];

        /// <summary>
        /// Reading material gives the stored material itself, where Unity gives a copy for this
        /// renderer, so here a change to it reaches every renderer that shares it.
        /// </summary>
        public Material material
        {
            get
            {
                return this.materials.Length > 0 ? this.materials[0] : null;
            }
            set
            {
                Material[] copy = this.materials.Length > 0 ? (Material[])this.materials.Clone() : new Material[1];
                copy[0] = value;
                this.materials = copy;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        private readonly List<int[]> subMeshes = new List<int[]>();

        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector2[] uv;

        // Setting the triangles makes them the only submesh.
        public int[] triangles
        {
            get
            {
                return this.subMeshes.Count > 0 ? this.subMeshes[0] : new int[0];
            }
            set
            {
                this.subMeshes.Clear();
                this.subMeshes.Add(value);
            }
        }

        public int subMeshCount
        {
            get { return this.subMeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return this.subMeshes[submesh];
        }
    }

    public class Material : Object
    {
    }
}
