/*
 * Form for entering one researcher. It binds to the ResearcherVm it is given, offers a two-item
 * gender list, and closes itself only when that view model's validation passes.
 */
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.ResearchSupport;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.ResearchSupport.FinancialRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddResearcherPage : ContentPage
    {
        public ResearcherVm ResearcherVm;

        public AddResearcherPage (ResearcherVm _ResearcherVm)
		{
            ResearcherVm = _ResearcherVm;
            // The binding context is set before InitializeComponent, so bindings created while the
            // XAML loads already see the view model.
            BindingContext = ResearcherVm;
			InitializeComponent ();
        }

        public List<LookupValue> GenderList
        {
            get
            {

                // A new list is built on every read, and only the translated Name of each item is
                // set.
                List<LookupValue> list = new List<LookupValue> {

                new LookupValue(){Name = Translate("Male")},
                new LookupValue { Name = Translate("Female") }, };

                return list;
            }
        }

        private async void GradientButton_Clicked(object sender, EventArgs e)
        {
            var model = (ResearcherVm)BindingContext;
            bool isValidated = await model.ValidateResearcherData(model, true);

            if (isValidated)
                await NavigationService.PopAsync();
        }
    }
}
