using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;


/// <summary>
/// Contains all logic for a row UI item in tab content
/// </summary>
public class UIItem : MonoBehaviour 
{
    // === GUI Elements ===
    public UILabel              title;
    public UILabel              description;
    public UILabel              amount;
    public UIButton             useButton;
    public UIButton             purchaseButton;
    public UIButton             infoButton;
    public UIButton             goToStoreButton;
    public UISprite             icon;
    public UISprite             iconBackground;
    public UILabel              specialLabel;
    public UILabel              specialLabelBig;
    public UILabel              itemCost;
    public UIWidget             extraItemsContainer;


    // === Public variables ===
    public int                  InitialHeight { get; private set; }

    // === Private variables ===
    private Item                m_Item;
    private QueueTimer          m_Timer;


    // === Properties ===

    /// <summary>
    /// Concrete item represented
    /// </summary>
    public Item Item 
    {
        get { return m_Item; }
        set { m_Item = value; }
    }

    /// <summary>
    /// Timer the item is used on
    /// </summary>
    public QueueTimer Timer 
    {
        get { return m_Timer; }
        set { m_Timer = value; }
    }


    // === Lifecycle ===

    private void Awake()
    {
        var widget = GetComponent<UIWidget>();
        InitialHeight = widget.height;
    }


    // === Methods ===

    /// <summary>
    /// Sets use button state
    /// </summary>
    /// <param name="on">On</param>
    public void SetUseButtonState(bool on)
    {
        if (useButton != null) NGUITools.SetActive(this.useButton.gameObject, on);
    }

    /// <summary>
    /// Sets buy button state
    /// </summary>
    /// <param name="on">On</param>
    public void SetBuyButtonState(bool on)
    {
        if (purchaseButton != null) NGUITools.SetActive(this.purchaseButton.gameObject, on);
    }

    /// <summary>
    /// Sets information button state
    /// </summary>
    /// <param name="on">On</param>
    public void SetInfoButtonState(bool on)
    {
        if (infoButton != null) NGUITools.SetActive(this.infoButton.gameObject, on);
    }

    /// <summary>
    /// Sets the go to store button according to the parameter and hides all the others
    /// </summary>
    /// <param name="on">If set to <c>true</c> then the store button will be shown</param>
    public void SetGoToStore(bool on)
    {
        if (infoButton != null) NGUITools.SetActive(this.infoButton.gameObject, !on);
        if (purchaseButton != null) NGUITools.SetActive(this.purchaseButton.gameObject, !on);
        if (useButton != null) NGUITools.SetActive(this.useButton.gameObject, !on);
        if (goToStoreButton != null) NGUITools.SetActive(this.goToStoreButton.gameObject, on);
    }

    /// <summary>
    /// Handles un-stackable item use click (sends request to server)
    /// </summary>
    public void UseItem()
    {
        if (m_Item is ItemSpeedUp)
            SoundManager.Instance.PlaySpeedupSound();
        else
            SoundManager.Instance.PlayTapSound();

        if (m_Item.CanUseMultiple && m_Item.Amount > 1)
        {
            GameManager.Instance.uiScripts.uiBuyUserItemOverlay.ShowItemSliderOverlay(m_Item, (uint)m_Item.Amount, false, OnUseOverlayClick);
            
        }
        else
        {
            GameManager.Instance.UseItem(m_Item, 1, m_Timer);
        }
    }

    /// <summary>
    /// Handles item using
    /// </summary>
    /// <param name="amount">Amount.</param>
    private void OnUseOverlayClick(uint amount)
    {
        GameManager.Instance.UseItem(m_Item, amount, m_Timer);
    }

    /// <summary>
    /// Handles un-stackable item purchase click (sends request to server)
    /// </summary>
    public virtual void BuyItem()
    {
        SoundManager.Instance.PlayStoreAccessSound();

        // stop if we don't have the necessary amount of gold
        if (GameManager.Instance.CheckIfEnoughGoldAvailable(m_Item.GoldCost) == false) return;

        uint amount = 0;
		if(m_Item is ItemBookmark)
		{
			int pieces = 0;

			Item bookmarkSlotItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);

			if(bookmarkSlotItem != null)
				pieces = bookmarkSlotItem.Amount;
			uint remaining = (Game.Instance.MaxBookmarksCapacity - Game.Instance.BookmarksCapacity) / 5;
			amount = remaining > (uint)pieces ? remaining - (uint)pieces : 0;
		}

		else
		{
			amount = (uint)(Game.Instance.GoldAmount / m_Item.GoldCost);
		}
        GameManager.Instance.uiScripts.uiBuyUserItemOverlay.ShowItemSliderOverlay(m_Item, amount, Game.Instance.GoldAmount < m_Item.GoldCost, OnBuyOverlayClick, true);
    }

    /// <summary>
    /// Handles item purchase flow
    /// </summary>
    /// <param name="amount">Amount.</param>
    private void OnBuyOverlayClick(uint amount)
    {
        var protection = Game.Instance.GoldAmount * 90 / 100;
        var spending = m_Item.GoldCost * amount;
        if (spending >= protection || spending >= 5000)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
              delegate () {
                  GameManager.Instance.BuyItem(m_Item, amount);
                  UIModal.Instance.HideAll();
              },
              delegate ()
              {
                  UIModal.Instance.HideAll();
              },
              ScriptLocalization.Notice,
              ScriptLocalization.GoldSpendConfirmationPopupText,
              false
            );

            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            GameManager.Instance.BuyItem(m_Item, amount);
        }
    }

    /// <summary>
    /// Handles click (sends request to server)
    /// </summary>
    public void BuyAndUseItem()
    {
        if (m_Item is ItemSpeedUp)
            SoundManager.Instance.PlaySpeedupSound();
        else
            SoundManager.Instance.PlayTapSound();

        // stop if we don't have the necessary amount of gold
        if (GameManager.Instance.CheckIfEnoughGoldAvailable(m_Item.GoldCost) == false) return;

        if (m_Item.CanUseMultiple)
        {
            
            
            GameManager.Instance.uiScripts.uiBuyUserItemOverlay.ShowItemSliderOverlay(m_Item, (uint)(Game.Instance.GoldAmount / m_Item.GoldCost), Game.Instance.GoldAmount < m_Item.GoldCost, OnBuyAndUseOverlayClick, true);
        }
        else
        {
            OnBuyAndUseOverlayClick(1);
        }
    }

    /// <summary>
    /// Handles item buy and use
    /// </summary>
    /// <param name="amount">Amount.</param>
    private void OnBuyAndUseOverlayClick(uint amount)
    {
        var protection = Game.Instance.GoldAmount * 90 / 100;
        var spending = m_Item.GoldCost * amount;
        if (spending >= protection || spending >= 5000)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
              delegate () {
                  GameManager.Instance.BuyAndUseItem(m_Item, amount, m_Timer);
                  UIModal.Instance.HideAll();
              },
              delegate ()
              {
                  UIModal.Instance.HideAll();
              },
              ScriptLocalization.Notice,
              ScriptLocalization.GoldSpendConfirmationPopupText,
              false
            );

            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            GameManager.Instance.BuyAndUseItem(m_Item, amount, m_Timer);
        }
    }

    /// <summary>
    /// Resets the size of the icon
    /// </summary>
    /// <param name="x">X.</param>
    /// <param name="y">The y coordinate.</param>
    public void SetIconSize(int x, int y)
    {
        if (this.gameObject.activeSelf)
        {
            this.StartCoroutine(ISetIconSize(x,y));
        }
    }

    private IEnumerator ISetIconSize(int x, int y)
    {
        yield return new WaitForEndOfFrame();
        // icon settings
        this.icon.width = x;
        this.icon.height = y;
    }

    /// <summary>
    /// Sets the special label.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetSpecialLabel(string text)
    {
        if (this.specialLabel != null)
        {
            this.specialLabel.gameObject.SetActive(true);
            this.specialLabel.text = text;
        }
    }

    /// <summary>
    /// Sets the special label.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetSpecialLabelBig(string text)
    {
        if (this.specialLabelBig != null)
        {
            this.specialLabelBig.gameObject.SetActive(true);
            this.specialLabelBig.text = text;
        }
    }
    /// <summary>
    /// Sets the small layout.
    /// </summary>
    public void SetSmallLayout()
    {
        if (this.amount != null)
        {
            NGUITools.SetActive(this.amount.gameObject, false);
        }
    }
}
