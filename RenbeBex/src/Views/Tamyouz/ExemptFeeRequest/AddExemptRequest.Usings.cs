using Acr.UserDialogs;

using Newtonsoft.Json;

using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.TamayuzService;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;

using Rg.Plugins.Popup.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.UserControls;
using XamForms.Enhanced;
using Xamarin.Forms;

namespace RenbeBex.Views.Tamyouz.ExemptFeeRequest
{
    public partial class AddExemptRequest
    {
    }
}
