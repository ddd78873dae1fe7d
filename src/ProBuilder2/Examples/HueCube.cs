using UnityEngine;
using ProBuilder2.Common;
	
namespace ProBuilder2.Examples
{
	/**
	 *	Simple wrapper script to create a cube and apply vertex colors to the pb_Object.
	 */
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;
		
		void Start()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);
			
			// One entry per shared vertex group. Every vertex in a group gets the same color.
			int sharedVertexCount = pb.sharedIndices.Length;
			
			/// Initialize our colors array.
			Color[] sharedVertexColors = new Color[sharedVertexCount];

			/// Create a hue for each shared vertex of the mesh.
			for(int i = 0; i < sharedVertexCount; i++)
				sharedVertexColors[i] = HSVtoRGB((float)i/sharedVertexCount * 360f, 1f, 1f);
			
			/// Copy the refrence to pb_Object's internal colors array.
			Color[] cols = pb.colors;
			for(int i = 0; i < pb.sharedIndices.Length; i++)
				foreach(int fi in pb.sharedIndices[i].array)
					cols[fi] = sharedVertexColors[i];

			/// Apply the colors.
			pb.SetColors(cols);
			
			/// Apply the mesh satas to the MeshFilter
			pb.Refresh();
		}

		private static Color HSVtoRGB(float h, float s, float v) {
			if (s == 0) return new Color(v, v, v, 1);
			// h is in degrees, so dividing by 60 gives sectors 0 to 5, and default handles 5. For
			// example, h=90 with s=v=1 gives sector 1 and f=0.5, so the color is (0.5, 1, 0).
			h /= 60;
			float r,g,b;
			int sector = Mathf.FloorToInt(h);
			float f = h - sector;
			float p = v * (1 - s);
			float q = v * (1 - s * f);
			float t = v * (1 - s * (1 - f));
			switch (sector) {
			case 0: r = v; g = t; b = p; break;
			case 1: r = q; g = v; b = p; break;
			case 2: r = p; g = v; b = t; break;
			case 3: r = p; g = q; b = v; break;
			case 4: r = t; g = p; b = v; break;
			default: r = v; g = p; b = q; break;
			}
			return new Color(r, g, b, 1);
		}
	}
	
}
