/// <summary>
/// Loads per-level upgrade prices and damage values from the EQUIPMENT UPGRADES sheet and returns
/// them by level, giving 0 past the table. LoadConfig must run before either getter, because the
/// arrays are null until then.
/// </summary>
public class WeaponUpgrade
{
        protected int[] damage;
        protected int[] price;
        public WeaponUpgrade()
        {

        }


        public void LoadConfig()
        {

            GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.UPGRADES);

            // Reads rows 0 to Count-2, with column 1 as price and column 2 as damage; 5 rows yield
            // 4 levels. An empty table gives size -1, which throws OverflowException.
            damage = new int[table.Count-1];
            price = new int[table.Count - 1];
            for (int i = 0; i < table.Count-1; i++)
            {
                price[i] = table.GetInt(i, 1);
                damage[i] = table.GetInt(i, 2);
            }
        }

        public int GetDamage(int level)
        {
            // Only the upper bound is checked, so a negative level throws
            // IndexOutOfRangeException.
            if (level < damage.Length)
            {
                return damage[level];
            }
            else
            {
                return 0;
            }
        }

        public int GetPrice(int level)
        {
            if (level < price.Length)
            {
                return price[level];
            }
            else
            {
                return 0;
            }
        }
}
