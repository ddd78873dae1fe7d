// Small working replacement of ProBuilder (ProBuilder2.Common) for the members HueCube calls: a
// generated cube of six quads whose vertices are grouped by position, and its vertex colours.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public class pb_IntArray
    {
        public int[] array;
    }

    public class pb_Object : MonoBehaviour
    {
        Vector3[] vertices;
        Color[] vertexColors;

        /// <summary>The vertices grouped by position.</summary>
        public pb_IntArray[] sharedIndices { get; private set; }

        /// <summary>The internal array itself, not a copy.</summary>
        public Color[] colors => vertexColors;

        public void SetColors(Color[] colors) => vertexColors = colors;

        /// <summary>Writes the vertices and colours into the MeshFilter's mesh.</summary>
        public void Refresh()
        {
            Mesh mesh = GetComponent<MeshFilter>().mesh;
            mesh.vertices = vertices;
            mesh.colors = vertexColors;
        }

        internal void Build(Vector3[] v)
        {
            vertices = v;
            vertexColors = Enumerable.Repeat(Color.white, v.Length).ToArray();
            sharedIndices = Enumerable.Range(0, v.Length).GroupBy(i => v[i]).Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
        }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>A new GameObject holding a cube of six quads, 24 white vertices.</summary>
        public static pb_Object CubeGenerator(Vector3 size)
        {
            var v = new List<Vector3>();
            for (int axis = 0; axis < 3; axis++)
                for (int side = -1; side <= 1; side += 2)
                    for (int corner = 0; corner < 4; corner++)
                    {
                        var p = new float[3];
                        p[axis] = side * 0.5f;
                        p[(axis + 1) % 3] = (corner & 1) == 0 ? -0.5f : 0.5f;
                        p[(axis + 2) % 3] = (corner & 2) == 0 ? -0.5f : 0.5f;
                        v.Add(new Vector3(p[0] * size.x, p[1] * size.y, p[2] * size.z));
                    }
            var go = new GameObject("Cube");
            go.AddComponent<MeshFilter>();
            pb_Object pb = go.AddComponent<pb_Object>();
            pb.Build(v.ToArray());
            return pb;
        }
    }
}
