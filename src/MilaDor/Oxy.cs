/*
 * Planar helpers on Vector2: calPolar turns the offset from a root point into a distance and a
 * signed angle in radians. rotate uses that angle to turn a point about the root, and move uses it
 * to step toward a target. intersect tests two circular Shapes for overlap.
 */
using UnityEngine;
namespace MilaDor
{
	public struct Oxy
	{
		private float x;
		private float y;
		private Vector2 v;
		public Oxy (float x, float y)
		{
			this.x = x;
			this.y = y;
			v = new Vector2(x, y);
		}

		Oxy(Vector2 vector){
			this.x = vector.x;
			this.y = vector.y;
			this.v = vector;
		}
		public static bool intersect(Shape s1, Shape s2){
			bool res = false;
			if (s1.isCircle () && s2.isCircle ()) {
				// Half the summed diameters is the sum of radii, e.g. diameters 2 and 4 give 3, so
				// centers 3 apart still overlap.
				res = ((s1.getDiameter()) + (s2.getDiameter())) / 2 >= Vector2.Distance (s1.getCenter (), s2.getCenter ());
			}
			return res;
		}
		public static Vector2 rotate(Vector2 root, Vector2 vector, float angle){
			Polar p = calPolar (root, vector);
			vector.x = root.x + (p.r * Mathf.Cos (p.angle + angle));
			vector.y = root.y + (p.r * Mathf.Sin (p.angle + angle));
			return vector;
		}
		public static Polar calPolar(Vector2 root, Vector2 vector){
			return calPolar(new Oxy(root), new Oxy (vector));
		}
		private static Polar calPolar(Oxy root, Oxy vector){
			Polar polar = new Polar ();
			polar.r = Vector2.Distance (root.v, vector.v);
			if (polar.r == 0) {
				polar.angle = 0;
				return polar;
			}
			float distanceWidth = (vector.x - root.x);
			float distanceHeight = (vector.y - root.y);
			float cosin = distanceWidth / polar.r;
			// Rounding can push the ratio just outside -1 to 1, where Acos returns NaN, so it is
			// clamped.
			if (cosin < -1) {
				cosin = -1;
			}
			if (cosin > 1) {
				cosin = 1;
			}
			polar.angle = Mathf.Acos (cosin);
			// Acos yields only 0 to pi, so a downward offset flips the sign, giving -pi to pi.
			if(distanceHeight < 0){
				polar.angle = -polar.angle;
			}
			return polar;
		}
		public static Vector2 move(Vector2 fromPos, Vector2 toPos, float distanceMax){
			Polar polar = calPolar (fromPos, toPos);
			float moveDistance = Mathf.Min (distanceMax, polar.r);
			if (polar.r > 0) {
				if (moveDistance >= polar.r) {
					fromPos = toPos;
				} else {
					fromPos.x = fromPos.x + (moveDistance * Mathf.Cos (polar.angle));
					fromPos.y = fromPos.y + (moveDistance * Mathf.Sin (polar.angle));
				}
			}
			return fromPos;
		}
	}
}
