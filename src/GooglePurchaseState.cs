/// <summary>
/// Purchase states run from 0 to 2, so a default-initialised field reads as PURCHASED.
/// </summary>
public enum GooglePurchaseState {

	PURCHASED = 0,

	CANCELED  = 1,

	REFUNDED  = 2
}
