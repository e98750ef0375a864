/*
 * Lays out a labelled value as a stack layout with two bindable string properties, LabelText and
 * ValueText, that default to null and bind two-way. The wrapper properties read and write the
 * bindable-property store, so data bindings and direct assignment share one value.
 */
using System;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public partial class KeyValueControlBigText : StackLayout
    {

        /// <summary>
        /// TwoWay means a value set on the control is pushed back to the bound source by default.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
            propertyName: "LabelText",
            returnType: typeof(string),
            declaringType: typeof(KeyValueControl),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ValueTextProperty = BindableProperty.Create(
            propertyName: "ValueText",
            returnType: typeof(string),
            declaringType: typeof(KeyValueControl),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay);

        public KeyValueControlBigText()
        {
            try
            {
                // Loads the control's XAML-defined content.
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        public string LabelText
        {
            // Returns null until a value is set, because the default is null.
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public string ValueText
        {
            get { return (string)GetValue(ValueTextProperty); }
            set { SetValue(ValueTextProperty, value); }
        }

    }
}
