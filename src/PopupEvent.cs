using UnityEngine;

public class PopupEvent
{
    /// <summary>
    /// Negative values mark kinds of popup, -1 for achievement and -2 for level-up; positive values
    /// are for popups that stay longer.
    /// </summary>
    private int value;
    //-1: ach, -2: lvlup //always positive values for popups that last longer!
    private Achievement achievement;

    public void Init(int pValue)
    {
        value = pValue;
    }

    public Achievement GetAchievement()
    {
        return achievement;
    }

    public int GetValue()
    {
        return value;
    }
}
