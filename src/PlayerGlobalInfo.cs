/*
 * Holds tuning values for experience: the XP needed per level, the XP for a monster victory, and a
 * reduction when the player outlevels the monster.
 */
using UnityEngine;

public class PlayerGlobalInfo : MonoBehaviour {
    
    //Level diff scaling
    public int mLevelDiffSmall;
    public int mLevelDiffLarge;
    public float mDiffSmallperCent;
    public float mDiffLargeperCent;

    //Now for the calculation of needed xp to get from level x to x+1
    public float mPLvlLinear;
    public float mPLvlExpo;

    //...and xp gained for a monster
    public string mXPGainrule = "base + factor * PotBase(POW)Lvl";
    public float mMonsterXpBase = 60.0f;
    public float mMonsterXpFactor = 10.0f;
    public float mMonsterXpPotBase = 1.07f;



    /// <summary>
    /// pDiff is player level minus monster level. With small 3 and large 6, a diff of 4 or 5 uses
    /// the small percentage, 6 or more uses the large one, and 3 or less keeps the XP unchanged.
    /// </summary>
    int RealXP(int pXP, int pDiff)
    {
        float new_xp = pXP;
        if (mLevelDiffSmall < pDiff)
        {
            if (mLevelDiffLarge > pDiff)
            {
                new_xp = new_xp * mDiffSmallperCent / 100.0f;
                Debug.Log("Calc xp (small): " + mDiffSmallperCent / 100.0f);
            }
            else
            {
                new_xp = new_xp * mDiffLargeperCent / 100.0f;
                Debug.Log("Calc xp (large): " + mDiffLargeperCent / 100.0f);
            }
        }
        return (int)new_xp;
    }

    public int NeededXpForLevel(int pLevel)
    {
        float lvl = pLevel;
        // Example: level 10, linear 100 and expo 5 give 1000 + 500 = 1500; any fraction is
        // truncated.
        float ret_val = lvl * mPLvlLinear + mPLvlExpo * lvl * lvl;
        return (int)ret_val;
    }

    public int GetXpForVictory(int pMonsterLevel)
    {
        int ret_xp = (int)(mMonsterXpBase + mMonsterXpFactor * (Mathf.Pow(mMonsterXpPotBase, pMonsterLevel)));
        // Needs a GameManager on the same GameObject to read the player's level.
        ret_xp = RealXP(ret_xp, GetComponent<GameManager>().player.level - pMonsterLevel);
        Debug.Log("Xp inc " + ret_xp.ToString());
        return ret_xp;
    }

}
