/*
 * Holds static tuning values for two fighters: animation state names, a table of shot times, the
 * shot interval, count and chance, and a hit-check time.
 */
using UnityEngine;


public class BLL_FighterParameter
{
    public BLL_FighterParameter()
    {
    }

    static public string BLL_FIGHTER1_SELECT_ANIMATION = "shengzhao";
    static public string BLL_FIGHTER2_SELECT_ANIMATION = "death";
    public static float[] BLL_FIGHTER1_SHOT_TIME = new float[]
    {
        0.1f, 
        0.35f, 
        0.5f, 
        0.65f, 
        0.8f,
    };
    public static float BLL_FIGHTER1_SHOT_INTERVAL = 0.12f; 
    public static float BLL_FIGHTER1_SHOT_NUMBER = 4; 
	public static float BLL_FIGHTER1_SHOT_CHANCE = 0.8f; 
    public static float BLL_FIGHTER2_CHECK_HIT_TIME = 0.4f; 
}
