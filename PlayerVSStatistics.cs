/*
 * Keeps one player's PvP match statistics: a count and an experience total per EExpType in two
 * arrays, plus kills, deaths, score and combo fields. Each Make method goes through AddExp, which
 * adds the experience for that type from the PVP_EXP sheet, scaled by EXP_RATE and the player's
 * EXP_BOOTH skill, and raises the count for that type. For the local player, many Make methods
 * also forward to its achievement state. Properties such as Kills and Assist read and write the
 * count array, so UpdataScore derives Score from the same counts. Static tables of experience
 * values and message IDs load lazily from the sheet, indexed by EExpType, and the Show methods
 * format them into the HUD info box.
 */
using System.Text;

/// <summary>
/// 对战模式中的个人战绩数据统计类
/// </summary>
public class PlayerVSStatistics
{
	/// <summary>
	/// Column indices into the PVP_EXP sheet, whose rows follow EExpType order, row i holding type
	/// i.
	/// </summary>
	public enum EPvpExpColumn
	{
		ID,
		PERSONAL_MESSAGE,
		PUBLIC_MESSAGE,
		EXP
	};
	public enum EExpType
	{
		KILLS,
		ASSIST,
		GOOD_ASSIST,
		FIRST_BLOOD,
		DOUBLE_KILL,
		MULTI_KILL,
		ONE_SHOT_KILL,
		PAY_BACK,
		LONG_SHOT,
		LEGENDARY,
		OCCUPATION,
		OCCUPATION_ASSIST,
		STOP_HIM,
		UNSTOPABLE,
		PLAYER_BOSS_KILL,
		PLAYER_BOSS_DOUBLE_KILL,
		PLAYER_BOSS_MULTI_KILL,
		PLAYER_BOSS_ONE_SHOT_KILL,
		PLAYER_BOSS_LONG_SHOT,
		PLAYER_BOSS_RAMPAGE,
		PLAYER_BOSS_WIN_SCORE,
		TO_PLAYER_BOSS_ENOUGH_DAMAGE,
		TO_PLAYER_BOSS_EXECUTED,
		TO_PLAYER_BOSS_KILL_CONTRIBUTION,
		DOMINATE,
		REVENGE,
		ASSASSINATE,
		RAMPAGE,
		CAPTURE,
		ACHIEVEMENT,
		WIN,
		LOSE,
		/// <summary>
		/// Equals 32, the size of statisticsCountsList and expList; a type added before COUNT needs
		/// those sizes raised too.
		/// </summary>
		COUNT
	};
	/// <summary>
	/// Loaded by InitExpDataList on the first GetExpData call and shared by all instances.
	/// </summary>
	protected static int[] ExpDataList = null;
	/// <summary>
	/// Global multiplier applied to every experience award that comes from the table.
	/// </summary>
	public static float EXP_RATE = 1.0f;
	/// <summary>
	/// Multipliers for GetStatisticValues, indexed by StatisticType: Kill ×100, Assist ×10.
	/// </summary>
	private static int[] mStatisticParameters = { 100, 10 };
	public enum StatisticType
	{
		Kill,
		Assist,
		StatisticCount
	};
	public enum specialInfoType
	{
		NONE,
		FIRST_BLOOD,
		PAY_BACK,
		DOUBLE_KILL,
		MULTI_KILL,
		LEGENDARY,
		LONG_SHOT,
		STOP_HIM,
		UNSTOPABLE,
        LEGENDARY_NO_EXP,
        UNSTOPABLE_NO_EXP,
		PLAYER_BOSS_RAMPAGE,
        PLAYER_BOSS_RAMPAGE_NO_EXP,
        DOMINATE,
        REVENGE,
        ASSASSINATE,
        RAMPAGE,
        CAPTURE,
        RAMPAGE_NO_EXP
	};

	public class specialInfo
	{
		public specialInfoType type;
		public byte value = 0;
	};

	/// <summary>
	/// Indexed by EExpType; the Make methods raise the slot for their type, and the count
	/// properties below read and write it.
	/// </summary>
	public short[] statisticsCountsList = new short[32];
	public int[] expList = new int[32];

	/// <summary>
	/// Raw values stored by SetStatisticValues, indexed by StatisticType.
	/// </summary>
	private int[] mStatisticValues = new int[2];

	public const int SCORE_PER_OCCUPY = 100;
	public const int SCORE_PER_KILL = 60;
	public const int SCORE_PER_ASSIST = 20;
	public const int SCORE_PER_GOOD_ASSIST = 20;

    public const int SCORE_PER_KILL_IN_FFA = 60;
    public const int SCORE_PER_KILL_IN_TDM = 50;
	public const int SCORE_PER_KILL_IN_CTF_TDM = 50;
	public const int SCORE_PER_FLAGS_IN_CTF_TDM = 100;
	public const int SCORE_PER_ASSIST_FLAGS_IN_CTF_TDM = 16;
	public const int SCORE_PER_KILL_IN_CTF_FFA = 50;
	public const int SCORE_PER_FLAGS_IN_CTF_FFA = 100;
	public const int SCORE_PER_ASSIST_FLAGS_IN_CTF_FFA = 20;

    /// <summary>
    /// Seconds allowed between kills before CheckComboInLocal starts the combo over.
    /// </summary>
    protected float COMBO_INTERVAL = 2.0f;
    protected float lastKillTime;

	protected Player mPlayer = null;

	protected int playerBossModeScore = 0;

	protected int totleDamageToPlayerBoss = 0;

    /// <summary>
    /// Only a local player's statistics get the achievement state, so the Make methods forward to
    /// achievements only on that client.
    /// </summary>
    public PlayerVSStatistics(Player player)
    {
		mPlayer = player;

        if (player.IsLocal())
        { 
            // 设置成就数据
            achievements = player.GetUserState().Achievement;
        }
    }

	/// <summary>
	/// Leaves mPlayer null, so GetExpDataAfterExpBooth uses a skill rate of 0 and MakeKill needs
	/// the other constructor.
	/// </summary>
	public PlayerVSStatistics()
	{
		ClearAll();
	}

	//SETTER AND GETTER

	public int Kills
	{
		get
		{
			return statisticsCountsList[(int)EExpType.KILLS];
		}
		set
		{
			// The cast to short wraps values above 32767; the other count properties cast the same
			// way.
			statisticsCountsList[(int)EExpType.KILLS] = (short)value;
		}
	}
	public int PlayerBossKills
	{
		get
		{
			return statisticsCountsList[(int)EExpType.PLAYER_BOSS_KILL];
		}
		set
		{
			statisticsCountsList[(int)EExpType.PLAYER_BOSS_KILL] = (short)value;
		}
	}
	public int Death { get; set; }
	public int Assist
	{
		get
		{
			return statisticsCountsList[(int)EExpType.ASSIST];
		}
		set
		{
			statisticsCountsList[(int)EExpType.ASSIST] = (short)value;
		}
	}
	public int GoodAssist
	{
		get
		{
			return statisticsCountsList[(int)EExpType.GOOD_ASSIST];
		}
		set
		{
			statisticsCountsList[(int)EExpType.GOOD_ASSIST] = (short)value;
		}
	}
	public int Capture
	{
		get
		{
			return statisticsCountsList[(int)EExpType.CAPTURE];
		}
		set
		{
			statisticsCountsList[(int)EExpType.CAPTURE] = (short)value;
		}
	}
	public int Assassinate
	{
		get
		{
			return statisticsCountsList[(int)EExpType.ASSASSINATE];
		}
		set
		{
			statisticsCountsList[(int)EExpType.ASSASSINATE] = (short)value;
		}
	}
	public int ControlPoint
	{
		get
		{
			return statisticsCountsList[(int)EExpType.OCCUPATION];
		}
		set
		{
			statisticsCountsList[(int)EExpType.OCCUPATION] = (short)value;
		}
	}
	public int ControlPointAssist
	{
		get
		{
			return statisticsCountsList[(int)EExpType.OCCUPATION_ASSIST];
		}
		set
		{
			statisticsCountsList[(int)EExpType.OCCUPATION_ASSIST] = (short)value;
		}
	}
	public int StopHim
	{
		get
		{
			return statisticsCountsList[(int)EExpType.STOP_HIM];
		}
		set
		{
			statisticsCountsList[(int)EExpType.STOP_HIM] = (short)value;
		}
	}
	public int Occupy { get; set; }
	public int Score
	{
		get 
		{ 
			// In GIANT_BETRAYAL mode the score comes from playerBossModeScore, set through
			// SetScore; the setter always writes mScore, which every other mode returns.
			if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
			{
				return playerBossModeScore;
			}

			return mScore;
		}

		set
		{
			mScore = value;
		}
	}
	public int Bonus { get; set; }
	public int Combo { get; set; }
	public int ComboInOneLife { get; set; }
	public int PlayerHit { get; set; }
	// Cash gain from skill etc.
	public int CashReward { get; set; }

    public int SecureFlags { get; set; }

    public int AssistFlags { get; set; }

    public int FfaScore { get; set; }
	
	private int mScore;

	/// <summary>
	/// Called for each kill: raises both combo counts and records the kill time from which
	/// CheckComboInLocal measures the gap.
	/// </summary>
	public void MakeCombo()
	{
		Combo++;
		ComboInOneLife++;
		lastKillTime = UnityEngine.Time.time;
	}

    public void AddSecureFlagScore()
    {
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_TDM)
		{
		}
		else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_FFA)
		{
		}
   
    }

    public void UpdateKingOfHillSocre()
    {

    }

	public void UpdataScore()
	{
		// Left unchanged in GIANT_BETRAYAL, where the getter returns playerBossModeScore.
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
		{
			return;
		}
		// Occupation, occupation assist, stop him, capture and assassinate all count toward
		// Occupy; for example 1 occupation, 2 kills and 1 assist give 100 + 120 + 20 = 220.
		Occupy = statisticsCountsList[(int)EExpType.OCCUPATION] + statisticsCountsList[(int)EExpType.OCCUPATION_ASSIST] + statisticsCountsList[(int)EExpType.STOP_HIM];
		Occupy += statisticsCountsList[(int)EExpType.CAPTURE] + statisticsCountsList[(int)EExpType.ASSASSINATE];
		Score = Occupy * SCORE_PER_OCCUPY + Kills * SCORE_PER_KILL + Assist * SCORE_PER_ASSIST + GoodAssist * SCORE_PER_GOOD_ASSIST;
	}

	public void CalculateBonus(Mode mode, bool win)
	{
    }

    //Clear all statistics.
    public void ClearAll()
    {
        Kills = 0;
        Death = 0;
        Assist = 0;
        GoodAssist = 0;
        Score = 0;
        Bonus = 0;
        Combo = 0;
        ComboInOneLife = 0;
        PlayerHit = 0;
        CashReward = 0;
        SecureFlags = 0;
        AssistFlags = 0;
		playerBossModeScore = 0;
        FfaScore = 0;
		totleDamageToPlayerBoss = 0;

		// Zeroes experience and counts; the count loop also runs to expList.Length, which works
		// because both arrays hold 32.
		for (int i = 0; i < expList.Length; ++ i)
		{
			expList[i] = 0;
		}

		for (int i = 0; i < expList.Length; ++ i)
		{
			statisticsCountsList[i] = 0;
		}
    }

    public void CheckComboInLocal()
    {
        //如果距离上一次杀敌已经超过一段时间，则重置连杀数据。
        if (UnityEngine.Time.time - lastKillTime > COMBO_INTERVAL)
        {
            Combo = 0;
        }
        MakeCombo();
    }

	public void SetStatisticValues(StatisticType type,int value)
	{
		mStatisticValues[(int)type] = value ;
	}

	public int GetStatisticValues(StatisticType type)
	{
		// Scales the stored value by its parameter: a stored 3 kills gives 300, a stored 4 assists
		// gives 40.
		return mStatisticValues[(int)type] * mStatisticParameters[(int)type];
	}

    #region 经验值和数据统计部分

	private static void InitExpDataList()
	{
		GameDataTable pvpExpTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_EXP, DataSheetName.PVP_EXP);
		
		// Reads the EXP column of rows 0 to COUNT-1, one per EExpType.
		ExpDataList = new int[(int)EExpType.COUNT];
		for (int i = 0; i < (int)EExpType.COUNT; i++)
		{
			ExpDataList[i] = pvpExpTable.GetInt(i, (int)EPvpExpColumn.EXP);
		}
	}

	public static int GetExpData(EExpType type)
	{
		// The first call from any instance loads the table; later calls reuse it.
		if (ExpDataList == null) InitExpDataList();

		return ExpDataList[(int)type];
	}

	public int GetExpDataAfterExpBooth(EExpType type)
	{
		// Stays 0 without a player, leaving only EXP_RATE to scale the base value.
		float skillRate = 0;

		if (mPlayer != null)
		{
			skillRate = mPlayer.GetSkills().GetSkill(SkillsType.EXP_BOOTH);
		}

		int exp = GetExpData(type);
		// Truncated toward zero after scaling: base 50 with EXP_RATE 1 and a skill rate of 0.2
		// gives (int)(50 × 1.2) = 60.
		exp = (int)(exp * EXP_RATE *(1 + skillRate));

		return exp;
	}

    public void AddExp(EExpType type)
    {
        expList[(int)type] += GetExpDataAfterExpBooth(type);
        statisticsCountsList[(int)type]++;
    }

	/// <summary>
	/// Adds an amount the caller gives, with no table lookup or scaling, and still counts one
	/// event.
	/// </summary>
	public void AddExp(EExpType type,int exp)
	{
		expList[(int)type] += exp;
		statisticsCountsList[(int)type]++;
	}

	public void MakeKillPlayerBossAssist(int exp)
	{
		AddExp(EExpType.TO_PLAYER_BOSS_KILL_CONTRIBUTION,exp);
	}

	public void MakePlayerBossWin(int exp)
	{
		AddExp(EExpType.PLAYER_BOSS_WIN_SCORE, exp);
	}

    /// <summary>
    /// Besides the stat, raises the player's own Kills and lets its skills react to the killed
    /// player; needs mPlayer set.
    /// </summary>
    public void MakeKill(Player killed)
    {
        AddExp(EExpType.KILLS);
        mPlayer.Kills++;

		mPlayer.GetSkills().PlayerKillAmountOfEnemy(killed);

        if (achievements != null)
        {
            achievements.AddCombatKills();
        }
    }

    public void MakeAssist()
    {
        AddExp(EExpType.ASSIST);

        if (achievements != null)
        {
            achievements.AddAssistKills();
        }
    }

    public void MakeGoodAssist()
    {
        AddExp(EExpType.GOOD_ASSIST);
    }

    public void MakeFirstBlood()
    {
        AddExp(EExpType.FIRST_BLOOD);

        if (achievements != null)
        {
            achievements.AddFBNum();
        }
    }

    public void MakeDoubleKill()
    {
        AddExp(EExpType.DOUBLE_KILL);

        if (achievements != null)
        {
            achievements.AddDoubleKill();
        }
    }

    // >= 3
    public void MakeMultiKill(int killCount)
    {
        AddExp(EExpType.MULTI_KILL);

        if (achievements != null)
        {
            // Records a triple kill and passes killCount on so the achievement state can check the
            // longest combo.
            achievements.AddTripleKill();

            achievements.CheckMaxCombo(killCount);
        }
    }

    public void MakePayBack()
    {
        AddExp(EExpType.PAY_BACK);
    }

    public void MakeRevenge()
    {
        AddExp(EExpType.REVENGE);
    }

    public void MakeCapture()
    {
        AddExp(EExpType.CAPTURE);

        if (achievements != null)
        {
            achievements.AddCaptureFlag();
        }
    }

    public void MakeAssassinate()
    {
        AddExp(EExpType.ASSASSINATE);
    }

    public void MakeRampage()
    {
        AddExp(EExpType.RAMPAGE);
    }

    public void MakeDominate()
    {
        AddExp(EExpType.DOMINATE);
    }

    public void MakeLongShot()
    {
        AddExp(EExpType.LONG_SHOT);
    }

    public void MakeLegendary()
    {
        AddExp(EExpType.LEGENDARY);
    }

    /// <summary>
    /// Occupation and occupation assist both add to the same achievement count.
    /// </summary>
    public void MakeOccupation()
    {
        AddExp(EExpType.OCCUPATION);

        if (achievements != null)
            achievements.AddOccupationNum();
    }

	public void MakeOccupationAssist()
    {
        AddExp(EExpType.OCCUPATION_ASSIST);

        if (achievements != null)
            achievements.AddOccupationNum();
	}

    public void MakeStopHim()
    {
        AddExp(EExpType.STOP_HIM);
    }

    public void MakeUnStopable()
    {
        AddExp(EExpType.UNSTOPABLE);
    }

    public void MakePlayerBossKill()
    {
        AddExp(EExpType.PLAYER_BOSS_KILL);
    }

    public void MakePlayerBossDoubleKill()
    {
        AddExp(EExpType.PLAYER_BOSS_DOUBLE_KILL);
    }

    public void MakePlayerBossMultiKill()
    {
        AddExp(EExpType.PLAYER_BOSS_MULTI_KILL);
    }

    public void MakePlayerBossLongShotKill()
    {
        AddExp(EExpType.PLAYER_BOSS_LONG_SHOT);
    }

    public void MakePlayerBossRampage()
    {
        AddExp(EExpType.PLAYER_BOSS_RAMPAGE);
    }

    public void MakeEnoughDamageToPlayerBoss()
    {
        AddExp(EExpType.TO_PLAYER_BOSS_ENOUGH_DAMAGE);
    }

    public void MakeExecuted()
    {
        AddExp(EExpType.TO_PLAYER_BOSS_EXECUTED);
    }

	public void MakeWin(int exp)
	{
		AddExp(EExpType.WIN, exp);
	}

    public void MakeLose()
    {
        AddExp(EExpType.LOSE);
    }


    /// <summary>
    /// These two work on playerBossModeScore, the value Score returns in GIANT_BETRAYAL mode.
    /// </summary>
    public int GetScore()
    {
        return playerBossModeScore;
    }

    public void SetScore(int score)
    {
        playerBossModeScore = score;
    }

    public int GetTotleDamageToPlayerBoss()
    {
        return totleDamageToPlayerBoss;
    }

    public void SetTotleDamageToPlayerBoss(int damage)
    {
        totleDamageToPlayerBoss = damage;
    }


    public static int[] ExpForPlayerBossDamageRankList;

    #endregion

    #region 变长积分显示部分

    public static string[] PrivateInfoLocId;
    public static string[] PublicInfoLocId;
    /// <summary>
    /// Fills both message tables at once from the PERSONAL_MESSAGE and PUBLIC_MESSAGE columns, row
    /// i for EExpType i.
    /// </summary>
    public static void InitLocId()
    {
        GameDataTable pvpExpTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_EXP, DataSheetName.PVP_EXP);

        PrivateInfoLocId = new string[(int)EExpType.COUNT];
        for (int i = 0; i < (int)EExpType.COUNT; i++)
        {
            PrivateInfoLocId[i] = pvpExpTable.GetString(i, (int)EPvpExpColumn.PERSONAL_MESSAGE);
        }

        PublicInfoLocId = new string[(int)EExpType.COUNT];
        for (int i = 0; i < (int)EExpType.COUNT; i++)
        {
            PublicInfoLocId[i] = pvpExpTable.GetString(i, (int)EPvpExpColumn.PUBLIC_MESSAGE);
        }
	}

	public static string GetLocIdOfExpType(EExpType expType, bool isPrivate)
	{
		if (isPrivate)
		{
			// Loads both tables when the requested one has not been built yet.
			if (PrivateInfoLocId == null) InitLocId();
			return PrivateInfoLocId[(int)expType];
		}
		else
		{
			if (PublicInfoLocId == null) InitLocId();
			return PublicInfoLocId[(int)expType];
		}
	}

    /// <summary>
    /// Shows the localized private message with the scaled experience this type would award, as
    /// GetExpDataAfterExpBooth computes it.
    /// </summary>
    public void ShowPrivateInfo(UserStateHUD.InfoBoxHUD infoBox, EExpType expType)
	{
		infoBox.SetPrivateAchieve(
            LocalizationManager.GetInstance().GetString(GetLocIdOfExpType(expType, true)),
			GetExpDataAfterExpBooth(expType));
	}

	/// <summary>
	/// Same message, but with the caller's number instead of the experience value.
	/// </summary>
	public void ShowPrivateInfo(UserStateHUD.InfoBoxHUD infoBox, EExpType expType, int staticNum)
	{
		infoBox.SetPrivateAchieve(
            LocalizationManager.GetInstance().GetString(GetLocIdOfExpType(expType, true)),
			staticNum);
	}

    // 公共信息
	public void ShowPublicInfo(
        UserStateHUD.InfoBoxHUD infoBox, 
        EExpType expType, 
        Player playerOne, 
        Player playerTwo,
        int num
        )
    {
		// The public message is formatted with num and both players; the zeros and empty strings
		// fill the other format arguments.
		infoBox.SetBroadcasting(
            LocalizationManager.GetInstance().GetString(
            GetLocIdOfExpType(expType, false),
            num,
            0, 
            0, 
            "", 
            "", 
            "", 
            "",
            playerOne,
            playerTwo));
    }

    public void ShowPickUpInfo(UserStateHUD.InfoBoxHUD infoBox, int pickUpId)
    {

		// The localization key is built from the pickup ID, for example "LOC_PICKUP_DESC_3" for ID
		// 3.
		infoBox.SetPrivateAchieveWithoutNum(
            LocalizationManager.GetInstance().GetString("LOC_PICKUP_DESC_" + pickUpId));
    }

    /// <summary>
    /// Set only in the constructor for a local player and null otherwise, which turns off
    /// achievement forwarding.
    /// </summary>
    AchievementState achievements = null;

    #endregion

}
