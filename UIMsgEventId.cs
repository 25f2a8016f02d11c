/*
 * Event ids of the prepared messages the shop pages answer: not enough mithril, not enough money
 * (both offer the store) and the locked armour.
 */
public enum UIMsgEventId
{
	MITHRIL_NOT_ENOUGH = 3,
	MONEY_NOT_ENOUGH = 4,
	ARMOR_LOCK_MESSAGE_ID = 85
}
