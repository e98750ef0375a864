namespace RenbeBex.UserControls
{
    /// <summary>The gradient button with its arrow on the left, as used outside popups.</summary>
    public class LeftSvgButtonWithText : PopupLeftSvgButtonWithText
    {
    }
}
