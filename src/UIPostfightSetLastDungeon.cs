/*
 * After a fight, saves the dungeon level to PlayerPrefs under the current profile and checks
 * whether the next pending skill bonus is earned here. Bonuses are awarded strictly in order from
 * 1 to 5. A per-profile counter names the next bonus. The bonus panel is shown and the counter
 * advanced only when the current dungeon's number and level match that bonus's configured pair.
 * DungeonNumber maps the dungeon name to the number used in that comparison.
 */
using UnityEngine;

/* Get info about dungeon
 * Checks if a bonus was found
 */
public class UIPostfightSetLastDungeon : MonoBehaviour 
{
	
	
	public GameManager mGameManager;
	
    /// <summary>
    /// Bonus N is earned by finishing level mLevelForBonusN of the dungeon that DungeonNumber
    /// numbers mDungeonForBonusN (0, 1 or 2).
    /// </summary>
    public int mDungeonForBonus1 = 0;
    public int mLevelForBonus1 = 0;
    public int mDungeonForBonus2;
    public int mLevelForBonus2;
    public int mDungeonForBonus3;
    public int mLevelForBonus3;
    public int mDungeonForBonus4;
    public int mLevelForBonus4;
    public int mDungeonForBonus5;
    public int mLevelForBonus5;
	
	public UISkillBonus mSkillBonus;
	public UISkillBonus mLevelUp;
	
	public void OnEnable()
	{
        Debug.Log("Checking for bonus after fight!");

        // A missing counter or one stored as zero is treated as a fresh profile and set to bonus
        // 1.
        if (!PlayerPrefs.HasKey("Profile" + GameManager.profile + "NextBonus") || PlayerPrefs.GetInt("Profile" + GameManager.profile + "NextBonus") == 0)
        {
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 1);
        }
        if (mGameManager == null)
        {
            mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        int level = mGameManager.dungeon.GetDungeonLevel();
        // Read after the reset above, so a fresh profile reads 1 here.
        int nextBonus = PlayerPrefs.GetInt("Profile" + GameManager.profile + "NextBonus");
        // The last dungeon level is stored whether or not a bonus is earned.
        PlayerPrefs.SetInt("Profile" + GameManager.profile + "LastDungeonLevel", level);
        Debug.Log("The next bonus is N°" + PlayerPrefs.GetInt("Profile" + GameManager.profile + "NextBonus") + "\nThe Dungeon Number is " + DungeonNumber(mGameManager.dungeon) + "\nthe Level is " + mGameManager.dungeon.GetDungeonLevel());
        // Only the bonus named by the counter is checked, so reaching bonus 3's dungeon and level
        // while bonus 2 is pending gives nothing. For example, with counter 1, mDungeonForBonus1 0
        // and mLevelForBonus1 2, finishing level 2 of "Wald" shows bonus 1 and stores 2. Once the
        // counter reaches 6, no case matches and no further bonus is given.
        switch (nextBonus)
        {
            case 1:
                if (mDungeonForBonus1 == DungeonNumber(mGameManager.dungeon) && mLevelForBonus1 == mGameManager.dungeon.GetDungeonLevel() )
                {
                    Debug.Log("Bonus1 is set");
                    mSkillBonus.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 2);
                    mSkillBonus.SetBonus(1);
                }
                break;
            case 2:
                if (mDungeonForBonus2 == DungeonNumber(mGameManager.dungeon) && mLevelForBonus2 == mGameManager.dungeon.GetDungeonLevel() )
                {
                    mSkillBonus.gameObject.SetActive(true);
                    mSkillBonus.SetBonus(2);
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 3);
                }
                break;
            case 3:
                if (mDungeonForBonus3 == DungeonNumber(mGameManager.dungeon) && mLevelForBonus3 == mGameManager.dungeon.GetDungeonLevel() )
                {
                    mSkillBonus.gameObject.SetActive(true);
                    mSkillBonus.SetBonus(3);
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 4);
                }
                break;
            case 4:
                if (mDungeonForBonus4 == DungeonNumber(mGameManager.dungeon) && mLevelForBonus4 == mGameManager.dungeon.GetDungeonLevel() )
                {
                    mSkillBonus.gameObject.SetActive(true);
                    mSkillBonus.SetBonus(4);
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 5);
                }
                break;
            case 5:
                if (mDungeonForBonus5 == DungeonNumber(mGameManager.dungeon) && mLevelForBonus5 == mGameManager.dungeon.GetDungeonLevel() )
                {
                    mSkillBonus.gameObject.SetActive(true);
                    mSkillBonus.SetBonus(5);
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "NextBonus", 6);
                }
                break;
        }
        
    }
    /// <summary>
    /// Names other than the three listed give -1, so such a dungeon matches a bonus only if that
    /// bonus is configured with dungeon -1.
    /// </summary>
    public int DungeonNumber(Dungeon pDungeon)
    {
        int number=-1;
        switch (pDungeon.dungeonName)
        {
            case "Wald":
                number = 0;
                break;
            case "Hoehle":
                number = 1;
                break;
            case "Verlies":
                number = 2;
                break;
            default:
                number = -1;
                break;
        }
                return number;
    }
    
}
