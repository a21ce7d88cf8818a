/*
 * Tests whether the segment's bounding box overlaps a rectangle, treating each y as a top edge.
 */
using UnityEngine;

public class MathUtils : MonoBehaviour {

	public static bool LineIntesectsRect(Vector2 p1 , Vector2 p2 , Rect r)
	{
		float minX = (p1.x < p2.x) ? p1.x : p2.x;
		// Holds the larger y, the top edge, since the test below subtracts heights downward.
		float minY = (p1.y < p2.y) ? p2.y : p1.y;

		float height = Mathf.Abs(p1.y - p2.y);
		float width = Mathf.Abs(p1.x - p2.x);

		Rect rSides = new Rect(minX , minY , width , height);

		if (rSides.x>r.x+r.width ||
		    rSides.x+rSides.width < r.x ||
		    rSides.y < r.y-r.height ||
		    rSides.y-rSides.height > r.y) {
			return false;

		} 
		return true;
	}
}
