/*
 * Backs a contact-info form bound to a ContactInfoVm. When the save button is clicked, the form's
 * values are validated, copied into a UserContacts record, and sent through ServiceCaller to
 * either insert or update the record, depending on whether the view model already has an Id. A
 * success alert follows only when the response check passes.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.ContactInfo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _ContactInfo : StackLayout
	{
		public _ContactInfo(ContactInfoVm vm)
		{
			InitializeComponent();
			// The view model is set after InitializeComponent, so the XAML bindings resolve
			// against it.
			BindingContext = vm;
		}

		private async void SaveContactInfo_OnClicked(object sender, EventArgs e)
		{
			// If validation fails, the handler returns before any service call is made.
			var result = await ContactInfoVm.ValidateContactInfo((ContactInfoVm) BindingContext);
			if (!result) return;
			await ServiceCaller.CallServiceFunction(async () =>
			{
				var vm = (ContactInfoVm) BindingContext;
				// An Id of 0 marks a new record: the current user becomes CreatedBy and UpdatedBy
				// is null. Otherwise, the stored creator is kept and the current user becomes
				// UpdatedBy.
				var newContactInfo = new UserContacts()
				{
					CRUser = new User()
					{
						ID = SharedStatuses.Taarrof.TaarrofUser.ID
					},
					ID = vm.Id,
					WorkPhone = vm.WorkNumber,
					UserGuardianCellularPhoneNumber = vm.ParentNumber,
					FirstContactPhone = vm.FirstContactPhone,
					SecondContactPhone = vm.SecondContactPhone,
					FirstEmail = vm.FirstEmail,
					SecondEmail = vm.SecondEmail,
					WebSite = vm.WebSite,
					FacebookAccount = vm.FacebookAccount,
					TwitterAccount = vm.TwitterAccount,
					FlickrAccount = vm.FlickrAccount,
					LinkedinAccount = vm.LinkedinAccount,
					CreatedBy = vm.Id == 0 ? SharedStatuses.Taarrof.TaarrofUser.ID : vm.CreatedBy,
					UpdatedBy = vm.Id == 0 ? (long?)null : SharedStatuses.Taarrof.TaarrofUser.ID
				};

				// Writes the outgoing record as JSON to the console.
				Console.WriteLine(JsonConvert.SerializeObject(newContactInfo));

				UserContactsClient client = new UserContactsClient();

				// The same Id-of-0 test chooses between insert and update.
				var response = vm.Id == 0
					? await client.InsertUserContactsAsync(newContactInfo)
					: await client.UpdateUserContactsAsync(newContactInfo);

				if (await Helpers.SharedCommands.CheckApiResponse(response,
					"OPP00|RES00|RES-1|RES02",
					null,
					null,
					true,
					true,
					null,
					null))
				{
					// The alert is shown only when CheckApiResponse returns true for the given
					// pipe-separated code list.
					await UserDialogs.Instance.NewAlertAsync(new AlertConfig()
					{
						Title = "",
						Message = TranslateExtension.Translate("Saved successfully."),
						OkText = TranslateExtension.Translate("Done")
					});
					// Waits two seconds after the alert closes before the delegate returns its
					// fixed result of 0.
					await Task.Delay(TimeSpan.FromSeconds(2));
				}
				return 0;
			}, true, null, null, true);
		}
	}
}
