using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Service;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    public static partial class SharedCommands
    {
        /// <summary>Opens the service's page (ServicePage shows the service's view); a service ServicePage
        /// has no view for opens its landing page.</summary>
        public static Command OpenServiceCommand(ServiceType serviceType) => new Command(async () =>
        {
            SharedStatuses.CurrentServiceType = serviceType;
            if ((int)serviceType is 2 or 6 or 9 or 10 or 11 or 99)
            {
                await ViewModels.Home.HomeTabViewModel.NavigateToService(SharedStatuses.Taarrof.TaarrofUser?.EvvalixServices?.FirstOrDefault(s => s.ServiceType == serviceType)
                    ?? new ServiceSimpleInfo { ServiceType = serviceType });
                return;
            }
            await SharedStatuses.NavigationService.PushAsync(new ServicePage());
        });

        /// <summary>Shows the view in a service page.</summary>
        public static Task OpenViewInServicePage(View view, ServiceType serviceType = ServiceType.NoService, Func<Task> actionOnAppearing = null)
            => SharedStatuses.NavigationService.PushAsync(new ServicePage(view, serviceType, actionOnAppearing));
    }
}
