// Stand-in for ProBuilder's shape generator and pb_Object (a Unity editor plug-in, not here): only
// what HueCube calls. No mesh is built: a cube is its 24 vertex positions, 4 a face.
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
		public Vector3[] vertices;
		// One group a corner: the indices of the vertices that stand at that position.
		public pb_IntArray[] sharedIndices;
		public Color[] colors;

		public void SetColors(Color[] newColors) { colors = newColors; }

		// ProBuilder rebuilds its mesh here; the stand-in has none.
		public void Refresh() { }
	}

	public static class pb_ShapeGenerator
	{
		public static pb_Object CubeGenerator(Vector3 size)
		{
			pb_Object pb = new GameObject("Cube").AddComponent<pb_Object>();
			// A face for each side of each axis: the four of the eight corners (bits x, y, z) on that side.
			int[] corners = (from axis in Enumerable.Range(0, 3)
							 from side in Enumerable.Range(0, 2)
							 from corner in Enumerable.Range(0, 8)
							 where (corner >> axis & 1) == side
							 select corner).ToArray();
			pb.vertices = corners.Select(c => new Vector3(((c & 1) - 0.5f) * size.x, ((c >> 1 & 1) - 0.5f) * size.y, ((c >> 2 & 1) - 0.5f) * size.z)).ToArray();
			pb.sharedIndices = Enumerable.Range(0, pb.vertices.Length).GroupBy(i => pb.vertices[i])
				.Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
			pb.colors = pb.vertices.Select(v => new Color(1, 1, 1, 1)).ToArray();
			return pb;
		}
	}
}
