/*
 * Shows the bonus of the landmark closest to the player's position. It hides the bonus elements
 * when there is no user or no landmark. The check runs on every enable, and the elements are
 * hidden on disable.
 */
using System.Collections;
using UnityEngine;

public class UITileBonusDisplay : MonoBehaviour
{
    public UILabel bonus;
    public GameObject displayElements;

    void OnEnable()
    {
        StartCoroutine(CheckTileBonus());
    }

    void OnDisable()
    {
        NGUITools.SetActive(displayElements, false);
    }

    IEnumerator CheckTileBonus()
    {
        if (Game.Instance.User != null)
        {
            Vector2 userPosition = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
            // The position is read before the end-of-frame wait, so a move during that frame is
            // not seen.
            yield return new WaitForEndOfFrame();
            if (KingdomGridHandler.GetClosestLandmark(userPosition) != null)
            {
                bonus.text = UILandmarkTileModal.GetLandmarkTileBonus(KingdomGridHandler.GetClosestLandmark(userPosition).Value);
                NGUITools.SetActive(displayElements, true);
            }
            else
            {
                NGUITools.SetActive(displayElements, false);
            }
        }
        else
        {
            NGUITools.SetActive(displayElements, false);
        }
    }
}
