/*
 * Keeps one lazily created GameSetting and adds gold or cash to the totals kept in PlayerPrefs
 * under "gold" and "cash", logging each amount; a key not yet set counts as zero.
 */
using UnityEngine;

public class GameSetting
{
    private static GameSetting mInstance;

    public static GameSetting GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameSetting();
        }
        return mInstance;
    }

    public void addGold(int gold)
    {
        Debug.Log("+++ addGold: " + gold);
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + gold);
    }

    public void addCash(int cash)
    {
        Debug.Log("+++ addCash: " + cash);
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + cash);
    }
}
