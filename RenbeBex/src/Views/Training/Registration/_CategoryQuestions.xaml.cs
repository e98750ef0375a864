/*
 * Builds a Grid from compiled XAML, writing any load exception to the console instead of letting
 * it escape the constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CategoryQuestions : Grid
    {
        public _CategoryQuestions()
        {
            try
            {
                InitializeComponent();
            }
           catch(Exception e)
            {
                // Construction still completes here, so the grid may lack content its markup
                // defines.
                Console.WriteLine(e);
            }
        }
    }
}
