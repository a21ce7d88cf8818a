/*
 * A modal offering copy and go-to-map actions for one coordinate, which arrives as (X, Y, front).
 * It keeps both the grid position used for copying and the raw values used for navigation.
 */
using UnityEngine;

public class UIModalCoordinatesOptions : MonoBehaviour
{
    public UILabel coordonatesTitle;
    private Vector2 coordinates2D = Vector2.zero;
    private Vector3 coordinates3D = Vector3.zero;

    public void SetInfo(Vector3 coordinates)
    {
        // The float components are truncated to integers before they are converted to a grid
        // position.
        coordinates2D = Game.Instance.Kingdoms.GetGridPosition((int)coordinates.x, (int)coordinates.y, (int)coordinates.z);
        coordinates3D = coordinates;
        // The front is shown with the "S:" prefix, ahead of X and Y.
        coordonatesTitle.text = "Coordinates: [S:" + coordinates.z + " X:" + coordinates.x + " Y:" + coordinates.y + "]";
    }

    public void CopyCoordinates()
    {
        GameManager.Instance.CopyCoordinates(coordinates2D);
        UIModal.Instance.Hide(gameObject, 0f);
    }

    public void GoToMap()
    {
        GameManager.Instance.GoToMapCoordinates((int)coordinates3D.x, (int)coordinates3D.y, (int)coordinates3D.z);
    }
}
