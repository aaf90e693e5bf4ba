using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween trigger condition -- when it will be activated.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Events with True or False suffixes fire only on that state of hover, press, activate or
		/// select.
		/// </summary>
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
	/// Enable condition specifies what happens to tweeners in when OnEnable triggers.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Keep the tweeners disabled. You would use this when you want them to be controlled manually via Scripting.
		/// </summary>

		DoNothing,
		
		/// <summary>
		/// Enable the tweeners and start playing the tween forward.
		/// </summary>

		EnableThenPlay,
		
		/// <summary>
		/// Do not care that the tweeners are disabled. They will play the tween forward.
		/// </summary>

		IgnoreDisabledState,
	}
	
	/// <summary>
	/// Disable condition specifies what happens to tweeners in when OnDisable triggers.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction: -1 is reverse, 1 is forward, so a condition can be compared with
		/// the played direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Animation or tween direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0 so the sign alone gives the direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
