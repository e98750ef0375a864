/*
 * Defines a StackLayout-based key/value row whose look is set through bindable properties: label
 * and value text, their colors, a value size, a flow direction and a last-row flag. Each CLR
 * property reads and writes its own BindableProperty, so bindings and code share one stored value.
 * Only IsLastKeyValue has a change callback, which reaches the instance method that hides the
 * element named Line.
 */
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeyValueControl : StackLayout
    {
        /// <summary>
        /// Every property here defaults to two-way binding, so a bound source receives any value
        /// set on the control.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(KeyValueControl), null, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty ValueTextProperty = BindableProperty.Create(nameof(ValueText), typeof(string), typeof(KeyValueControl), null, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty LabelColorProperty = BindableProperty.Create(nameof(LabelColor), typeof(Color), typeof(KeyValueControl), Color.RoyalBlue, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty ValueColorProperty = BindableProperty.Create(nameof(ValueColor), typeof(Color), typeof(KeyValueControl), Color.Gray, BindingMode.TwoWay, null, null);

        /// <summary>
        /// This default is computed once, when the type is initialized, by passing 14 through
        /// SizeIntExtension.GetValue.
        /// </summary>
        public static readonly BindableProperty ValueSizeProperty = BindableProperty.Create(nameof(ValueSize), typeof(int), typeof(KeyValueControl), MarkupExtension.SizeIntExtension.GetValue(14), BindingMode.TwoWay, null, null);

        /// <summary>
        /// Defaults to right-to-left unless a caller or binding sets it.
        /// </summary>
        public static readonly BindableProperty CtrlFlowDirectionProperty = BindableProperty.Create(nameof(CtrlFlowDirection), typeof(FlowDirection), typeof(KeyValueControl), FlowDirection.RightToLeft, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty IsLastKeyValueProperty = BindableProperty.Create(propertyName: nameof(IsLastKeyValue), returnType: typeof(bool), declaringType: typeof(KeyValueControl), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: OnLastKeyValueChanged);

        public KeyValueControl()
        {
            // Loads the XAML markup and fills named fields such as Line, which LastKeyValueChanged
            // uses.
            InitializeComponent();
        }

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }

        public Color LabelColor
        {
            get => (Color)GetValue(LabelColorProperty);
            set => SetValue(LabelColorProperty, value);
        }

        public Color ValueColor
        {
            get => (Color)GetValue(ValueColorProperty);
            set => SetValue(ValueColorProperty, value);
        }

        public int ValueSize
        {
            get => (int)GetValue(ValueSizeProperty);
            // The setter passes the value through SizeIntExtension.GetValue before storing it;
            // bindings and styles call SetValue directly and skip this setter, so only assignments
            // made in code go through that step.
            set => SetValue(ValueSizeProperty, SizeIntExtension.GetValue(value));
        }

        public FlowDirection CtrlFlowDirection
        {
            get => (FlowDirection)GetValue(CtrlFlowDirectionProperty);
            set => SetValue(CtrlFlowDirectionProperty, value);
        }

        public bool IsLastKeyValue
        {
            get => (bool)GetValue(IsLastKeyValueProperty);
            set => SetValue(IsLastKeyValueProperty, value);
        }

        /// <summary>
        /// Property changed callback
        /// </summary>
        /// <param name="bindable">Bindable object</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        private static void OnLastKeyValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as KeyValueControl)?.LastKeyValueChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Reached only through OnLastKeyValueChanged, which runs after the value changes; the bool
        /// casts hold because the property is declared as bool.
        /// </summary>
        private void LastKeyValueChanged(bool oldValue, bool newValue)
        {
            // Only true has an effect: false leaves Line as it is, so clearing the flag later does
            // not bring back the line's color or margin.
            if (newValue)
            {
                // Transparent hides the line while it keeps its place in the layout, and the zero
                // margin removes the spacing around it.
                Line.Color = Color.Transparent;
                Line.Margin = new Thickness(0, 0, 0, 0);
            }
        }
    }
}
