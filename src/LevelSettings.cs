/*
 * Groups per-level obscured integer settings with defaults such as 120 and 300. starScores and
 * starCoins each start as three zero entries, at indexes 0 to 2.
 */
using UnityEngine;
using System.Xml.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class LevelSettings
{
    public ObscuredInt      levelTime        =    120;
    public ObscuredInt      levelBonus       =    300;
    public ObscuredInt      unlockLevelAt     = 0;
    public ObscuredInt[]    starScores        = new ObscuredInt[3];
    public ObscuredInt[]    starCoins         = new ObscuredInt[3];
    public ObscuredInt      comboLimit        =     30;
    public ObscuredInt      comboCoins        =     500;
}
