/*
 * Turns a chat coordinate string into a clickable link that moves the map to that front and X/Y
 * position. The link's collider is turned on only when the front names a real kingdom.
 */
using UnityEngine;

public class ChatCoordinates : MonoBehaviour
{
    public bool IsValidFront;

    [SerializeField]
    private int coordFront;
    [SerializeField]
    private int coordX;
    [SerializeField]
    private int coordY;

    private void OnClick()
    {
        // The argument order is X, Y and then front, which matches the way the bookmark and
        // coordinate modals call GoToMapCoordinates.
        GameManager.Instance.GoToMapCoordinates(coordX, coordY, coordFront);
    }

    public void Set(string coords)
    {
        IsValidFront = false;

        // Every '#' is removed before splitting. For example, "#12:340:56" gives front 12, X 340
        // and Y 56.
        string[] sections = coords.Replace("#", string.Empty).Split(':');

        // For any other number of sections, IsValidFront ends up false but the collider and the
        // stored coordinates keep their earlier values.
        if (sections.Length == 3)
        {
            int tempInt;

            if (int.TryParse(sections[0], out tempInt))
            {
                coordFront = tempInt;
                IsValidFront = Game.Instance.Kingdoms.GetRealKingdomId(coordFront) != -1;
            }

            GetComponent<BoxCollider>().enabled = IsValidFront;

            // If X or Y fails to parse, that field keeps its previous value.
            if (int.TryParse(sections[1], out tempInt))
            {
                coordX = tempInt;
            }

            if (int.TryParse(sections[2], out tempInt))
            {
                coordY = tempInt;
            }
        }
    }
}
