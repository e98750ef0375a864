/*
 * Code-behind for a page that shows a paid course's details, taking its view model through the
 * constructor; the appearing override and both binding-context-changed handlers do no work.
 */
using System;
using RenbeBex.Helpers;
using RenbeBex.ViewModels.Training;
using PubSub;
using SlideOverKit;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Views.Training.CourseDetails
{
    public partial class ViewMyCourseDetails : ContentPage
    {
        public ViewMyCourseDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BindingContext is assigned before InitializeComponent, so the XAML bindings resolve
        /// against the view model as they are built; any exception is only written to the console.
        /// </summary>
        public ViewMyCourseDetails(CourseDetailsWithPaymentViewModel viewModel)
        {
            try
            {
                BindingContext = viewModel;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        protected override void OnAppearing()
        {
        }


        private void ListActions_BindingContextChanged(object sender, EventArgs e)
        {
        }

        private void GradientButton_BindingContextChanged(object sender, EventArgs e)
        {
            // The sender must be a GradientButton, or the cast throws InvalidCastException.
            var context = ((CustomRender.GradientButton)sender).BindingContext;
        }
    }
}
