// Stand-in for Vectrosity (VectorLine, Joins, LineType): written from the game's callers (OtoVectorLine.cs,
// VectrocityTest.cs), not from Vectrosity's source. Keeps the points, widths and colours; draws nothing.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
		Discrete,
		Points,
	}

	public enum Joins
	{
		Fill,
		Weld,
		None,
	}

	public class VectorLine
	{
		static Camera lineCamera;

		public string name;
		public Vector3[] points3;
		public Color[] colors;
		public float[] widths;
		public Material material;
		public float lineWidth;
		public LineType lineType;
		public Joins joins;
		public bool smoothWidth;
		public bool smoothColor;
		public float textureScale;
		/// <summary>How many times Draw was called.</summary>
		public int drawCount;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
		{
			this.name = name;
			this.points3 = points;
			this.material = material;
			this.lineWidth = width;
			this.lineType = lineType;
		}

		public VectorLine(string name, Vector3[] points, Color[] colors, Material material, float width, LineType lineType, Joins joins)
			: this(name, points, material, width, lineType)
		{
			this.colors = colors;
			this.joins = joins;
		}

		/// <summary>The camera lines would be drawn with: the main camera, or a new one when there is none.</summary>
		public static Camera SetCamera()
		{
			lineCamera = Camera.main;
			if (lineCamera == null)
			{
				lineCamera = new GameObject("VectorCam").AddComponent<Camera>();
			}
			return lineCamera;
		}

		public static void Destroy(ref VectorLine line)
		{
			line = null;
		}

		public void SetColors(Color[] lineColors)
		{
			colors = (Color[])lineColors.Clone();
		}

		public void SetWidths(float[] lineWidths)
		{
			widths = (float[])lineWidths.Clone();
		}

		public void Draw()
		{
			drawCount++;
		}
	}
}
