/*
 * Three alert colors with implicit values Orange 0, Red 1 and Green 2.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    public enum AlertType
    {
        Orange,
        Red,
        Green
    }
}
