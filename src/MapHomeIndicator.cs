using UnityEngine;

public class MapHomeIndicator : MonoBehaviour {

    public GameObject container;
    public UISprite arrow;
    public UILabel distance;

	//Update indicator for arrow and distance
	void LateUpdate () {
        if (KingdomGridHandler.Instance == null || Game.Instance == null || Game.Instance.User == null)
            return;

        Vector2 a = KingdomGridHandler.Instance.currentGridRefferencePoint - new Vector2(0, 4);
        Vector2 castleLocation = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
        float calcDistance = Mathf.Sqrt(Mathf.Pow(a.x - castleLocation.x, 2) + Mathf.Pow(a.y - castleLocation.y, 2));

        //if in acceptable distance from castle, hide indicator, else proceed
        if (calcDistance > 6)
        {
            distance.text = ((int)calcDistance).ToString() + " Km";
            if (!container.activeSelf)
            {
                container.SetActive(true);
            }
        }
        else
        {
            if (container.activeSelf)
            {
                container.SetActive(false);
            }

            return;
        }

        //2 points to compare the upper center point of the castle and the reference point
        Vector2 castleCenterPointUp = a + new Vector2(0, 4);
        Vector2 castleCenterPointDown= a;
        //We calc the angle between the 2 vectors
        float angle = CalcAngle(castleLocation, castleCenterPointDown, castleCenterPointDown, castleCenterPointUp);

        //Depending on the governing quadrate of castleLocation we adjust the pointer
        if (a.x <= castleLocation.x)
            angle *= -1f;
        else
        {
            angle += 180f;
            angle *= -1f;
        }
        

        //Set arrow rotation
        arrow.cachedGameObject.transform.eulerAngles = new Vector3(0f, 0f, angle);
	}

    // Returns angle between 0 and 180
    float CalcAngle(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        float a, b, c, d;
        
        a = p1.x - p2.x;
        b = p1.y - p2.y;
        
        c = p3.x - p4.x;
        d = p3.y - p4.y;

        float theta1;

        if (a != 0)
            theta1 = Mathf.Atan(b / a);
        else
            theta1 = 1.570795f;

        float theta2;

        if (c != 0)
            theta2 = Mathf.Atan(d / c);
        else
            theta2 = 1.570795f;

        float angle = Mathf.Abs(theta2 - theta1);
        angle = angle * 180 / 3.14159f;
        return angle;
    }


    /// <summary>
    /// Navigation method on click
    /// </summary>
    public void GoToCastle()
    {
        Vector2 castleLocation = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
        KingdomGridHandler.Instance.CenterGridPosition(castleLocation);
    }

}
