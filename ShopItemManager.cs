/*
 * Builds the shop item list once from the SHOP_ITEMS sheet and hands it out through a shared
 * instance created on first use.
 */
using System.Collections.Generic;
/// <summary>
/// 商城物品管理类
/// </summary>
public class ShopItemManager
{
    private static ShopItemManager mInstance;
    /// <summary>
    /// 商城物品列表
    /// </summary>
    private List<ShopItem> mShopItemList = new List<ShopItem>();

    /// <summary>
    /// 构造函数
    /// </summary>
    private ShopItemManager()
    {
        // Loading happens in the constructor, so the first GetInstance call reads the table and
        // later calls reuse the list.
        LoadConfig();
    }
    /// <summary>
    /// 静态初始化函数
    /// </summary>
    /// <returns>静态对象</returns>
    public static ShopItemManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ShopItemManager();
        }

        return mInstance;
    }
    /// <summary>
    /// 加载表格，生成商城物品列表
    /// </summary>
    private void LoadConfig()
    {
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.SHOP_ITEMS);

        if(table != null)
        {
            // Creates one ShopItem per row index from 0 to Count - 2; with Count 5, rows 0 to 3
            // are read.
            for (int i = 0; i < table.Count - 1; i++)
            {
                ShopItem item = new ShopItem();
                item.LoadConfig(i);
                mShopItemList.Add(item);
            }
        }
    }
    /// <summary>
    /// 获取商城物品列表
    /// </summary>
    /// <returns></returns>
    public List<ShopItem> GetShopItemList()
    {
        // Returns the internal list itself, so a caller's changes are seen by all callers.
        return mShopItemList;
    }
}
