/*
 * Drives one city map tile, either showing it as an empty plot wired to the construction menu or
 * reporting its index as the active tile when clicked. SetTileEmpty works out the tile's id by
 * finding the tile object in GameManager.cityTiles. The free-upgrade button passes that same id
 * through Game.Instance.IsBuildingOnTile to GameManager.UseFreeSpeedUp.
 */
using UnityEngine;
using System;

public class UICityTile : MonoBehaviour
{

    [Header("Components")]
    public UISprite buildingIcon;
    public UIRect indicatorSprite;
    public GameObject tile;
    public UIButton uiButton;
    public GameObject level;
	public GameObject scaffoldFx;
    public UIWindowButton windowButton;
    public Animator animator;
    public UILabel buildingName;
    public GameObject nameHolder;
    public UIButton freeUpgradeButton;

    private Building activeBuilding;
    private int tileId;



    /// <summary>
    /// NGUI sends OnClick to the clicked object, so a click records this tile's index for whatever
    /// menu the click goes on to open.
    /// </summary>
    void OnClick()
    {
        GameManager.activeTileId = tileId;
    }

    /// <summary>
    /// Hides the icon, name, level, indicator and scaffold effect, and clears the button's old
    /// window and click handlers before setting the construction menu as the only click handler.
    /// </summary>
    public void SetTileEmpty()
    {
        buildingIcon.spriteName = "_empty";
        animator.gameObject.SetActive(false);
		nameHolder.SetActive (false);
        NGUITools.SetActive(level.gameObject, false);
        NGUITools.SetActive(indicatorSprite.cachedGameObject, false);
        NGUITools.SetActive(scaffoldFx.gameObject, false);
        uiButton.onClick.Clear();
        windowButton.window = null;
        uiButton.normalSprite = "_empty";
        activeBuilding = null;
        // Array.IndexOf returns -1 if this tile object is not in GameManager.cityTiles, and that
        // -1 then becomes the active tile id on click.
        tileId = Array.IndexOf(GameManager.cityTiles, tile);
        EventDelegate.Set(uiButton.onClick, GameManager.Instance.uiScripts.uiConstructBuilding.ShowMenuEntries);

        if (freeUpgradeButton != null)
        {
            EventDelegate.Add(freeUpgradeButton.onClick, OnFreeButtonClicked);
            freeUpgradeButton.gameObject.SetActive(false);
        }

    }

    void OnEnable()
	{
    }

    void OnFreeButtonClicked()
    {
        GameManager.Instance.UseFreeSpeedUp(Game.Instance.IsBuildingOnTile(tileId));
    }

    /// <summary>
    /// Does nothing if no free-upgrade button is assigned in the inspector.
    /// </summary>
    public void SetFreeButton(bool status)
    {
        if (freeUpgradeButton != null)
        {
            freeUpgradeButton.gameObject.SetActive(status);
        }
    }
}
