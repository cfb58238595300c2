/*
 * On enable, picks the tutorial text node for the player's race and restarts the SpokenText with
 * it.
 */
using UnityEngine;

public class RaceSpecificDialog : MonoBehaviour {


    void OnEnable()
    {
        SpokenText text = GetComponent<SpokenText>();
        // The race comes from the TutorialUpdates component on the root of this hierarchy.
        Player.Race race = transform.root.GetComponent<TutorialUpdates>().manager.Player.race;
        switch (race)
        {
            case Player.Race.Mensch:
                text.textNode = DialogList.TextNode.tut3b_human;
                break;
            case Player.Race.Elf:
                text.textNode = DialogList.TextNode.tut3b_elf;
                break;
            case Player.Race.Zwerg:
                text.textNode = DialogList.TextNode.tut3b_undead;
                break;
            // Other races keep whatever text node is already set.
            default:
                break;
        }
        
        text.Reset();
    }
}
