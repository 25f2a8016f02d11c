/*
 * Fills one enemy row of the kill summary from a KillEnemyInfo: the icon and name come from the
 * enemy table, and the counts come from the info.
 */
using UnityEngine;

public class EnemyKillInfoScript : MonoBehaviour 
{
    public UISprite EnemyIcon;
    public UILabel KillCount;
    public UILabel EnemyName;
	public GameObject EliteInfoObj;
	public UILabel EliteKillCount;
	
	
	// Use this for initialization
	public void Init(KillEnemyInfo info)
    {
        GameDataTable enemiesDataTable = GameDataManager.GetInstance()
			.GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ENEMY_OVERALL);
        EnemyIcon.spriteName = enemiesDataTable
			.GetString((int)info.mEnemyType, 17);
        KillCount.text = info.mKillCount.ToString();
		EliteKillCount.text = info.mKillEliteCount.ToString();
        // The value in column 18 is passed to the localization manager as a key, and the result
        // becomes the displayed name.
        EnemyName.text = LocalizationManager.GetInstance().GetString( enemiesDataTable
			.GetString((int)info.mEnemyType, 18));
    }	
}
