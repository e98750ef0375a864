using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchCriteriaView : ContentPage
    {
        public SearchCriteriaView()
        {
            InitializeComponent();
            // ArbitrationStatus is created by InitializeComponent, so filling it must come after
            // that call or the control would not exist yet.
            FillArbitrationStatus();
        }

        void FillArbitrationStatus()
        {
            // The role flag is read once, when the page is built, so a later change of role does
            // not change the listed statuses.
            if (SharedStatuses.Ibda.IsArbitratorAdmin)
            {
                ArbitrationStatus.Items = new List<LookupValue>()
                {
                    new LookupValue{Name =  "All".Translate(), Id= -1 },
                    new LookupValue{Name =  "Predicate".Translate(), Id = 1  },
                    new LookupValue{Name=  "Not assigned".Translate(), Id= 0 } 
                };
            }
            else
            {
                // Ids are reused with other labels in the admin list, so Id 1 means a different
                // status depending on which branch filled the picker.
                ArbitrationStatus.Items = new List<LookupValue>()
                {
                    new LookupValue{Name =  "All".Translate(), Id= -1 },
                    new LookupValue{Name =  "Attribution was done".Translate(), Id = 0 },
                    new LookupValue{Name = "The arbitration form has been saved and has not been submitted".Translate(), Id =1 },
                    new LookupValue{Name= "Arbitration done".Translate(), Id =2}
                };
            }
        }

        async void Advanced_Search_Clicked(System.Object sender, System.EventArgs e)
        {
            // The advanced page gets this page's BindingContext, so both pages read and write the
            // same search criteria object.
            await SharedStatuses.NavigationService.PushAsync(new AdvancedSearchCriteriaView { BindingContext = this.BindingContext });
        }
    }
}
