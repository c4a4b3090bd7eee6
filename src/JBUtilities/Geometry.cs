using System;
using UnityEngine;
using UnityEngine.UI;

namespace JBUtilities
{
	public static class Geometry
	{
		static bool CheckInnerScreen(Rect rect, Vector2 pos){
			// The field rect starts at y = Screen.height, so it covers the band above the screen.
			return CheckInnerField (rect, pos, new Rect (0, Screen.height, Screen.width, Screen.height));
		}
		public static bool CheckPositionInnerScreen(Vector2 pos){
			return pos.x >= 0 && pos.y >= 0 && pos.x <= Screen.width && pos.y <= Screen.height;
		}
		public static bool CheckInnerField(Rect rect, Vector2 pos, Rect field){
			// The rect's min and max corners are checked against field, so all of it must lie inside.
			return field.Contains (rect.position) 
				&& field.Contains (new Vector2(rect.xMax, rect.yMax));

		}
	}

}
