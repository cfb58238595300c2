/*
 * On enable, picks an image for the second fighter of the current encounter: the boss image if it
 * has a Boss component, otherwise the elite or normal image according to its Monster component's
 * elite flag.
 */
using UnityEngine;

public class UIMonsterDisplay : MonoBehaviour
{
    public GameManager mGameManager;

    public UISprite mImage;

    public void OnEnable()
    {
        if (mGameManager == null)
            mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Boss is checked first, so a boss never reaches the Monster lookup below; a fighter with
        // neither component would throw there.
        if (mGameManager.encounter.fighterTwo.GetComponent<Boss>())
        {
            mImage.spriteName = "MonsterBoss";
        }
        else if (mGameManager.encounter.fighterTwo.GetComponent<Monster>().elite)
        {
            mImage.spriteName = "MonsterElite";
        }
        else
        {
            mImage.spriteName = "MonsterNormal";
        }
    }
}
