/*
 * Shows a view-model's list of organizations with favorite flags and, when its button is clicked,
 * sends every entry back to a favorites service. The constructor sets the passed view-model as the
 * binding context. The click handler later reads that context and maps each item to a
 * UserOrganizationFavorites record stamped with the current shared user's ID and name. It then
 * posts the batch and shows a translated alert when the response check passes, all inside
 * ServiceCaller.CallServiceFunction.
 */
using RenbeBex.Localization;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService.Client;
using RenbeBex.Services.CompleteProfileService.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.ViewModels.CompleteProfile;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ShareWithThirdParties : StackLayout
    {
        public _ShareWithThirdParties(OrganizationFavoriteVm vm)
        {
            InitializeComponent();

            // The click handler reads its data back from this binding context, so the view-model
            // passed here is the one whose favorites get saved.
            BindingContext = vm;
        }

        private async void SaveOrganizationsFavorites_OnClicked(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // ToList snapshots the collection, but Select is lazy, so each enumeration of
                // services, such as the serialization for logging below, builds the records again.
                IEnumerable<UserOrganizationFavorites> services = (BindingContext as OrganizationFavoriteVm)?.OrganizationFavorites.ToList()
                    .Select(c => new UserOrganizationFavorites()
                    {
                        ID = c.Id,
                        UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                        UserFullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                        ActionsName = null,
                        IsFavorite = c.IsFavorite,
                        CurrentOrganizationID = c.OrganizationId,
                        UserOrganizations = new Organizations()
                        {
                            ID = c.OrganizationId,
                            Name = c.OrganizationName,
                            Description = c.Description,
                            OrganizationTypeID = 0,
                            OrganizationTypeName = null,
                            IsActive = true,
                            ISCanDeleted = false,
                            CreatedBy = SharedStatuses.Taarrof.TaarrofUser.ID
                            
                        }
                    });

                Console.WriteLine(JsonConvert.SerializeObject(services));
                var response = await new UserOrganizationFavoritesClient().InsertUserOrganizationFavoritesAsync(services);
                // The success alert is shown only when CheckApiResponse accepts the response
                // against this pipe-separated code list.
                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig()
                    {
                        Title = "",
                        Message = "Saved successfully.".Translate(),
                        OkText = "Done".Translate()
                    });
                    // Adds a two-second pause after the alert before the delegate returns.
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                // The delegate always returns 0, so the outcome reaches the user only through the
                // alert.
                return 0;
            }, true, null, null, true);
        }
    }
}
