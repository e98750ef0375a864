/*
 * Keeps a yes/no selector in step with registration data broadcast through MessagingCenter, and
 * picks the matching item when a value is present.
 */
using System;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services.TamayuzService;
using CurrentContracts = RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Models;

namespace RenbeBex.Views.Tamyouz.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TamyouzEducationalData : StackLayout
    {
        public _TamyouzEducationalData()
        {
            InitializeComponent();
            // The subscription is tied to this instance and only fires for messages sent with an
            // Application sender and a Registeration payload.
            MessagingCenter.Subscribe<Application, CurrentContracts.Registeration>(this, "TamayozUpdateYesNo", (s, registeration) => 
            {
                TamayozUpdateYesNo(registeration);
            });
        }

        private void TamayozUpdateYesNo(CurrentContracts.Registeration registeration)
        {
            // The item change is moved to the main thread because the message can be sent from
            // another thread.
            Device.BeginInvokeOnMainThread(async () => 
            {
                try
                {
                    if (registeration.IsRelatedTheFollowingcategories.HasValue)
                        await IsRelatedTheFollowingcategories.MoveToItem2(
                            IsRelatedTheFollowingcategories.Items[registeration.IsRelatedTheFollowingcategories.Value ? 0 : 1]);
                }
                catch (Exception) { }
            });
        }
    }
}
