/*
 * Turns finger gestures in the kingdom view into taps on tiles and marches. A finger down records
 * the start point and hides all modals unless the touch lands on a "Main UI" layer object. Moves
 * mark the gesture as a drag once it strays more than 10 pixels on either axis. A finger up acts
 * only when there was no drag and no pinch zoom.
 */
using UnityEngine;

public class TouchHandler : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance of this component shares the drag flag.
    /// </summary>
    private static bool moveIsHappening = false;
    Vector2 _startTouchPosition;
    
    /// <summary>
    /// Adds up finger movement deltas, and is reset to zero each time the component is enabled.
    /// </summary>
    private Vector2 _movedSinceLastTerrainCheckUpdate = Vector2.zero;
    
    private void OnEnable()
    {
        _movedSinceLastTerrainCheckUpdate = Vector2.zero;
    }

    private void OnFingerDown(FingerDownEvent e)
    {
        moveIsHappening = false;
        _startTouchPosition = e.Finger.Position;

        if (GameManager.Instance.uiComponents.kingdomView.activeSelf)
        {
            GameObject go = KingdomGridHandler.Instance.CheckForKingdomCollision(_startTouchPosition);
            if (go == null || go.layer != LayerMask.NameToLayer("Main UI"))
            {
                UIModal.Instance.HideAll();
            }
        }
    }
    
    
    private void OnFingerMove(FingerMotionEvent e)
    {
        // For example, a move of 8 pixels on each axis is still a tap, while 11 pixels on one axis
        // makes it a drag.
        if (Mathf.Abs(e.Finger.Position.x - _startTouchPosition.x) > 10 || Mathf.Abs(e.Finger.Position.y - _startTouchPosition.y) > 10)
        {
            moveIsHappening = true;
        }

        _movedSinceLastTerrainCheckUpdate += e.Finger.DeltaPosition;
    }

    private void OnFingerUp(FingerUpEvent e)
    {
        if (GameManager.Instance.uiComponents.kingdomView.activeSelf && moveIsHappening == false && CameraZoomPinch.inZoom == false)
        {
            // The hit test uses Input.mousePosition rather than the finger position from the
            // event.
            GameObject go = KingdomGridHandler.Instance.CheckForKingdomCollision(Input.mousePosition);
            if (go == null)
            {
                return;
            }
            if (go != null)
            {
                if (go.tag.Equals("KingdomTile"))
                {
                    SoundManager.Instance.PlayTapSound();    
                    
                    WorldTile wt = go.GetComponent<WorldTile>();
                    if (wt != null)
                    {
                        // The tile is stored as the active tile before its button's OnClick runs.
                        GameManager.Instance.activeKingdomTile = wt;
                        UIModalButton b = go.GetComponent<UIModalButton>();
                        b.OnClick();
                        wt.HighlightTile();
                    }
                }
                else if (go.tag.Equals("KingdomMarch"))
                {
                    SoundManager.Instance.PlayTapSound();
                    March m1 = go.GetComponent<March>();
                    if (m1 != null)
                    {
                        GameManager.Instance.lastSelectedMarch = m1;
                        // The march's button view is set to march details before OnClick, so the
                        // click opens that modal.
                        GameManager.Instance.lastSelectedMarch.gameObject.GetComponent<UIModalButton>().view = GameManager.Instance.uiModals.marchDetails.gameObject;
                        GameManager.Instance.lastSelectedMarch.gameObject.GetComponent<UIModalButton>().OnClick();
                    }
                }

            }
        }

        // Reset after every release, whether or not a tap was handled.
        moveIsHappening = false;
    }
}
