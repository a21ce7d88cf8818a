/*
 * Renders one alliance store row: name, icon, cost, an optional time or bonus tag, and a palette
 * chosen by item kind. SetItem fills the row and wires its button, by method name, to the shared
 * buy slider overlay. It passes the item, the most units allowed, whether the item is
 * unaffordable, and GetItemAllianceStore as the purchase callback. That callback sends the
 * purchase and, on success, asks the owning UIAllianceStore to rebuild its list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIAllianceStoreItem : MonoBehaviour
{
	public enum ColorTint
	{
		Yellow,
		Blue,
		Orange,
		Green,
		Purple
	}
	
	/// <summary>
	/// Inspector fallback tint for item kinds that SetColor(Item) does not map.
	/// </summary>
	public ColorTint colorTint					= ColorTint.Orange;
	private Color defaultPriceColor 			= new Color( 255f / 255f, 244f / 255f, 184f / 255f );
	
	public UILabel cost;
	public UISprite icon;
	public UILabel itemName;

    public UILabel timeLabel;
    public GameObject timeHolder;

	public UIAllianceStoreItemStyle itemStyle;
	public UIAllianceStoreItemColors itemColors;
	
	public UIAllianceStore allianceStore;
	private Item item;

    private string FormatTimeDisplay(uint seconds)
    {
        // Shows whole days above one day, hours above one hour, and minutes otherwise: 90000 gives
        // 1, 7200 gives 2, and exactly 86400 gives 24 because the tests are strict.
        if (seconds > 86400) {

            return ((int)(seconds / 86400f)).ToString();

        }
        else if (seconds > 3600) {

            return ((int)(seconds / 3600f)).ToString();

        }
        else {

            return ((int)(seconds / 60f)).ToString();
        }
    }


    public void SetItem( Item item, UIAllianceStore allianceStore)
	{
		this.allianceStore = allianceStore;
		this.item = item;

		itemName.text = item.GetTitle();
		icon.spriteName = item.GetIconSpriteName();
		cost.text = Utils.FormatNumber((long)item.GoldCost);

        if (item is ItemSpeedUp)
        {

            NGUITools.SetActive(timeHolder, true);

            timeLabel.text = FormatTimeDisplay(item.Quantity);

        }
        else if (item is ItemBoost)
        {
            ItemBoost boostItem = item as ItemBoost;

            // A boost without a positive bonus leaves timeHolder as it already was.
            if (boostItem.BonusValue > 0)
            {
                NGUITools.SetActive(timeHolder, true);
                timeLabel.text = boostItem.BonusValue.ToString();
            }
        }
        else
        {
            NGUITools.SetActive(timeHolder, false);
        }

        // The cost turns red when the item costs more than the current points.
        if ( item.GoldCost > Game.Instance.AlliancePoints)
		{
			cost.color = Color.red;
		}
		else
		{
			cost.color = defaultPriceColor;
		}

		SetColor( item );
		
		UIButton button = GetComponent<UIButton>();
		uint maxAmount;
		if( item is ItemBookmark )
		{
			int freeSpace = 0;
			Item currentSpaceItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find( x => x != null );
			if( currentSpaceItem != null )
			{
				freeSpace = currentSpaceItem.Amount;
			}

			// The bookmark limit is free capacity divided by 5, minus owned slot items. For
			// example, a maximum of 50 and a current capacity of 20 give 6, and 2 owned slot items
			// leave 4.
			maxAmount = (Game.Instance.MaxBookmarksCapacity - Game.Instance.BookmarksCapacity) / 5 - (uint)freeSpace;
		}
		else
		{
			// Other items allow as many units as the points can buy, or 0 when not even one is
			// affordable.
			maxAmount = ( Game.Instance.AlliancePoints == 0 || Game.Instance.AlliancePoints < item.GoldCost ) ? 0 : (uint)( Game.Instance.AlliancePoints / item.GoldCost );
		}
			
		// The overlay method is looked up by name, so the six parameters set below must match its
		// signature in order and type.
		EventDelegate buySlideEvent = new EventDelegate( GameManager.Instance.uiScripts.uiBuyUserItemOverlay, "ShowItemSliderOverlay" );
		buySlideEvent.parameters[ 0 ].value = item;
		buySlideEvent.parameters[ 1 ].value = maxAmount;
		buySlideEvent.parameters[ 2 ].value = ( Game.Instance.AlliancePoints < item.GoldCost );
		buySlideEvent.parameters[ 3 ].value = new Action<uint>( GetItemAllianceStore );
		buySlideEvent.parameters[ 4 ].value = true;
		buySlideEvent.parameters[ 5 ].value = true;

		EventDelegate.Set( button.onClick, buySlideEvent );
	}

	private void SetColor( Item item )
	{
		if( item is ItemSpeedUp )
		{
			// Speed-ups use the same day and hour thresholds as the time label: orange over a day,
			// green over an hour, blue otherwise.
			if( item.Quantity > 86400 )
			{
				ChangeItemColor( itemColors.orange );
			}
			else
			{
				if( item.Quantity > 3600 )
				{
					ChangeItemColor( itemColors.green );
				}
				else
				{
					ChangeItemColor( itemColors.blue );
				}
			}
		}
		else if( item is ItemResource )
		{
			ChangeItemColor( itemColors.green );
		}
		else if( item is ItemResourcePack )
		{
			ChangeItemColor( itemColors.green );
		}
		else if( item is ItemMarchRecall ) {
			ChangeItemColor( itemColors.purple );
		}
		else if( item is ItemBoost )
		{
			ChangeItemColor( itemColors.blue );
		}
		else if( item is ItemGold ) {
			ChangeItemColor( itemColors.green );
		}
        else if(item is ItemTeleport)
        {
            ChangeItemColor(itemColors.purple);
        }
        else
		{
			// Unmapped item kinds use the inspector colorTint.
			SetColor();
		}
	}

	private void SetColor()
	{
		switch( colorTint )
		{
			case ColorTint.Yellow:
			{
				ChangeItemColor( itemColors.yellow );
				break;
			}
			case ColorTint.Blue:
			{
				ChangeItemColor( itemColors.blue );
				break;
			}
			case ColorTint.Orange:
			{
				ChangeItemColor( itemColors.orange );
				break;
			}
			case ColorTint.Green:
			{
				ChangeItemColor( itemColors.green );
				break;
			}
			case ColorTint.Purple:
			{
				ChangeItemColor( itemColors.purple );
				break;
			}
			default:
			{
				ChangeItemColor( itemColors.orange );
				break;
			}
		}
	}

	public void ChangeItemColor( Color[] colorScheme )
	{
		// Each scheme needs at least three colors: the two backgrounds take entries 0 and 1, and
		// both lights share entry 2.
		itemStyle.firstBackground.color = colorScheme[ 0 ];
		itemStyle.secondBackground.color = colorScheme[ 1 ];
		itemStyle.firstLight.color = itemStyle.secondLight.color = colorScheme[ 2 ];
	}

	private void GetItemAllianceStore( uint amount )
	{
		// A zero amount is ignored so no empty purchase is sent.
		if( amount == 0 )
		{
			return;
		}
		StartCoroutine( IGetItemAllianceStore( amount ) );
	}
	private IEnumerator IGetItemAllianceStore( uint amount )
	{
		Response response = new Response();
		yield return StartCoroutine( RequestManager.Instance.PurchaseAllianceStoreItem( response, item.Id, amount ) );
		
		// Only 500 is treated as failure.
		if( response.Code == 500 )
		{
			UINotification.Instance.Show( ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon" );
		}
		else
		{
			UINotification.Instance.Show( ScriptLocalization.ConfirmationGetItemTitle, ScriptLocalization.ConfirmationGetItemMessage.Replace( "{ITEM_AMOUNT}", amount.ToString() ).Replace( "{ITEM_NAME}", item.GetTitle() ), item.GetIconSpriteName() );
			// Rebuilding destroys the store rows, this one included, so it is the last step.
			allianceStore.ClearView( true );
		}
	}
}
