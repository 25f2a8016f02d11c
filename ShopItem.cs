/// <summary>
/// 加金币商城物品
/// </summary>
public class ShopItem
{
    /// <summary>
    /// Column indices in the SHOP_ITEMS sheet; LoadConfig reads ItemName through ItemDescription,
    /// and ItemAnalysisID and ItemBuffDesc are not read here.
    /// </summary>
    public enum EShopItemColumn
    {
        ItemAnalysisID = 0,
        ItemName = 1,
        ItemID = 2,
        ItemCount = 3,
        ItemPrice = 4,
        ItemMithril = 5,
        ItemIcon = 6,
        ItemDescription = 7,
        ItemBuffDesc = 8,
    }

    protected string mName;
    protected int mItemID;
    protected int mCount;
    protected string _mGold;
    /// <summary>
    /// The gold price is kept only as the string from AntiCracking.CryptBufferStr; each read
    /// decrypts it and each write encrypts it again, so _mGold never holds the plain number.
    /// mMithril below works the same way with the same key.
    /// </summary>
    protected int mGold
    {
        get
        {
            return AntiCracking.DecryptBufferStr(_mGold, "shuliang");
        }
        set
        {
            _mGold = AntiCracking.CryptBufferStr(value, "shuliang");
        }
    }
    protected string _mMithril;
    protected int mMithril
    {
        get
        {
            return AntiCracking.DecryptBufferStr(_mMithril, "shuliang");
        }
        set
        {
            _mMithril = AntiCracking.CryptBufferStr(value, "shuliang");
        }
    }
    protected string mDescription;
    protected string mIconName;

    /// <summary>
    /// 加载配置表
    /// </summary>
    /// <param name="row">行号</param>
    public void LoadConfig(int row)
    {
        // Fills this item from one row of the SHOP_ITEMS sheet; if the table is missing, every
        // field keeps its default and _mGold and _mMithril stay null.
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.SHOP_ITEMS);

        if(table != null)
        {
            mName = table.GetString(row, (int)EShopItemColumn.ItemName);
            mItemID = table.GetInt(row, (int)EShopItemColumn.ItemID);
            mCount = table.GetInt(row, (int)EShopItemColumn.ItemCount);
            // Price and mithril go through the encrypting setters.
            mGold = table.GetInt(row, (int)EShopItemColumn.ItemPrice);
            mMithril = table.GetInt(row, (int)EShopItemColumn.ItemMithril);
            mIconName = table.GetString(row, (int)EShopItemColumn.ItemIcon);
            mDescription = table.GetString(row, (int)EShopItemColumn.ItemDescription);
        }
    }

    /// <summary>
    /// 获取物品名称
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        return mName;
    }
    /// <summary>
    /// 获取物品Id
    /// </summary>
    /// <returns></returns>
    public int GetItemID()
    {
        return mItemID;
    }
    /// <summary>
    /// 获取增加个数
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        return mCount;
    }
    /// <summary>
    /// 获取金币
    /// </summary>
    /// <returns></returns>
    public int GetGold()
    {
        // Decrypted on each call.
        return mGold;
    }
    /// <summary>
    /// 获取秘银
    /// </summary>
    /// <returns></returns>
    public int GetMithril()
    {
        return mMithril;
    }
    /// <summary>
    /// 获取图标名
    /// </summary>
    /// <returns></returns>
    public string GetIconName()
    {
        return mIconName;
    }
    /// <summary>
    /// 获取购买描述
    /// </summary>
    /// <returns></returns>
    public string GetDescription()
    {
        // mDescription is a localization key, so the text follows the current language, and a key
        // with no entry is returned as is.
        return LocalizationManager.GetInstance().GetString(mDescription);
    }
}
