using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// Direction that the tweens are supposed to play.
/// </summary>

public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

/// <summary>
/// Trigger condition specifies when the tween should be activated.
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

/// <summary>
/// A hint as to what to do if the game object is disabled.
/// </summary>

public enum EnableCondition
{
	DoNothing,
	EnableThenPlay,
	IgnoreDisabledState,
}

/// <summary>
/// A hint as to what to do after the tween is done playing if the game object is disabled.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Each value's sign matches the Direction it applies to: -1 after Reverse, 1 after Forward,
	/// and 0 for never.
	/// </summary>
	DisableAfterReverse = -1,	// Immediately disable the object if the tween finishes in a reverse direction
	DoNotDisable = 0,			// Do not disable the object after the tween finishes
	DisableAfterForward = 1,	// Immediately disable the object if tween finishes in a forward direction
}
} // namespace AnimationOrTween
