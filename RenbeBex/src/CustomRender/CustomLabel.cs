using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>The app's label; its renderer only adjusts fonts, so here it is a plain Label.</summary>
    public class CustomLabel : Label
    {
    }
}
