/*
 * Content view whose constructor loads its compiled XAML markup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddProjectEvaluationSurvey : ContentView
    {
        public _AddProjectEvaluationSurvey()
        {
            // Any exception from loading the markup is caught and dropped, so construction still
            // completes.
            try
            {
                InitializeComponent();
            }catch (Exception) { }
        }
    }
}
