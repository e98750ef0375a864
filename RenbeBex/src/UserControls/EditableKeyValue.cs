using System;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// A caption (LabelText, with * when required) over an entry whose text is ValueText; the
    /// entry's border is BorderColor and IsLastKeyValue drops the separator under it.
    /// </summary>
    public class EditableKeyValue : StackLayout
    {
        /// <summary>
        /// Both LabelText and IsRequired rebuild the caption, so setting them in either order gives
        /// the same text.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(EditableKeyValue),
                propertyChanged: (b, o, n) => ((EditableKeyValue)b).SetCaption());

        public static readonly BindableProperty ValueTextProperty =
            BindableProperty.Create(nameof(ValueText), typeof(string), typeof(EditableKeyValue), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(EditableKeyValue));

        public static readonly BindableProperty KeyboardProperty =
            BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(EditableKeyValue), Keyboard.Default);

        public static readonly BindableProperty InputTypeProperty =
            BindableProperty.Create(nameof(InputType), typeof(InputType), typeof(EditableKeyValue), InputType.None);

        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(EditableKeyValue), int.MaxValue);

        public static readonly BindableProperty IsRequiredProperty =
            BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(EditableKeyValue), false,
                propertyChanged: (b, o, n) => ((EditableKeyValue)b).SetCaption());

        /// <summary>
        /// With the default of false the separator stays visible, because the callback runs only
        /// when the value changes.
        /// </summary>
        public static readonly BindableProperty IsLastKeyValueProperty =
            BindableProperty.Create(nameof(IsLastKeyValue), typeof(bool), typeof(EditableKeyValue), false,
                propertyChanged: (b, o, n) => ((EditableKeyValue)b)._separator.IsVisible = !(bool)n);

        /// <summary>
        /// This default reaches the field through the binding in CreateEntry, so it needs no change
        /// callback.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(EditableKeyValue), Color.FromHex("#dee2e6"));

        private readonly Label _caption;
        private readonly BoxView _separator;

        public EditableKeyValue()
        {
            Spacing = 5;
            _caption = new Label { FontSize = SizeExtension.GetValue(12), TextColor = Color.RoyalBlue };
            // CreateEntry is virtual and called from this constructor, so an override runs before
            // the derived constructor's body.
            Entry = CreateEntry();
            // The event is raised again with this control as sender, so handlers never see the
            // inner field.
            Entry.TextChanged += (sender, e) => TextChanged?.Invoke(this, e);
            // With a height of 0 and no colour, the separator only adds its 5-unit top and bottom
            // margins as space.
            _separator = new BoxView { HeightRequest = 0, Margin = new Thickness(0, 5), Color = Color.Transparent };
            Children.Add(_caption);
            Children.Add(Entry);
            Children.Add(_separator);
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>The field the value is typed in.</summary>
        protected InputView Entry { get; }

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

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public InputType InputType
        {
            get => (InputType)GetValue(InputTypeProperty);
            set => SetValue(InputTypeProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public bool IsLastKeyValue
        {
            get => (bool)GetValue(IsLastKeyValueProperty);
            set => SetValue(IsLastKeyValueProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        protected virtual InputView CreateEntry()
        {
            var entry = new EnhancedEntry();
            // Every binding names this control as its source, so none of them depend on
            // BindingContext.
            entry.SetBinding(EnhancedEntry.BorderColorProperty, new Binding(nameof(BorderColor), source: this));
            entry.SetBinding(EnhancedEntry.InputTypeProperty, new Binding(nameof(InputType), source: this));
            entry.SetBinding(Xamarin.Forms.Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            Bind(entry, Xamarin.Forms.Entry.TextProperty);
            return entry;
        }

        protected void Bind(InputView view, BindableProperty textProperty)
        {
            // Only ValueText flows both ways; Keyboard and MaxLength flow from the control into
            // the field.
            view.SetBinding(textProperty, new Binding(nameof(ValueText), BindingMode.TwoWay, source: this));
            view.SetBinding(InputView.KeyboardProperty, new Binding(nameof(Keyboard), source: this));
            // MaxLength defaults to int.MaxValue, which sets no practical limit.
            view.SetBinding(InputView.MaxLengthProperty, new Binding(nameof(MaxLength), source: this));
        }

        /// <summary>
        /// When LabelText is null and the field is required, the caption reads just " *".
        /// </summary>
        private void SetCaption() => _caption.Text = IsRequired ? LabelText + " *" : LabelText;
    }

    /// <summary>EditableKeyValue with a multi-line field.</summary>
    public class EditableKeyValueBigText : EditableKeyValue
    {
        /// <summary>
        /// The editor gets no BorderColor or InputType binding, so those two properties do nothing
        /// in the multi-line form.
        /// </summary>
        protected override InputView CreateEntry()
        {
            var editor = new EditorEntry { HeightRequest = SizeExtension.GetValue(120) };
            editor.SetBinding(Editor.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            Bind(editor, Editor.TextProperty);
            return editor;
        }
    }

    /// <summary>EditableKeyValue as used in list rows.</summary>
    public class ListEditableKeyValue : EditableKeyValue
    {
    }
}
