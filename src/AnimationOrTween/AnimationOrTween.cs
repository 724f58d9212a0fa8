/*
 * Enumerations for animation and tween playback: which input event starts playback, which way it
 * runs, and what happens when the target object is disabled before or after playing.
 */
namespace AnimationOrTween
{
    [DoNotObfuscateNGUI]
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
        OnSelectFalse
    }

    /// <summary>
    /// Animation playback direction.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum Direction
    {
        Reverse = -1,
        Toggle  = 0,
        Forward = 1,
    }

    /// <summary>
    /// What to do if the object is currently disabled.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum EnableCondition
    {
        DoNothing               = 0,
        EnableThenPlay          = 1,
        IgnoreDisabledState     = 2,
    }

    /// <summary>
    /// Disable condition.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum DisableCondition
    {
        /// <summary>
        /// Values match the signs in Direction, so -1 pairs with Reverse and 1 with Forward.
        /// </summary>
        DisableAfterReverse     = -1,
        DoNotDisable            =  0,
        DisableAfterForward     =  1,
    }
}
