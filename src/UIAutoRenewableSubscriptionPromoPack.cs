/*
 * Drives a promo card for an auto-renewable subscription pack, shown full screen or as a closable
 * window. Set starts iSet, which waits for the pack's asset bundle, takes its config and image,
 * picks one of three layouts from the product's subscription history, fills two capped columns of
 * item rows and applies the config colours. OnEnable fades the card in and polls until iSet has
 * stored the product, then runs a once-per-second countdown if the product has a timer. Reaching
 * zero marks the product unavailable and hides the buy button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using I2.Loc;
using UnityEngine;

public class UIAutoRenewableSubscriptionPromoPack : MonoBehaviour
{
    [SerializeField]
    protected PromoPackConfig config;
    [SerializeField]
    protected bool            isFullScreen;

    [Header("Components")]
    [SerializeField]
    protected UISprite        outerBorder;
    [SerializeField]
    protected UILabel         titleText;
    [SerializeField]
    protected UILabel         descriptionText;

    [SerializeField]
    protected UISprite        contentBorder;
    [SerializeField]
    protected UILabel         contentHeaderText;
    [SerializeField]
    protected UISprite        contentHeader;
    [SerializeField]
    protected UISprite        contentBody;
    [SerializeField]
    protected UI2DSprite      promoPackImage;

    [SerializeField]
    protected UILabel         bonusText;
    [SerializeField]
    protected UILabel         purchaseLabelText;
    [SerializeField]
    protected UILabel         priceText;
    [SerializeField]
    protected UILabel         timerText;

    [SerializeField]
    protected GameObject      ribbonDisplay;
    [SerializeField]
    protected GameObject      bonusDisplay;
    [SerializeField]
    protected GameObject      timerDisplay;
    [SerializeField]
    protected UIGrid          buffsGrid;
    [SerializeField]
    protected UIGrid          dailyBonusesGrid;

    [SerializeField]
    protected GameObject      leftSideItemListingPrefab;
    [SerializeField]
    protected GameObject      rightSideItemListingPrefab;

    [SerializeField]
    protected Transform       anchor;

    [SerializeField]
    protected UIButton        showMoreButton;
    [SerializeField]
    protected UIButton        buyPackButton;
    [SerializeField]
    protected UIButton        closeButton;
    [SerializeField]
    protected UIButton        infoButton;

    [SerializeField]
    protected UILabel         priceDetailsText;

    /// <summary>
    /// Set by iSet; until then waitForStoreProductIEnum keeps polling and checkPromoStatus ignores
    /// events.
    /// </summary>
    private IAPStoreProductAssetBundle storeProduct;
    /// <summary>
    /// True when the card was opened as a closable window; decides how show-more and timer expiry
    /// behave.
    /// </summary>
    private bool isWindowDisplay;
    private UIWidget uIWidget;
    /// <summary>
    /// Countdown target, taken from the product's ExpireTime or replaced by the looping timer end.
    /// </summary>
    private DateTime promoEndTime;
    /// <summary>
    /// Pack and bundle name; also forms the PlayerPrefs key "loop_&lt;name&gt;" for the looping
    /// timer.
    /// </summary>
    private string promoPackNameID;
    private int maxRows;
    /// <summary>
    /// Subscription month used for left-column amounts: 0 unless a streak is being continued.
    /// </summary>
    private int month;

    private void Awake()
    {
        uIWidget = GetComponent<UIWidget>();

        EventDelegate.Add( closeButton.onClick, () =>
        { 
            GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
        } );

        EventDelegate.Add( infoButton.onClick, () =>
        {
            GameManager.Instance.uiModals.uIAutoRenewableSubscriptionInfoModal.Show();
        } );
    }

    private void OnEnable()
    {
        // Starts transparent; startDisplayIEnum waits one frame, then tweens alpha to 1 over 0.3
        // seconds.
        uIWidget.alpha       = 0;

        StartCoroutine( startDisplayIEnum() );
        // Both coroutines depend on Set having been called: this one waits until iSet stores the
        // product.
        StartCoroutine( waitForStoreProductIEnum() );

        // Unsubscribed in OnDisable, so a disabled card no longer reacts to offer status changes.
        IAPStoreProduct.offerStatusChanged += checkPromoStatus;

        // Reset on each enable; iSet may raise it to the product's streak.
        month = 0;
    }

    private void OnDisable()
    {        
        CancelInvoke( "updateTimer" );

        IAPStoreProduct.offerStatusChanged -= checkPromoStatus;
    }

    public void Set( string _promoPackName, IAPStoreProduct _storeProduct, bool _showCloseButton = false )
    {
        promoPackNameID = _promoPackName;
        StartCoroutine( iSet( _promoPackName, _storeProduct, _showCloseButton ) );
    }

    private IEnumerator startDisplayIEnum()
    {
        yield return null;
        TweenAlpha.Begin( gameObject, 0.3f, 1.0f );
    }

    private IEnumerator waitForStoreProductIEnum()
    {
        while(storeProduct == null)
        {
            yield return null;
        }

        timerDisplay.SetActive( storeProduct.HasTimer );

        if ( storeProduct.HasTimer )
        {
            uIWidget.ResetAndUpdateAnchors();
            startRepeatingUpdateTimeLeft();            
        }


    }

    private IEnumerator iSet( string _promoPackName, IAPStoreProduct _storeProduct, bool _showCloseButton = false )
    {
        while( !BundleManager.Instance.IsBundleLoaded( _promoPackName ) )
        {
            yield return null;
        }

        // Both assets come from the bundle named after the pack, as "config" and "image"; a
        // wrongly typed asset gives null through the as cast.
        PromoPackConfig promoConfig = BundleManager.Instance.GetAssetFromBundle( _promoPackName, "config" ) as PromoPackConfig;
        Texture2D promoTexture = BundleManager.Instance.GetAssetFromBundle( _promoPackName, "image" ) as Texture2D;

        if( promoConfig != null )
        {
            // The sprite spans the whole texture with its pivot at the bottom-left corner and 100
            // pixels per unit.
            Sprite promoSprite = Sprite.Create( promoTexture, new Rect( 0, 0, promoTexture.width, promoTexture.height ), Vector2.zero, 100.0f );
            promoPackImage.sprite2D = promoSprite;
        }

        if( promoConfig != null )
        {
            // Without a bundle config, the serialized config set in the inspector stays in use.
            this.config = promoConfig;
        }

        isWindowDisplay = _showCloseButton;

        storeProduct = _storeProduct as IAPStoreProductAssetBundle;

        if (storeProduct.WasSubscribedBefore == false)
        {
            setAsNewSubscription();
        }
        else
        {
            // Game time is UTC plus the game's TimeOffset, the same clock the timers use.
            var currentDateTime = DateTime.UtcNow + Game.Instance.TimeOffset;            

            // The streak survives if now is before the last subscription date plus StreakExtension
            // seconds; with 86400, resubscribing 20 hours later keeps month = Streak, while 30
            // hours later resets it to 0.
            if (currentDateTime < storeProduct.LastSubscriptionDate.AddSeconds(storeProduct.StreakExtension))
            {
                month = storeProduct.Streak;
                setAsResubscribeToContinueStreak();
            }
            else
            {
                month = 0;
                setAsResubscribeFirstMonth();
            }

        }

        // Picks the entry whose key equals the current language; no match leaves the title empty.
        var title        = config.specialTitle.Find(x => { return x.key == LocalizationManager.CurrentLanguage; });
        titleText.text   = title != null ? title.value : string.Empty;

        var description        = config.specialTitleDescription.Find(x => { return x.key == LocalizationManager.CurrentLanguage; });
        descriptionText.text   = description != null ? description.value : string.Empty;

        priceText.text          = storeProduct.Price;

        // EventDelegate.Set replaces earlier handlers, so repeated Set calls on this card leave a
        // single show-more handler.
        EventDelegate.Set( showMoreButton.onClick, () =>
        { 
            // As a window, the promo is hidden and the store window is opened on this product;
            // otherwise the store is only switched to the details view and retitled.
            if (isWindowDisplay)
            {
                GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
                StartCoroutine(hideDailyRewardsWindowIEnum());

                GameManager.Instance.uiScripts.store.showProducts  = false;
                GameManager.Instance.uiScripts.store.showAutoRenewableSubscription = true;
                GameManager.Instance.uiScripts.store.SetProduct( storeProduct, true );
                UIWindow.Show(GameManager.Instance.uiWindows.store, true);
                GameManager.Instance.uiScripts.store.UpdateTitle(titleText.text);
            }
            else
            {
                GameManager.Instance.uiScripts.store.showAutoRenewableSubscription = true;
                GameManager.Instance.uiScripts.store.SetProduct( _storeProduct, true );
                GameManager.Instance.uiScripts.store.ShowDetailsWindow();
                GameManager.Instance.uiScripts.store.UpdateTitle(titleText.text);
            }


        } );

        EventDelegate.Set( buyPackButton.onClick, () =>
        {
            GameManager.Instance.BuyPackage( storeProduct );
            // Marked unavailable right after the purchase call, so the next updateTimer tick, if
            // the countdown runs, hides the buy button and timer.
            storeProduct.IsAvailable = false;
        } );

        closeButton.gameObject.SetActive( _showCloseButton );
        // Old rows are removed first because a later Set may fill the card again.
        clearItemListing();
        setGrids();

        // Must be set before the two getters below, which both cap their lists by it.
        maxRows = isFullScreen ? 8 : 3;
        // Left rows use month, so the layout choice above must already have set it.
        addItemListing( Side.Left,  buffsGrid,         getPermanentBuffsProductDisplay() );
        addItemListing( Side.Right, dailyBonusesGrid,  getDailyBonusesProductDisplay() );
        


        applyConfig();
    }

    private IEnumerator hideDailyRewardsWindowIEnum()
    {
        yield return new WaitForEndOfFrame();
        NGUITools.SetActive(GameManager.Instance.uiWindows.dailyRewardsModal.cachedGameObject, false);
    }

    private void clearItemListing()
    {
        while ( buffsGrid.transform.childCount > 0 )
        {
            // The loop relies on NGUITools.Destroy taking each child out of the grid at once, so
            // childCount falls on each pass.
            NGUITools.Destroy( buffsGrid.transform.GetChild( 0 ).gameObject );
        }

        while ( dailyBonusesGrid.transform.childCount > 0 )
        {
            NGUITools.Destroy( dailyBonusesGrid.transform.GetChild( 0 ).gameObject );
        }
    }

    private void setGrids()
    {
        // Splits the anchor into two columns: buffs run from 5 pixels inside its left edge to its
        // middle, and daily bonuses run from that middle to 5 pixels inside its right edge.
        var w               = buffsGrid.gameObject.GetComponent<UIWidget>();
        w.leftAnchor.target = anchor;
        w.leftAnchor.absolute = 5;
        w.rightAnchor.target = anchor;
        w.rightAnchor.relative = 0.5f;
        w.ResetAndUpdateAnchors();
        
        w                   = dailyBonusesGrid.gameObject.GetComponent<UIWidget>();
        w.leftAnchor.target = anchor;
        w.leftAnchor.relative = 0.5f;
        w.rightAnchor.target  = anchor;
        w.rightAnchor.absolute = -5;
        w.ResetAndUpdateAnchors();
    }

    private void addItemListing( Side _side, UIGrid _parentGrid, List<StoreProductDisplay> _items )
    {
        GameObject listingObject       = null;
        UIPromoPackItemListing listing = null;
        UIWidget w                     = null;

        for( int i = 0; i < _items.Count; i++ )
        {
            var item = _items[i];

            switch( _side )
            {
                case Side.Left:
                    {
                        listingObject = NGUITools.AddChild( _parentGrid.gameObject, leftSideItemListingPrefab );
                        listing       = listingObject.GetComponent<UIPromoPackItemListing>();
                        w             = listingObject.GetComponent<UIWidget>();

                        // Left rows show the amount for the current subscription month plus a
                        // multiplier string; right rows show the plain displayAmount.
                        listing.SetLeftSide( item.id, item.isPerk, item.displayIcon, item.displayText,
                            item.GetDisplayAmountForMonth(month), item.multiplierString, config.itemListingTextColor );
                    }
                    break;

                case Side.Right:
                    {
                        listingObject = NGUITools.AddChild( _parentGrid.gameObject, rightSideItemListingPrefab );
                        listing       = listingObject.GetComponent<UIPromoPackItemListing>();
                        w             = listingObject.GetComponent<UIWidget>();
                        listing.SetRightSide( item.id, item.isPerk, item.displayIcon, item.displayText, item.displayAmount, config.itemListingTextColor );
                    }
                    break;
            }

            // The last row hides its separator so no line trails the list.
            if( i == _items.Count - 1 )
            {
                listing.separator.SetActive( false );
            }

            // Each row is stretched to its grid's width minus 5 pixels on each side.
            w.leftAnchor.target   = _parentGrid.transform;
            w.leftAnchor.absolute = 5;
            w.rightAnchor.target  = _parentGrid.transform;
            w.rightAnchor.absolute = -5;
            w.ResetAndUpdateAnchors();
        }

        _parentGrid.Reposition();
    }

    private List<StoreProductDisplay> getPermanentBuffsProductDisplay()
    {
        List<StoreProductDisplay> items = new List<StoreProductDisplay>();

        // Perks come first. If they alone reach maxRows, the product's perks list is returned as
        // is, with no buffs added.
        if (maxRows <= storeProduct.PerksOffering.Count)
        {
            return storeProduct.PerksOffering;
        }

        items.AddRange(storeProduct.PerksOffering);

        // Otherwise buffs fill the remaining rows: maxRows 3 with one perk and four buffs gives
        // the perk plus the first two buffs.
        if(maxRows >= items.Count + storeProduct.PermanentBuffsOffering.Count)
        {
            items.AddRange(storeProduct.PermanentBuffsOffering);
        }
        else
        {
            items.AddRange(storeProduct.PermanentBuffsOffering.GetRange(0, maxRows - items.Count));
        }
        

        return items;
    }

    private List<StoreProductDisplay> getDailyBonusesProductDisplay()
    {
        // Daily bonuses are capped at the first maxRows entries; a shorter list is returned whole.
        if (maxRows >= storeProduct.ProductOffering.Count)
        {
            return storeProduct.ProductOffering;
        }

        return storeProduct.ProductOffering.GetRange(0, maxRows);
    }

    private void applyConfig()
    {
        if( config == null )
        {
            return;
        }

        // The bonus shows as, for example, "25% " plus the localized bonus text, only when
        // bonusAmount is non-empty and showBonus is set; otherwise the bonus display is hidden.
        if( !string.IsNullOrEmpty( config.bonusAmount ) && config.showBonus )
        {
            bonusText.text = config.bonusAmount + "% " + ScriptLocalization.BonusItemsStore;
        }
        else
        {
            bonusDisplay.SetActive( false );
        }

        // outerBorder may be unassigned, so it is the only colour target checked for null.
        if( outerBorder != null )
            outerBorder.color = config.outerBorderColor;

        titleText.color       = config.titleTextColor;
        descriptionText.color = config.descriptionTextColor;

        contentBorder.color     = config.contentBorderColor;
        contentHeaderText.color = config.contentHeaderTextColor;
        contentHeader.color     = config.contentHeaderBackgroundColor;
        contentBody.color       = config.contentBodyBackgroundColor;

        ribbonDisplay.SetActive( config.showOneTimeOnly );
    }

    private void startRepeatingUpdateTimeLeft()
    {
        promoEndTime = storeProduct.ExpireTime;

        // A non-zero FakeTimerDuration replaces the expiry with a looping countdown of that many
        // minutes.
        if( storeProduct.FakeTimerDuration != 0 )
        {
            setLoopTimer();
        }

        // Cancelling first keeps a single repeating call even if this runs twice; the first tick
        // comes almost at once, then one follows every second.
        CancelInvoke( "updateTimer" );
        InvokeRepeating( "updateTimer", 0.001f, 1.0f );
    }

    /// <summary>
    /// Reads the loop start stored under "loop_&lt;pack&gt;" as UTC and reports whether fewer than
    /// FakeTimerDuration minutes have passed; a missing key or an unparsable date counts as
    /// inactive.
    /// </summary>
    private bool isLoopActive()
    {
        if( PlayerPrefs.HasKey( "loop_" + promoPackNameID ) )
        {
            string storeDateString = PlayerPrefs.GetString( "loop_" + promoPackNameID );
            var currentDateTime    = DateTime.UtcNow + Game.Instance.TimeOffset;

            DateTime storedDateTime;
            if( DateTime.TryParseExact( storeDateString, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out storedDateTime ) )
            {
            }
            else
            {
                Debug.LogError( "Date is in wrong format." );
                return false;
            }

            if( currentDateTime >= storedDateTime.AddMinutes( storeProduct.FakeTimerDuration ) )
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Continues a running loop from its stored start, or stores now as a new start. With a
    /// 60-minute duration and a 10:00 start, opening at 10:40 ends at 11:00, while opening at 11:05
    /// restarts the loop and ends at 12:05.
    /// </summary>
    private void setLoopTimer()
    {
        var currentDateTime = DateTime.UtcNow + Game.Instance.TimeOffset;

        if( isLoopActive() )
        {
            string storeDateString = PlayerPrefs.GetString( "loop_" + promoPackNameID );

            DateTime storedDateTime;
            if( DateTime.TryParseExact( storeDateString, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out storedDateTime ) )
            {
            }
            else
            {
                Debug.LogError( "Date is in wrong format." );
                return;
            }

            promoEndTime = storedDateTime.AddMinutes( storeProduct.FakeTimerDuration );
        }
        else
        {
            PlayerPrefs.SetString( "loop_" + promoPackNameID, currentDateTime.ToString( "yyyy-MM-dd'T'HH:mm:ss.fff'Z'" ) );
            PlayerPrefs.Save();

            promoEndTime = currentDateTime.AddMinutes( storeProduct.FakeTimerDuration );
        }
    }

    private void updateTimer()
    {
        var currentDateTime = DateTime.UtcNow + Game.Instance.TimeOffset;

        // Negative once past the end; that tick still formats it before the expiry branch runs.
        TimeSpan timeDiff = promoEndTime - currentDateTime;
        timerText.text    = Utils.FormatTime( ( float )timeDiff.TotalSeconds );

        // At expiry a window card closes, ticking stops and the product is marked unavailable,
        // which the block below turns into a hidden buy button and timer.
        if( timeDiff.TotalSeconds <= 0 )
        {
            if( isWindowDisplay )
            {
                GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
            }

            CancelInvoke( "updateTimer" );
            storeProduct.IsAvailable = false;
        }

        if ( !storeProduct.IsAvailable )
        {
            buyPackButton.gameObject.SetActive( false );
            timerDisplay.SetActive( false );
        }
        else
        {
            buyPackButton.gameObject.SetActive( true );
            timerDisplay.SetActive( true );
        }
    }

    /// <summary>
    /// Handler for IAPStoreProduct.offerStatusChanged: only events for this card's product id
    /// toggle the buy button by IsAvailable.
    /// </summary>
    private void checkPromoStatus( string id )
    {
        if( storeProduct == null )
        {
            return;
        }

        if( storeProduct.ProductId == id )
        {
            if ( storeProduct.IsAvailable  )
            {
                buyPackButton.gameObject.SetActive( true );
            }
            else
            {
                buyPackButton.gameObject.SetActive( false );
            }

            
        }
    }

    /// <summary>
    /// New subscribers get the first-month benefits header, price details with {PRICE} replaced by
    /// the product price, and the subscribe label.
    /// </summary>
    private void setAsNewSubscription()
    {
        NGUITools.SetActive(priceDetailsText.gameObject, true);

        contentHeaderText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscription1stMonthBenefits;
        priceDetailsText.text            = I2.Loc.ScriptLocalization.autoRenewableSubscriptionLaterPrice.Replace("{PRICE}", storeProduct.Price);
        purchaseLabelText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscriptionSubscribe;
        priceText.text                   = I2.Loc.ScriptLocalization.autoRenewableSubscriptionOneWeekFree;      
    }

    /// <summary>
    /// Continuing a streak puts the user's name into the header and sets {MONTHS_SUBSCRIBED} in the
    /// details to month.
    /// </summary>
    private void setAsResubscribeToContinueStreak()
    {
        NGUITools.SetActive(priceDetailsText.gameObject, true);

        contentHeaderText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscriptionCustomBenefits.Replace("{PLAYER_NAME}", Game.Instance.User.Name);
        priceDetailsText.text            = I2.Loc.ScriptLocalization.autoRenewableSubscriptionBenefitsInformation.Replace("{MONTHS_SUBSCRIBED}", month.ToString());
        purchaseLabelText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscriptionReSubscribe;     
    }

    /// <summary>
    /// A lapsed streak gets the first-month header and subscribe label, with price details hidden.
    /// </summary>
    private void setAsResubscribeFirstMonth()
    {
        contentHeaderText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscription1stMonthBenefits;
        purchaseLabelText.text           = I2.Loc.ScriptLocalization.autoRenewableSubscriptionSubscribe;
        NGUITools.SetActive(priceDetailsText.gameObject, false);
    }  
}
