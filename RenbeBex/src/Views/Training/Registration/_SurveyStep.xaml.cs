/*
 * Builds a Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
namespace RenbeBex.Views.Training.Registration
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveyStep : ContentView
    {
        public _SurveyStep()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace of any XAML load failure.
                throw;
            }
        }
    }
}
