/*
 * A list view for user alerts whose command opens a popup showing the tapped alert's message text.
 */
using RenbeBex.Helpers;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Contracts;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Alerts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _NotificationList : ListView
	{
		public _NotificationList()
		{
			InitializeComponent ();
           
		}
		/// <summary>
		/// The expression body builds a new command on every read, and each run pushes an
		/// AlertDetailsPopup holding only the alert's MessageText.
		/// </summary>
		public IAsyncCommand<UserAlert> OpenDetailsCommand => new AsyncCommand<UserAlert>(async (alert) => await NavigationService.PushPopupAsync(new AlertDetailsPopup(alert.MessageText)));
       
    }

}
