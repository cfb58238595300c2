/// <summary>
/// Popup celebrating a level-up.
/// </summary>
public class GuiLevelUpPopup : GuiPopupBase {
	// TODO(issue 5): show the new level and what it brings.
}
