/*
 * Shows a tab of services that can be switched between a card layout and a list layout. The
 * constructor starts an asynchronous load that fetches services, keeps the published ones, orders
 * them by ServiceOrder, maps each to a ServiceSimpleInfo and appends it to Services. Services
 * starts out holding the items of TaarrofUser.EvvalixServices. Two commands swap the item template
 * of ServicesStack, switch the two button icons and slide IndicatorFrame between two offsets.
 * _isCards records which layout is active, so a tap on the button that is already active does
 * nothing.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.ContentsService.Contracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses.Taarrof;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesListTab : ContentView
    {
        public ServicesListTab()
        {
            try
            {
                // The returned task is not awaited, so InitializeComponent runs while the load is
                // still pending.
                LoadServicesWithLoader();
                InitializeComponent();
                AbsoluteLayout.SetLayoutBounds(IndicatorFrame, new Rectangle(0, 0.5, SizeExtension.GetValue(40), SizeExtension.GetValue(40)));
                // The starting offset of FlowDirectionSign * 40 scaled units is the same target
                // that ChangeToCardsCommand slides to, which matches the card template set below.
                IndicatorFrame.TranslationX = SizeExtension.GetValue(AppSettings.FlowDirectionSign * 40);
                BindableLayout.SetItemTemplate(ServicesStack, new DataTemplate(() => { return new UserControls.ServicesTemplateCard(); }));
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Starts as true to match the card template that the constructor sets.
        /// </summary>
        private bool _isCards = true;
        /// <summary>
        /// Fetched services are added to this collection, so these seeded items stay in front of
        /// them.
        /// </summary>
        private ObservableCollection<ServiceSimpleInfo> _services = new ObservableCollection<ServiceSimpleInfo>(TaarrofUser.EvvalixServices);
        public ObservableCollection<ServiceSimpleInfo> Services
        {
            get { return _services; }
            set
            {
                // This is a reference comparison, so assigning the same instance raises no change
                // notification.
                if (value == _services) { return; }
                _services = value;
                OnPropertyChanged(nameof(Services));
            }
        }

        /// <summary>
        /// Each read builds a new list of ten null entries.
        /// </summary>
        public List<string> Items { get { return new List<string>(new string[10]); } }

        public object ChangeToCardsCommand
        {
            get
            {
                // Each read of this getter returns a new Command instance.
                return new Command(() =>
                {
                    if (_isCards) { return; }
                    CardsButton.SvgImageName = "view1_active_icon";
                    ListButton.SvgImageName = "view2_normal_icon";
                    BindableLayout.SetItemTemplate(ServicesStack, new DataTemplate(() => { return new UserControls.ServicesTemplateCard(); }));
                    _isCards = true;
                    // The slide takes 250 ms and moves the indicator back to the offset set in the
                    // constructor.
                    IndicatorFrame.TranslateTo(AppSettings.FlowDirectionSign * SizeExtension.GetValue(40), 0, 250);
                });
            }
        }

        public object ChangeToListCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!_isCards) { return; }
                    CardsButton.SvgImageName = "view1_normal_icon";
                    ListButton.SvgImageName = "view2_active_icon";
                    BindableLayout.SetItemTemplate(ServicesStack, new DataTemplate(() => { return new UserControls.ServicesTemplateList(); }));
                    _isCards = false;
                    // Moves the indicator back to X = 0, the position for the list button.
                    IndicatorFrame.TranslateTo(0, 0, 250);
                });
            }
        }

        private void SvgButton_OnClicked(object sender, EventArgs e)
        {
            SharedCommands.DisplayNextVersionDialog();
        }

        private async Task LoadServicesWithLoader()
        {
            // LoadServices yields no value, so the lambda returns 0 to give ServiceCaller a
            // result.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadServices();
                return 0;
            }, true);
        }

        private async Task LoadServices()
        {
            List<ServiceSimpleInfo> localServices = new List<ServiceSimpleInfo>();
            // localServices was just created empty, so this branch runs every time and the fetch
            // is always made.
            if (localServices == null || !localServices.Any())
            {
                localServices = new List<ServiceSimpleInfo>();
                ServicesClient client = new ServicesClient();
                var response = await client.GetServicesAsync();
                // If CheckApiResponse fails, nothing is added.
                if(await SharedCommands.CheckApiResponse(response))
                {
                    // A check of == true drops entries whose IsPublished is null or false, so
                    // IsLive below always ends up true.
                    var methods = response.ResultObject.Where(a => a.IsPublished == true).OrderBy(a => a.ServiceOrder).ToList();
                    if (methods.Any())
                    {
                        methods = methods.OrderBy(x => x.ServiceOrder).ToList();
                        foreach (EvvalixServiceData service in methods)
                        {
                            // Year is the current year when the mapping runs, and ServiceType is
                            // the service Id cast to the enum.
                            ServiceSimpleInfo newMethod = new ServiceSimpleInfo
                            {
                                Title = service.ServiceName,
                                CardImageUrl = service.ServiceHomeImageUrl,
                                ListImageUrl = service.ServiceHomeImageUrl,
                                Description = service.ServiceDescription,
                                IsLive = service.IsPublished ?? false,
                                Year = $"{DateTime.Now.Year}",
                                ServiceType = (ServiceType)service.Id,
                            };
                            localServices.Add(newMethod);
                        }
                    }
                }

            }
            // Items are added one at a time, so Services raises a collection change for each one.
            localServices.ForEach(a => Services.Add(a));
        }
    }
}
