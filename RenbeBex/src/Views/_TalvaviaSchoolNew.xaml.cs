/*
 * A reusable view exposing four boolean options as bindable properties, each defaulting to false,
 * so a hosting page can set them from XAML or bindings. Each CLR property only forwards to
 * GetValue and SetValue, keeping the value in the bindable property store.
 */
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using PubSub;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TalvaviaSchoolNew : ContentView
    {
        /// <summary>
        /// Registered under nameof so the binding name always matches the CLR wrapper.
        /// </summary>
        public static readonly BindableProperty AskForClassProperty =
              BindableProperty.Create(nameof(AskForClass), typeof(bool), typeof(_TalvaviaSchoolNew), false);

        public bool AskForClass
        {
            // The cast holds because the property is typed bool with a false default.
            get { return (bool)GetValue(AskForClassProperty); }
            set { SetValue(AskForClassProperty, value); }
        }

        public static readonly BindableProperty ShowSchoolEnglishNameProperty =
           BindableProperty.Create(nameof(ShowSchoolEnglishName), typeof(bool), typeof(_TalvaviaSchoolNew), false);

        public bool ShowSchoolEnglishName
        {
            get { return (bool)GetValue(ShowSchoolEnglishNameProperty); }
            set { SetValue(ShowSchoolEnglishNameProperty, value); }
        }

        public static readonly BindableProperty ShowSchoolTypeProperty =
           BindableProperty.Create(nameof(ShowSchoolType), typeof(bool), typeof(_TalvaviaSchoolNew), false);

        public bool ShowSchoolType
        {
            get { return (bool)GetValue(ShowSchoolTypeProperty); }
            set { SetValue(ShowSchoolTypeProperty, value); }
        }
        /// <summary>
        /// Separate from the inherited IsEnabled; setting one never changes the other.
        /// </summary>
        public static readonly BindableProperty IsEnabeledProperty =
           BindableProperty.Create(nameof(IsEnabeled), typeof(bool), typeof(_TalvaviaSchoolNew), false);

        public bool IsEnabeled
        {
            get { return (bool)GetValue(IsEnabeledProperty); }
            set { SetValue(IsEnabeledProperty, value); }
        }



        public _TalvaviaSchoolNew()
        {
            // Builds the children declared in the compiled XAML layout.
            InitializeComponent();
        }




    }
}
