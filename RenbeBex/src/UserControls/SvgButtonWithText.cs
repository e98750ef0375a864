/*
 * Builds a tappable tile with an SVG icon above a small centered caption, and exposes bindable
 * properties that push their values into those two children and into XamEffects attached
 * properties. Every property follows one pattern: a static changed callback casts the bindable to
 * this type and forwards to an instance method, which copies the new value onto the icon, the
 * label, the touch color or the tap command. The command and its parameter are stored as separate
 * attached values on this layout. The command handler therefore re-applies the current parameter,
 * so the pair stays consistent whichever is set first.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using XamEffects;
using Lottie.Forms;
using FFImageLoading;

namespace RenbeBex.UserControls
{
    public class SvgButtonWithText : StackLayout
    {
        /// <summary>
        /// Icon child; it has no Source until SvgImageName first changes, because that property
        /// defaults to null.
        /// </summary>
        protected readonly FFImageLoading.Svg.Forms.SvgCachedImage SvgImage;
        /// <summary>
        /// Caption child; it starts with the placeholder "ButtonText", which stays until Text gets
        /// a non-null value, since Text defaults to null and assigning null again raises no change
        /// callback.
        /// </summary>
        protected readonly Label Label;

        public SvgButtonWithText()
        {
            Padding = MarkupExtension.ThicknessExtension.GetValue("5");
            WidthRequest = MarkupExtension.SizeExtension.GetValue(50);

            SvgImage = new FFImageLoading.Svg.Forms.SvgCachedImage()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = MarkupExtension.SizeExtension.GetValue(30),
                HeightRequest = MarkupExtension.SizeExtension.GetValue(30)
            };

            Label = new Label()
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "ButtonText",
                TextColor = Color.Gray,
                FontSize = MarkupExtension.SizeExtension.GetValue(10),
            };

            // The order of adding puts the icon above the label, because a StackLayout stacks
            // vertically by default.
            Children.Add(SvgImage);
            Children.Add(Label);
            // The ripple color is set directly because TouchColor defaults to Gray, and a bindable
            // property raises no change callback while it keeps its default, so
            // OnTouchColorChanged would never apply this initial value.
            TouchEffect.SetColor(this, Color.Gray);
        }

        #region CommandParameter
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(SvgButtonWithText), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnCommandParameterChanged);

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Like every static callback here, the as-cast with ?. makes the call a no-op for any
        /// other bindable type, and the instance method receives already-typed values.
        /// </summary>
        private static void OnCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.CommandParameterChanged(oldValue, newValue);
        }

        private void CommandParameterChanged(object oldValue, object newValue)
        {
            // Stores the value XamEffects hands to the tap command; oldValue is not used.
            Commands.SetTapParameter(this, newValue);
        }
        #endregion

        #region TappedCommand
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create("TappedCommand", typeof(ICommand), typeof(SvgButtonWithText), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTappedCommandChanged);

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        private static void OnTappedCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.TappedCommandChanged((ICommand)oldValue, (ICommand)newValue);
        }

        private void TappedCommandChanged(ICommand oldValue, ICommand newValue)
        {
            Commands.SetTap(this, newValue);
            // Re-applying the current parameter keeps command and parameter in step whichever is
            // bound first: if the parameter was set before the command, both end up attached after
            // this call.
            Commands.SetTapParameter(this, CommandParameter);
        }
        #endregion

        #region TouchColor
        public static readonly BindableProperty TouchColorProperty = BindableProperty.Create("TouchColor", typeof(Color), typeof(SvgButtonWithText), Color.Gray, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTouchColorChanged);

        public Color TouchColor
        {
            get { return (Color)GetValue(TouchColorProperty); }
            set { SetValue(TouchColorProperty, value); }
        }

        private static void OnTouchColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.TouchColorChanged((Color)oldValue, (Color)newValue);
        }

        private void TouchColorChanged(Color oldValue, Color newValue)
        {
            // The touch color applies to this whole layout, not only to the icon.
            TouchEffect.SetColor(this, newValue);
        }
        #endregion

        #region SvgImageName
        public static readonly BindableProperty SvgImageNameProperty = BindableProperty.Create("SvgImageName", typeof(string), typeof(SvgButtonWithText), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnSvgImageNameChanged);

        public string SvgImageName
        {
            get { return (string)GetValue(SvgImageNameProperty); }
            set { SetValue(SvgImageNameProperty, value); }
        }

        private static void OnSvgImageNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.SvgImageNameChanged((string)oldValue, (string)newValue);
        }

        private void SvgImageNameChanged(string oldValue, string newValue)
        {
            // Replaces the icon's source each time the name changes, resolving the name through
            // the markup-extension helper.
            SvgImage.Source = MarkupExtension.SvgResourceImageExtension.GetValue(newValue);
        }
        #endregion

        #region Text
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(SvgButtonWithText), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTextChanged);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.TextChanged((string)oldValue, (string)newValue);
        }

        private void TextChanged(string oldText, string newText)
        {
            // Mirrors Text into the caption; the icon and oldText are not involved.
            Label.Text = newText;
        }
        #endregion

        #region TextColor
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(SvgButtonWithText), Color.Gray, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTextColorChanged);

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SvgButtonWithText)?.TextColorChanged((Color)oldValue, (Color)newValue);
        }

        private void TextColorChanged(Color oldValue, Color newValue)
        {
            // Besides the color, this re-asserts the centered layout and alignment the constructor
            // already gave the label; TextColor's Gray default matches the label's initial color,
            // so no callback is needed at start.
            Label.TextColor = newValue;
            Label.HorizontalOptions = LayoutOptions.Center;
            Label.HorizontalTextAlignment = TextAlignment.Center;
        }
        #endregion
    }
}
