/*
 * A Xamarin.Forms content view that loads its compiled XAML layout when it is constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddProjectPlan : ContentView
    {
        public _AddProjectPlan() {
            // Exceptions from loading are discarded, so construction still returns, possibly with
            // an incomplete layout.
            try {
                InitializeComponent();
            }
            catch (Exception) {
                //ignore
            }
        }
    }
}
