/*
 * Stores the player's total gold in PlayerPrefs. AllGoldCount rereads it on each access, and
 * AddGold and UseGold write the new total back immediately.
 */
using UnityEngine;

public class GoldSystem
{
    int allGoldCount;

    const string allGoldCountSaveStr = "GoldSystem_AllGoldCount";

    public int AllGoldCount
    {
        get
        {
            allGoldCount = PlayerPrefs.GetInt(allGoldCountSaveStr);
            return allGoldCount;
        }
    }


    public void AddGold(int count)
    {
        allGoldCount = AllGoldCount + count;
        PlayerPrefs.SetInt(allGoldCountSaveStr, this.allGoldCount);
    }


    public bool UseGold(int count)
    {
        // Reading AllGoldCount here refreshes the cached field before the subtraction; spending 30
        // out of 20 returns false and saves nothing.
        if ((AllGoldCount - count) >= 0)
        {
            allGoldCount -= count;
            PlayerPrefs.SetInt(allGoldCountSaveStr, this.allGoldCount);
            return true;
        }
        else
        {
            return false;
        }
    }
}
