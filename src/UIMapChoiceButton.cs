/*
 * On click, passes the dungeon set on this button to the shared UIDungeonChoice.
 */
using UnityEngine;

public class UIMapChoiceButton : MonoBehaviour
{
    public UIDungeonChoice mDungeonChoice;
    public GuiList.Dungeon mDungeon;

    public void OnClick()
    {
        mDungeonChoice.ChooseDungeon(mDungeon);
    }
}
