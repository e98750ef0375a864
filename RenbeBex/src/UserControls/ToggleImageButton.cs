using System.Windows.Input;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// An image that shows StateImageOne while unchecked and StateImageTwo while checked; a tap
    /// flips IsChecked and runs TapCommand with CommandParameter.
    /// </summary>
    public class ToggleImageButton : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(ToggleImageButton), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((ToggleImageButton)b).SetImage());

        /// <summary>
        /// Both image defaults raise no propertyChanged, which is why the constructor calls
        /// SetImage itself.
        /// </summary>
        public static readonly BindableProperty StateImageOneProperty =
            BindableProperty.Create(nameof(StateImageOne), typeof(string), typeof(ToggleImageButton), "checkbox_unchecked",
                propertyChanged: (b, o, n) => ((ToggleImageButton)b).SetImage());

        public static readonly BindableProperty StateImageTwoProperty =
            BindableProperty.Create(nameof(StateImageTwo), typeof(string), typeof(ToggleImageButton), "checkbox_checked",
                propertyChanged: (b, o, n) => ((ToggleImageButton)b).SetImage());

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(ToggleImageButton));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ToggleImageButton));

        private readonly Image _image = new Image { Aspect = Aspect.AspectFit };

        public ToggleImageButton()
        {
            Content = _image;
            // Shows the default unchecked image; without this call the image stays empty until a
            // property changes.
            SetImage();
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string StateImageOne
        {
            get => (string)GetValue(StateImageOneProperty);
            set => SetValue(StateImageOneProperty, value);
        }

        public string StateImageTwo
        {
            get => (string)GetValue(StateImageTwoProperty);
            set => SetValue(StateImageTwoProperty, value);
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        private void SetImage() => _image.Source = SvgResourceImageExtension.GetValue(IsChecked ? StateImageTwo : StateImageOne);

        private void OnTapped()
        {
            // A disabled button neither flips nor runs the command.
            if (!IsEnabled) return;
            // The flip comes first, so the command sees the new IsChecked. It also happens when
            // the command is missing or cannot execute.
            IsChecked = !IsChecked;
            if (TapCommand?.CanExecute(CommandParameter) == true) TapCommand.Execute(CommandParameter);
        }
    }
}
