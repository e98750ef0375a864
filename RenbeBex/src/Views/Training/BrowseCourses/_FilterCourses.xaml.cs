/*
 * Filter panel for browsing courses that reads its view model from the binding context, loads
 * initial data after building its XAML, and reloads agencies or programs when a picker changes
 * selection.
 */
using RenbeBex.ViewModels.Training;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FilterCourses : StackLayout
    {
        public _FilterCourses()
        {
            InitializeComponent();

            // The binding context may not be set yet at construction, so the initial load is
            // skipped then.
            if (ViewModel != null)
            {
                ViewModel.LoadInitials();
            }
        }

        /// <summary>
        /// A non-null binding context of another type throws InvalidCastException here.
        /// </summary>
        private TrainingViewCoursesVm ViewModel { get => ((TrainingViewCoursesVm)this.BindingContext); }

        private async void ItemPicker_SelectedItemChanged()
        {
            await ViewModel.LoadAgenciesAsync();
        }

        private async void AttendenceType_SelectedItemChanged()
        {
            await ViewModel.LoadProgramsAsync();
        }
    }
}
