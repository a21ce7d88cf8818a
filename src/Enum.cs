/// <summary>
/// Shared enums, delegates and small data types for the rest of the game: purchase and subscription
/// states, login and account-connection outcomes, market and item kinds, battle and report
/// categories, and plain structs for players, kingdom points and store purchase receipts.
/// </summary>
public enum AutoRenewableSubscriptionShowType {
	MoreDetails,
	Subscribed,
	CancelledAndActive
}

public enum BlackMarketPosition {
	firstItem,
	secondItem,
	thirdItem,
	fourthItem
}

public enum BattleResult
{
    Win,
    Lose,
    Draw,
    Victory = Win, Attacker = Win, Defeat = Lose, None = Draw
}

public enum FacebookConnectionStatus
{
	Ready,
	SelectAccount,
	Confirm,
	Failed,
	Cancel,
	Succes
}
[System.Serializable]
public struct GooglePurchaseJson
{
	public string autoRenewing, orderId, packageName, productId, purchaseTime, purchaseState, developerPayload, purchaseToken;
}

[System.Serializable]
public struct GooglePurchasePayload
{
	public string json, signature;
}

[System.Serializable]
public struct GooglePurchaseReceipt
{
	public string Payload;
}

public enum MarketType
{
    Normal,
    Alliance,
    Black
}
/// <summary>
/// NotSet is member zero, so an unassigned ItemKind field reads as NotSet; None plays the same part
/// in PlayerSide and LoginType.
/// </summary>
public enum ItemKind
{
    NotSet,
    MyItem,
    StoreItem,
    PromoPackItem,
    ActiveStoreBoosts
}
/// <summary>
/// Task is a parameterless callback; ClickDelegate receives the popup's UIPopupState.
/// </summary>
public delegate void Task();
public delegate void ClickDelegate(UIPopupState state);


public struct ParticipantKingdom
{
    public int k;
    public long points;
}

public enum QuickActionSupportState
{
    NoSupport,
    SoftwareSupport,
    FullSupport
}

public enum ReportTargetType
{
    Gathering,
    Wonder,
    Player
}

public enum Side
{
    Left,
    Right
}

public struct Player
{
    public int UserId;
    public string UserName;
    public string AllianceAcronym;
}

public enum PlayerSide
{
    None,
    North,
    South
}




public enum TransactionState
{
    Purchasing,
    Purchased,
    Failed,
    Restored,
    Deferred,
}




public enum LoginType
{
    None,
    Email,
    Facebook,
    Googleplay
}
