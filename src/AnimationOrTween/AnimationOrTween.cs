/*
 * Enums that choose which input event starts a tween or animation, which way it plays, and whether
 * its object is enabled before playing or disabled afterwards.
 */
namespace AnimationOrTween{
	//////////////////////////////////////////////////////////
	public enum Trigger{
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
	//////////////////////////////////////////////////////////
	public enum Direction{
		/// <summary>
		/// The explicit -1 here puts Toggle at 0 and Forward at 1.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward,
	}
	//////////////////////////////////////////////////////////
	public enum EnableCondition{
		DoNothing = 0,
		EnableThenPlay,
	}
	//////////////////////////////////////////////////////////
	public enum DisableCondition{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward,
	}
}
