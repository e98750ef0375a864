using Xamarin.Forms;
using RenbeBex;
using RenbeBex.Localization;
using RenbeBex.Views.InternationalPrograms.ProgramsViews;
using RenbeBex.Views.InternationalPrograms.FiltersViews;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    /// <summary>
    /// Programs order screen.
    /// </summary>
    public partial class _Wishes : Grid
    {

    }
}
