using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>A multi-line text entry with a placeholder (the judge's notes).</summary>
    public class EditorEntry : Editor
    {
        public EditorEntry()
        {
            AutoSize = EditorAutoSizeOption.TextChanges;
        }
    }
}
