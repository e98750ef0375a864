/*
 * Landing panel for the follow-up profile sections, with one button each for professional skills,
 * activities and follow-up education. Each click builds a new section view and hands it to
 * CompleteProfileTabsContainer.NavigateToView.
 */
using System;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.CompleteProfile.Followups.Activities;
using RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation;
using RenbeBex.Views.CompleteProfile.Followups.ProfessionalSkills;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FollowUpLanding : StackLayout
    {
        public _FollowUpLanding()
        {
            // Must run before the handlers are attached, because the buttons are created from the
            // XAML here.
            InitializeComponent();

            ProfessionalSkillsButton.Clicked += OpenProfessionalSkills;
            ActivitiesButton.Clicked += OpenActivities;
            FollowUpEducationButton.Clicked += OpenFollowUpEducation;
        }

        /// <summary>
        /// Each click builds a new view instance, so no state carries over between visits.
        /// </summary>
        async void OpenProfessionalSkills(object sender, EventArgs e)
            => await CompleteProfileTabsContainer.NavigateToView(new _ProfessionalSkills(), 0, 0, false);

        async void OpenActivities(object sender, EventArgs e)
            => await CompleteProfileTabsContainer.NavigateToView(new _ActivitiesList(), 0, 0, false);

        async void OpenFollowUpEducation(object sender, EventArgs e)
            => await CompleteProfileTabsContainer.NavigateToView(new _FollowUpEducation(), 0, 0, false);
    }
}
