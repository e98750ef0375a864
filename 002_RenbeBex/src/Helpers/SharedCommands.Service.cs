using System;
using System.Threading.Tasks;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Service;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    public static partial class SharedCommands
    {
        /// <summary>Opens the service's page (ServicePage shows the service's view).</summary>
        public static Command OpenServiceCommand(ServiceType serviceType) => new Command(async () =>
        {
            SharedStatuses.CurrentServiceType = serviceType;
            await SharedStatuses.NavigationService.PushAsync(new ServicePage());
        });

        /// <summary>Shows the view in a service page.</summary>
        public static Task OpenViewInServicePage(View view, ServiceType serviceType = ServiceType.NoService, Func<Task> actionOnAppearing = null)
            => SharedStatuses.NavigationService.PushAsync(new ServicePage(view, serviceType, actionOnAppearing));
    }
}
