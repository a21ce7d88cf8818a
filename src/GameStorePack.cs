/*
 * Describes one store pack with its external store id, its internal id and whether it is an
 * auto-renewable subscription. IAPStoreManager uses that flag to split the pack ids into product
 * and subscription requests. The properties have private setters, so only the three-argument
 * constructor fills them; the empty constructor leaves null, 0 and false.
 */
using UnityEngine;

public class GameStorePack
{
    public string ExternalId { get; private set; }
    public int InternalId { get; private set; }
    public bool IsAutoRenewableSubscription { get; private set; }
	
	public GameStorePack()
	{
	}
	
    public GameStorePack(string _externalId, int _internalId, bool _isAutoRenewableSubscription)
    {
        ExternalId = _externalId;
        InternalId = _internalId;
        IsAutoRenewableSubscription = _isAutoRenewableSubscription;
    }

    public override string ToString()
    {
        return string.Format("[GameStorePack] - externalId: {0}, internalId: {1}, isAutoRenewableSubscription: {2}", ExternalId, InternalId, IsAutoRenewableSubscription);
    }
}
