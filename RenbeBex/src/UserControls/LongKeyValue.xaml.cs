/*
 * Shows a key and value pair whose text can be collapsed to one line or expanded, and exposes both
 * strings as two-way bindable properties. It also exposes a command that toggles the expanded
 * state, which lives in the EntireText label's MaxLines and the ActionButton icon.
 */
using System.Windows.Input;
using RenbeBex.MarkupExtension;
using Xamanimation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LongKeyValue : Grid
    {
        public LongKeyValue()
        {
            // Creates the named EntireText and ActionButton elements that the toggle command uses,
            // so it must run before that command executes.
            InitializeComponent();
        }


        /// <summary>
        /// TwoWay is the default mode, so bindings without an explicit mode also push changes back
        /// to their source.
        /// </summary>
        public static readonly BindableProperty KeyTextProperty =
            BindableProperty.Create(nameof(KeyText), typeof(string), typeof(KeyValueControl), default(string), BindingMode.TwoWay);

        public string KeyText
        {
            get => (string) GetValue(KeyTextProperty);
            set => SetValue(KeyTextProperty, value);
        }


        public static readonly BindableProperty ValueTextProperty =
            BindableProperty.Create(nameof(ValueText), typeof(string), typeof(KeyValueControl), default(string), BindingMode.TwoWay);

        public string ValueText
        {
            get => (string) GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }

        public ICommand ShowEntireText
        {
            get
            {
                // Each read builds a new Command. Nothing is kept in the command itself, because
                // the state is read from EntireText each time it runs.
                return new Command(parameter =>
                {
                    // Only 99 counts as expanded. Any other value, including the one set at
                    // start-up, counts as collapsed, so the first tap expands unless MaxLines
                    // already equals 99.
                    if (EntireText.MaxLines is 99)
                    {
                        EntireText.MaxLines = 1;
                        ActionButton.SvgImageName = "down";
                    }
                    else
                    {
                        EntireText.MaxLines = 99;
                        ActionButton.SvgImageName = "up";
                    }
                });
            }
        }
    }
}
