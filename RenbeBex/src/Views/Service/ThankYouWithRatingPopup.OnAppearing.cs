/*
 * When the popup appears, it replaces its padding with one whose sides are zero and whose bottom
 * is -40, then calls ShowRating.
 */
using RenbeBex.UserControls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamanimation;

namespace RenbeBex.Views.Service
{
	public partial class ThankYouWithRatingPopup
	{
		// --Life Cycle--
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			try
			{
				// Any exception in this block is swallowed, so Padding keeps its earlier value and
				// ShowRating still runs.
				var safeInsets = On<iOS>().SafeAreaInsets();
				safeInsets.Top = 0;
				safeInsets.Left = 0;
				safeInsets.Right = 0;
				safeInsets.Bottom = -40;
				// Thickness is a struct, so the edits above reach the popup only through this
				// assignment.
				Padding = safeInsets;
			}
			catch
			{
				// ignored
			}
			
			ShowRating();
		}

	}
}
