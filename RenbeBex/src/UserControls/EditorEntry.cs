using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>The app's multi-line text field.</summary>
    public class EditorEntry : Editor
    {
        public EditorEntry()
        {
            AutoSize = EditorAutoSizeOption.TextChanges;
        }
    }
}
