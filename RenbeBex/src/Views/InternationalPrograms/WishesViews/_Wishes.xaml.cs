using Xamarin.Forms;
using RenbeBex;
using RenbeBex.Localization;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    /// <summary>
    /// Programs order screen.
    /// </summary>
    public partial class _Wishes : Grid
    {

    }
}
