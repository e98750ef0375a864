/*
 * Loads the compiled XAML view and, each time its binding context becomes an IbdaRegistrationVm
 * whose StudentData is null, gives that view model a new StudentData.
 */
using System;
using System.CodeDom.Compiler;
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _StudentData
    {
        public _StudentData()
        {
            try
            {
                InitializeComponent();

                // The handler runs on every binding context change, and existing StudentData is
                // never replaced.
                BindingContextChanged += (o, e) =>
                {
                    if (BindingContext is IbdaRegistrationVm vm && vm.StudentData == null)
                    {
                        vm.StudentData = new RenbeBex.ViewModels.Ibda.StudentData();
                    }
                };
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Rethrows after logging, so a failed InitializeComponent still stops
                // construction.
                throw;
            }
        }
    }
}
