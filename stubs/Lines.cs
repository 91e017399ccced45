// Stand-in for the Vectrosity line plug-in: lines keep their points and where they start, and the
// line drawn last is kept until it is destroyed, for the host to show; nothing is rendered.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType
	{
		Continuous
	}

	public enum Joins
	{
		Weld
	}

	public class VectorLine
	{
		private static Canvas _canvas;

		public readonly Vector2[] points2;
		public int drawStart;

		/// <summary>
		/// Host side: the line drawn last, until it is destroyed.
		/// </summary>
		public static VectorLine Drawn;

		public VectorLine(string name, Vector2[] points, Texture texture, float width, LineType lineType, Joins joins)
		{
			points2 = points;
		}

		public static Canvas canvas
		{
			get
			{
				if (_canvas == null)
					_canvas = new GameObject("VectorCanvas").AddComponent<Canvas>();
				return _canvas;
			}
		}

		public static void SetCanvasCamera(Camera camera)
		{
		}

		public void Draw()
		{
			Drawn = this;
		}

		public static void Destroy(ref VectorLine line)
		{
			if (line == Drawn)
				Drawn = null;
			line = null;
		}
	}
}
