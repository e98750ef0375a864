/*
 * Code-behind for a Xamarin.Forms view that passes a course-details tap to its binding context's
 * MoveToNext command.
 */
using RenbeBex.ViewModels.Training;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CoursesListForAllocation : ContentView
    {
        public _CoursesListForAllocation()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Runs MoveToNext with a null parameter; does nothing if BindingContext isn't a
        /// NavigableVm.
        /// </summary>
        private void ShowCourseDetails(object sender, EventArgs e)
        {
            (BindingContext as ViewModels.NavigableVm)?.MoveToNext.Execute(null);
        }
    }
}
