namespace RenbeBex.UserControls
{
    /// <summary>The wizard's back and next buttons (the pages that name them so).</summary>
    public class PreviousNextButtons : NewNextPreviousButton
    {
    }
}
