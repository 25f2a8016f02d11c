/*
 * Static shot chances and three shot times for BigBee attacks.
 */
using UnityEngine;

public class BigBeeParameter
{
    public static float BigBee3ShotChance = 0.1f;
    public static float BigBeeElite3ShotChance = 0.7f;
    public static float[] BigBee3ShotTime = {0.45333335f, 0.5466667f, 0.64f};
}
