using Acr.UserDialogs;

using Newtonsoft.Json;

using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.TamayuzEnums;
using RenbeBex.Services;
using RenbeBex.Services.ExemptFeeRequestsService.Contracts;
using RenbeBex.Services.TamayuzService;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;

using Rg.Plugins.Popup.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ExemptFeeRequestsService.Client;
using RenbeBex.UserControls;
using XamForms.Enhanced;
using Xamarin.Forms;
using RenbeBex.Popups;

namespace RenbeBex.Views.Tamyouz.ExemptFeeRequest
{
    public partial class AddExemptRequest
    {
    }
}
