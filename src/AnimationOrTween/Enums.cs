/*
 * Enumerations for UI input triggers, enable and disable conditions, and playback directions used
 * by animation or tween components.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
	
    /// <summary>
    /// Direction and DisableCondition use the same numbers: -1 for the reverse side, 0 for toggle
    /// or no disabling, and 1 for the forward side.
    /// </summary>
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
