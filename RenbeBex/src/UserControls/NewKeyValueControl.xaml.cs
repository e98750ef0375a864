/*
 * A Xamarin.Forms Grid that pairs a key text with a value text, each held as a bindable string
 * property so its compiled XAML layout and outside pages can bind to them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Runtime.CompilerServices;

using SQLite;

using Newtonsoft.Json;
using System.Resources;







using Rg.Plugins.Popup.Extensions;



using Newtonsoft.Json;


using FluentValidation;
using Acr.UserDialogs;

namespace RenbeBex.UserControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewKeyValueControl : Grid
	{
		public NewKeyValueControl ()
		{
			// Builds the child views declared in the XAML, so it must run before any of them are
			// used.
			InitializeComponent ();
		}

        public static readonly BindableProperty KeyTextProperty =
BindableProperty.Create("KeyText", typeof(string), typeof(KeyValueControl));
        /// <summary>
        /// Bindings and styles call SetValue directly, so any logic added to this setter would be
        /// skipped.
        /// </summary>
        public string KeyText
        {
            get { return (string)GetValue(KeyTextProperty); }
            set { SetValue(KeyTextProperty, value); }
        }


        /// <summary>
        /// No default value is given, so ValueText reads as null until something sets it.
        /// </summary>
        public static readonly BindableProperty ValueTextProperty =
BindableProperty.Create("ValueText", typeof(string), typeof(KeyValueControl));
        public string ValueText
        {
            get { return (string)GetValue(ValueTextProperty); }
            set { SetValue(ValueTextProperty, value); }
        }
    }
}
