/// <summary>
/// How a daily reward is shown, by the reward type the server sends: gold 1, mithril 2, potion 4 and
/// flask 5 (the void materials, 3 and 6, show as a material with its rarity).
/// </summary>
public enum DailyRewardType
{
	CURRENCY_GOLD = 1,
	CURRENCY_DIAMOND = 2,
	ITEM = 4,
	BINGOITEM = 5
}
