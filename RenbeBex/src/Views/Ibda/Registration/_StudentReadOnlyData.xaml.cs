/*
 * Grid view built from compiled XAML; whenever its binding context becomes a registration view
 * model whose StudentData is null, it assigns that model a new StudentData.
 */
using RenbeBex.ViewModels.Ibda;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration {
    [XamlCompilationAttribute (XamlCompilationOptions.Compile)]
    public partial class _StudentReadOnlyData:Grid {
        public _StudentReadOnlyData ()
        {
            InitializeComponent ();

            BindingContextChanged += (object o, EventArgs e) =>
            {
                var v = BindingContext as IbdaRegistrationVm;
                // Any other binding context, including null, is left untouched, and existing
                // student data is never replaced.
                if (v != null && v.StudentData == null)
                    v.StudentData = new StudentData();
            };
        }
    }
}
