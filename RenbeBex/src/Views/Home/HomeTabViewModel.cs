using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Home;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Home
{
    /// <summary>The home tab: the banners and the published services; a tapped service opens its landing page.</summary>
    public partial class HomeTabViewModel : NotifyPropertyChange
    {
        private ObservableCollection<ServiceSimpleInfo> _homeServices = new ObservableCollection<ServiceSimpleInfo>();
        private List<Announcement> _announcements = new List<Announcement>();

        public ObservableCollection<ServiceSimpleInfo> HomeServices { get => _homeServices; set => SetProperty(ref _homeServices, value); }

        public List<Announcement> Announcements
        {
            get => _announcements;
            // IsAnnouncementsEmpty depends on this list, so it is raised with it.
            set { SetProperty(ref _announcements, value); OnPropertyChanged(nameof(IsAnnouncementsEmpty)); }
        }

        /// <summary>
        /// A null list counts as empty, the same as Count 0.
        /// </summary>
        public bool IsAnnouncementsEmpty => Announcements == null || Announcements.Count == 0;

        public ICommand ChangeToServicesTab => new Command(async () =>
            await SharedStatuses.TabsContainer?.ChangeCurrentTabTo(new ServicesListTab(), (int)Enums.Tabs.Services));

        public async Task LoadServices()
        {
            var client = new ServicesClient();
            var services = await client.GetServicesAsync();
            // HomeServices is replaced only when the response passes and ResultObject is non-null.
            // Otherwise the previous list stays.
            if (await SharedCommands.CheckApiResponse(services) && services.ResultObject != null)
                HomeServices = new ObservableCollection<ServiceSimpleInfo>(services.ResultObject
                    .Where(a => a.IsPublished == true).OrderBy(a => a.ServiceOrder)
                    .Select(s => new ServiceSimpleInfo
                    {
                        Title = s.ServiceName, CardImageUrl = s.ServiceHomeImageUrl, ListImageUrl = s.ServiceHomeImageUrl,
                        Description = s.ServiceDescription, IsLive = true, Year = $"{DateTime.Now.Year}", ServiceType = (ServiceType)s.Id
                    }));
            // Banners load even if the services call failed. A failed banner call shows no alert
            // and keeps the previous announcements.
            var banners = await new HomeBannersClient().GetHomeBannersAsync();
            if (banners?.ResultObject != null)
                Announcements = banners.ResultObject;
        }

        /// <summary>Opens the landing page of a service (a ServiceSimpleInfo from the home tab, the
        /// services list or a card); a service without a landing page opens ServicePage.</summary>
        public static async Task NavigateToService(object service)
        {
            // Anything other than a ServiceSimpleInfo is ignored without navigating.
            if (!(service is ServiceSimpleInfo info)) return;
            // Recorded as the selected service before either page is pushed.
            SharedStatuses.AddStatus(SharedStatuses.Keys.SelectedServiceKey, info);
            ServiceLandingPageBase landing = null;
            CreateLandingPage(info.ServiceType, ref landing);
            if (landing != null)
                await SharedStatuses.NavigationService.PushAsync(new LandingPage(landing.WithServiceInfo(info)));
            else
                await SharedStatuses.NavigationService.PushAsync(new ServicePage());
        }

        /// <summary>Each service's landing class (HomeTabViewModel.Landing.cs).</summary>
        static partial void CreateLandingPage(ServiceType type, ref ServiceLandingPageBase page);
    }
}

namespace RenbeBex.Services.Client.ContentsService
{
    /// <summary>The home tab's banners (announcements).</summary>
    public class HomeBannersClient : ClientBase
    {
        public Task<CommonContracts.ApiResultG<List<Announcement>>> GetHomeBannersAsync()
            => GetAsync<List<Announcement>>("/api/Services/GetHomeBanners", CancellationToken.None);
    }
}
