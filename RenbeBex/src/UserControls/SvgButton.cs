using System.Windows.Input;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>An SVG icon (SvgImageName) that runs TappedCommand with CommandParameter when tapped.</summary>
    public class SvgButton : ContentView
    {
        public static readonly BindableProperty SvgImageNameProperty =
            BindableProperty.Create(nameof(SvgImageName), typeof(string), typeof(SvgButton), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SvgButton)b).Image.Source = SvgResourceImageExtension.GetValue((string)n));

        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(SvgButton), null, BindingMode.TwoWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SvgButton), null, BindingMode.TwoWay);

        public static readonly BindableProperty TouchColorProperty =
            BindableProperty.Create(nameof(TouchColor), typeof(Color), typeof(SvgButton), Color.Gray, BindingMode.TwoWay);

        /// <summary>
        /// Protected so subclasses can size or restyle the icon.
        /// </summary>
        protected readonly Image Image;

        public SvgButton()
        {
            Image = new Image { Aspect = Aspect.AspectFit };
            Content = Image;
            // Subclasses set TappedCommand, as InfoAlertButton does, rather than adding their own
            // tap handling.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public string SvgImageName
        {
            get => (string)GetValue(SvgImageNameProperty);
            set => SetValue(SvgImageNameProperty, value);
        }

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public Color TouchColor
        {
            get => (Color)GetValue(TouchColorProperty);
            set => SetValue(TouchColorProperty, value);
        }

        private void OnTapped()
        {
            // "== true" treats a null command as not executable, so a tap without a command does
            // nothing.
            if (IsEnabled && TappedCommand?.CanExecute(CommandParameter) == true)
                TappedCommand.Execute(CommandParameter);
        }
    }
}
