using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// ListKeyValueSelection that can be required and disabled (IsCustomEnabled), with a border
    /// that its validation behavior colours.
    /// </summary>
    public class KeyValueSelection : ListKeyValueSelection
    {
        public static readonly BindableProperty IsRequiredProperty =
            BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(KeyValueSelection), false);

        /// <summary>
        /// IsEnabled follows only changes of IsCustomEnabled. The default true is never pushed,
        /// because a default value raises no propertyChanged. A value set on IsEnabled directly
        /// lasts only until IsCustomEnabled next changes.
        /// </summary>
        public static readonly BindableProperty IsCustomEnabledProperty =
            BindableProperty.Create(nameof(IsCustomEnabled), typeof(bool), typeof(KeyValueSelection), true,
                propertyChanged: (b, o, n) => ((KeyValueSelection)b).IsEnabled = (bool)n);

        /// <summary>
        /// The colour goes to the element named "Line" in this control's name scope, which must
        /// exist, or the lookup yields null. The default colour raises no callback, so it is not
        /// applied here.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(KeyValueSelection), Color.FromHex("#dee2e6"),
                propertyChanged: (b, o, n) => ((KeyValueSelection)b).FindByName<BoxView>("Line").Color = (Color)n);

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public bool IsCustomEnabled
        {
            get => (bool)GetValue(IsCustomEnabledProperty);
            set => SetValue(IsCustomEnabledProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
