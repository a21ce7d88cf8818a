/*
 * Shows one active subscription as a row: Set writes its localized title into the label and hooks
 * the show-more button to open the store's details window for that subscription under the same
 * title.
 */
using I2.Loc;
using UnityEngine;

public class UIActiveAutoRenewableSubscription : MonoBehaviour
{
    [SerializeField]
    protected UILabel name;
    [SerializeField]
    protected UIButton showMoreButton;

    private Subscription subscription;
    private UIWidget     uIWidget;

    private void Awake()
    {
        uIWidget = GetComponent<UIWidget>();
    }

    public void Set( Subscription _subscription )
    {
        // The title is localized once and reused for both the label and the store title.
        var _name      = ScriptLocalization.Get( _subscription.SpecialTitle );
        name.text       = _name;
        subscription    = _subscription;

        EventDelegate.Add( showMoreButton.onClick, delegate
        {
            GameManager.Instance.uiScripts.store.showAutoRenewableSubscription = true;
            GameManager.Instance.uiScripts.store.SetSubscription( _subscription, _subscription.ShowType );
            GameManager.Instance.uiScripts.store.ShowDetailsWindow();
            GameManager.Instance.uiScripts.store.UpdateTitle( _name );
        } );
    }
}
