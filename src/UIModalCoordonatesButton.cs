/*
 * A modal button that opens the coordinate options modal and fills it with the coordinates given
 * to SetCoordinates.
 */
using UnityEngine;

public class UIModalCoordonatesButton : UIModalButton
{
    private void Start()
    {
        view = GameManager.Instance.uiModals.coordinatesOptionModal.gameObject;
    }

    public void SetCoordinates(Vector3 coordinates)
    {
        EventDelegate onTouch = new EventDelegate(() =>
        {
            GameManager.Instance.uiModals.coordinatesOptionModal.SetInfo(coordinates);
        });

        // Each call adds another delegate with its own captured coordinates rather than replacing
        // the earlier ones.
        onClick.Add(onTouch);
    }
}
