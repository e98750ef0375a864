using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    /// <summary>
    /// Base of the field validators: a change of FireIndicator (the view model's
    /// ValidationIndicator) runs Validate, and each change of IsValid (bound back to the model)
    /// runs IsValidChanged, which marks the field.
    /// </summary>
    public abstract class ValidationBehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehaviorBase<T>), true, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((ValidationBehaviorBase<T>)b).IsValidChanged());

        public static readonly BindableProperty FireIndicatorProperty =
            BindableProperty.Create(nameof(FireIndicator), typeof(int), typeof(ValidationBehaviorBase<T>), 0,
                propertyChanged: (b, o, n) => ((ValidationBehaviorBase<T>)b).Validate());

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        public int FireIndicator
        {
            get => (int)GetValue(FireIndicatorProperty);
            set => SetValue(FireIndicatorProperty, value);
        }

        protected abstract void IsValidChanged();

        protected abstract void Validate();
    }
}
