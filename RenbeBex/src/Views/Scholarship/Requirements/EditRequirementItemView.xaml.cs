/*
 * Chooses and embeds the editor control for one prerequisite: the constructor reads the
 * prerequisite's type id, creates the matching control, and places it in the page's content area,
 * passing along whether editing is allowed.
 */
using System;
using System.Timers;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Scholarship.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.UserControls;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Scholarship.Registration;
using RenbeBex.Views.Scholarship.Requirements;
using RenbeBex.Views.Service;
using RenbeBex.MarkupExtension;
using Path = System.IO.Path;

namespace RenbeBex.Views.Scholarship.Requirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditRequirementItemView : ContentPage
    {
        private Prerequisite _prerequisite;
        public EditRequirementItemView(Prerequisite prerequisite, bool isEditEnabled)
        {
            InitializeComponent();

            this._prerequisite = prerequisite;

            // With a null prerequisite, neither the title bar nor the content area is set.
            if (prerequisite != null)
            {
                TitleBar.Title = prerequisite.Title;

                // Ids 1 and 4 share one control. Any id outside 1 to 4 matches no case, so the
                // content area keeps whatever the XAML gave it.
                switch (prerequisite.Type.Id)
                {
                    case 1:  //Exam
                    case 4:  //Other
                        ContentArea.Content = new _ExamOrOther(prerequisite, isEditEnabled);
                        break;
                    case 2:  //Activity
                        ContentArea.Content = new _Activity(prerequisite, isEditEnabled);
                        break;
                    case 3:  //Admission
                        ContentArea.Content = new _UniversityAdmission(prerequisite, isEditEnabled);
                        break;
                }
            }
        }

        /// <summary>
        /// Only defers to the base class; nothing is awaited here.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
