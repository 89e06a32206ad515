/// <summary>
/// Centralized enums referenced by other UI scripts.
/// </summary>
namespace AnimationOrTween{
/// <summary>
/// Play direction; the sign gives the direction and 0 switches to the other one.
/// </summary>
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// What to do after the tweening finishes?
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// The sign matches Direction, so -1 and 1 mean after playing in that direction.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// Whether a disabled target is turned on before it plays.
/// </summary>
public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}

/// <summary>
/// Input events that can start a tween; the True and False forms fire on only one state of the
/// event.
/// </summary>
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
}
