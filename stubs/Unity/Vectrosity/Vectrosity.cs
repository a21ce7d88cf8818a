// Stand-in for Vectrosity: a VectorLine holds its points and settings; nothing is drawn.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete }
	public enum Visibility { Dynamic, Static, Always, None }
	public enum Brightness { Fog, Normal }

	public class VectorLine
	{
		public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType)
		{
			this.name = name; points3 = points; this.color = color; this.material = material; lineWidth = width; this.lineType = lineType;
		}
		public string name;
		public Vector3[] points3;
		public Color color;
		public Material material;
		public float lineWidth;
		public LineType lineType;
		public int layer;
		public bool hasNormals;
		public Transform drawTransform;
		public Visibility visibility = Visibility.Dynamic;

		public void AddNormals() { hasNormals = true; }
		public static void Destroy(ref VectorLine line) { line = null; }
	}

	public static class VectorManager
	{
		public static bool useDraw3D;

		// Ties the line to the object: it follows the object's transform.
		public static void ObjectSetup(GameObject go, VectorLine line, Visibility visibility, Brightness brightness, bool makeBounds)
		{
			line.drawTransform = go.transform;
			line.visibility = visibility;
		}
	}
}
