using UnityEngine;
namespace MilaDor
{
	/// <summary>
	/// The field is a diameter; intersect halves the sum of two diameters.
	/// </summary>
	public struct ShapeData
	{
		public float diameter;
		public ShapeData(float _diameter){
			this.diameter = _diameter;
		}
	}
	public class Shape
	{
		public const int TYPE_CIRCLE = 0;
		public const int TYPE_POLYGON = 1;
		int type;
		ShapeData data;
		Vector2 center;
		public Shape (int _type, Vector2 _center, ShapeData _data)
		{
			this.type = _type;
			this.center = _center;
			this.data = _data;
		}
		/// <summary>
		/// Leaves type at 0, so a default-built Shape reports isCircle true with zero center and
		/// diameter.
		/// </summary>
		public Shape ()
		{
		}
		public bool isCircle(){
			return this.type == Shape.TYPE_CIRCLE;
		}
		public Vector2 getCenter(){
			return this.center;
		}
		public float getDiameter(){
			return this.data.diameter;
		}
	}
}
