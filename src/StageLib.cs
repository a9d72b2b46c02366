/*
 * Picks a random sub-level name by asset type and difficulty from fixed static tables, with one
 * table set for tier 0, one for tier 1, and one for every other value. GetSubLevel wraps
 * RandomLevel and re-rolls so the same name is not returned twice in a row, keeping the last pick
 * in a static shared by all callers. A tutorial request may be raised to a higher tier based on
 * the global difficulty. An unknown type logs a message and falls back to the first tutorial name.
 */
using UnityEngine;

public class StageLib : MonoBehaviour
{
    static string[] m_BossBattle1   = {"bossDiff1"};
    static string[] m_Tutorial1     = {"Tutorial1Diff1", "Tutorial1BDiff1"};
    static string[] m_Tutorial2     = { "Tutorial2Diff1", "Tutorial2BDiff1" };
    static string[] m_Tutorial3     = { "Tutorial3Diff1", "Tutorial3BDiff1" };

    static string[] m_Atrium        = {"atr1Diff1","atr2Diff1","atr3Diff1","atr4Diff1","atr5Diff1", 
										 "atr6Diff1", "atr7Diff1", "atr8Diff1"};
    static string[] m_Electronics   = {"elec1Diff1","elec2Diff1","elec3Diff1","elec4Diff1"};
    static string[] m_Exterior      = {"ext1Diff1","ext2Diff1","ext3Diff1","ext4Diff1"};
	static string[] m_FoodCourt     = {"food1Diff1","food2Diff1","food3Diff1","food4Diff1","food5Diff1","food6Diff1"};
				
    static string[] m_BossBattle2   = {"bossDiff2"};
    static string[] m_Atrium2       = {"atr1Diff2","atr2Diff2","atr3Diff2","atr4Diff2","atr5Diff2","atr6Diff2","atr7Diff2"};
    static string[] m_Electronics2  = {"elec1Diff2","elec2Diff2","elec3Diff2","elec4Diff2"};
    static string[] m_Exterior2     = {"ext1Diff2","ext2Diff2","ext3Diff2","ext4Diff2", "ext5Diff2"};
	static string[] m_FoodCourt2    = {"food1Diff2", "food2Diff2", "food3Diff2", "food4Diff2"};

    static string[] m_BossBattle3   = {"bossDiff3"};
    static string[] m_Atrium3       = {"atr1Diff3","atr2Diff3","atr3Diff3","atr4Diff3", "atr5Diff3"};
    static string[] m_Electronics3  = {"elec1Diff3","elec2Diff3","elec3Diff3"};
    static string[] m_Exterior3     = {"ext1Diff3","ext2Diff3","ext3Diff3"};
	static string[] m_FoodCourt3    = { "food1Diff3", "food2Diff3", "food3Diff3", "food4Diff3" };

    /// <summary>
    /// lastLevel is shared across all types and difficulties and starts null, so the first pick is
    /// always accepted.
    /// </summary>
    static string lastLevel;
    static public string GetSubLevel(eAssetType type, int diff)
    {
        int Tryies = 0;
        string level = RandomLevel(type, diff);
        // A single-entry table, such as a boss table, yields the same name every time. Asked twice
        // in a row, it re-rolls 22 times, logs, and returns the repeat.
        while (level == lastLevel)
        {
            level = RandomLevel(type, diff);
            if (Tryies > 20)
            {
                Debug.Log("Can't find unique level for: " + type + " diff: " + diff);
                break;
            }

            ++Tryies;
        }
        lastLevel = level;
        return level;
    }

    static public string RandomLevel(eAssetType type, int diff)
    {
        int diff_internal = diff;

        // Random.Range on floats includes both ends, and the cast truncates. With diff 0 and
        // m_fDifficulty 1.0, the range is 0 to 1.5, giving tier 0 or 1.
        if (type == eAssetType.TUTORIAL)
            diff_internal = (int)Random.Range(diff, 0.5f + Globals.m_fDifficulty);

        // Tiers 0 and 1 use their own tables; any other value, including a negative one, uses the
        // third set.
        switch (diff_internal)
        {
            case 0:
                switch(type)
                {
                    case eAssetType.TUTORIAL:
                        // Random.Range on ints excludes the maximum, so GetUpperBound plus one
                        // equals the length and every index is reachable. For example, the 8
                        // atrium names give indices 0 through 7.
                        return m_Tutorial1[Random.Range(0, m_Tutorial1.GetUpperBound(0) + 1)];
                    case eAssetType.BOSS:
                        return m_BossBattle1[0]; //There is only one
                    case eAssetType.ATRIUM:
                        return m_Atrium[Random.Range(0, m_Atrium.GetUpperBound(0) + 1)];
                    case eAssetType.ELECTRONICS:
                        return m_Electronics[Random.Range(0, m_Electronics.GetUpperBound(0) + 1)];
                    case eAssetType.EXTERIOR:
                        return m_Exterior[Random.Range(0, m_Exterior.GetUpperBound(0) + 1)];
                    case eAssetType.FOODCOURT:
                        return m_FoodCourt[Random.Range(0, m_FoodCourt.GetUpperBound(0) + 1)];
                    default:
                        Debug.Log("==== A level of unknown type was specified ===");
                        return "Tutorial1Diff1";
                }

            case 1:
                switch (type)
                {
                    case eAssetType.TUTORIAL:
                        return m_Tutorial2[Random.Range(0, m_Tutorial2.GetUpperBound(0) + 1)];
                    case eAssetType.BOSS:
                        return m_BossBattle2[0]; //There is only one
                    case eAssetType.ATRIUM:
                        return m_Atrium2[Random.Range(0, m_Atrium2.GetUpperBound(0) + 1)];
                    case eAssetType.ELECTRONICS:
                        return m_Electronics2[Random.Range(0, m_Electronics2.GetUpperBound(0) + 1)];
                    case eAssetType.EXTERIOR:
                        return m_Exterior2[Random.Range(0, m_Exterior2.GetUpperBound(0) + 1)];
                    case eAssetType.FOODCOURT:
                        return m_FoodCourt2[Random.Range(0, m_FoodCourt2.GetUpperBound(0) + 1)];
					default:
                        Debug.Log("==== A level of unknown type was specified ===");
                        return "Tutorial1Diff1";
                }

            default:
                switch (type)
                {
                    case eAssetType.TUTORIAL:
                        return m_Tutorial3[Random.Range(0, m_Tutorial3.GetUpperBound(0) + 1)];
                    case eAssetType.BOSS:
                        return m_BossBattle3[0]; //There is only one
                    case eAssetType.ATRIUM:
                        return m_Atrium3[Random.Range(0, m_Atrium3.GetUpperBound(0) + 1)];
                    case eAssetType.ELECTRONICS:
                        return m_Electronics3[Random.Range(0, m_Electronics3.GetUpperBound(0) + 1)];
                    case eAssetType.EXTERIOR:
                        return m_Exterior3[Random.Range(0, m_Exterior3.GetUpperBound(0) + 1)];
					case eAssetType.FOODCOURT:
                        return m_FoodCourt3[Random.Range(0, m_FoodCourt3.GetUpperBound(0) + 1)];
                    default:
                        Debug.Log("==== A level of unknown type was specified ===");
                        return "Tutorial1Diff1";
                }
        }
       
    }
}
