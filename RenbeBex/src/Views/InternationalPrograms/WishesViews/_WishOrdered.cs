using System.Collections.Generic;
using RenbeBex.Helpers;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    /// <summary>The state of a ranked wish's cell.</summary>
    public enum EWishState
    {
        Unselected
    }
}

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    /// <summary>A ranked wish in _Wishes: its order and name, move up/down, tap to send it back to the
    /// unranked list (the commands of ThisView's view model).</summary>
    public class _WishOrdered : ViewCell
    {
        /// <summary>
        /// Build runs each time ThisView changes. The cell has no View until ThisView is set, and
        /// the command bindings use ThisView as it is at that moment.
        /// </summary>
        public static readonly BindableProperty ThisViewProperty = BindableProperty.Create(nameof(ThisView), typeof(View), typeof(_WishOrdered),
            propertyChanged: (b, o, n) => ((_WishOrdered)b).Build());
        public static readonly BindableProperty SeparatorProperty = BindableProperty.Create(nameof(Separator), typeof(Style), typeof(_WishOrdered));
        public static readonly BindableProperty StateProperty = BindableProperty.Create(nameof(State), typeof(EWishState), typeof(_WishOrdered), EWishState.Unselected);

        public View ThisView { get => (View)GetValue(ThisViewProperty); set => SetValue(ThisViewProperty, value); }
        public Style Separator { get => (Style)GetValue(SeparatorProperty); set => SetValue(SeparatorProperty, value); }
        public EWishState State { get => (EWishState)GetValue(StateProperty); set => SetValue(StateProperty, value); }
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

        private void Build()
        {
            var order = new Label { WidthRequest = 30, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold };
            order.SetBinding(Label.TextProperty, "Order");
            var name = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalTextAlignment = TextAlignment.Center };
            name.SetBinding(Label.TextProperty, "Name");
            // The command comes from ThisView's BindingContext, not the cell's. The cell's own
            // BindingContext, the wish, is passed as the parameter.
            name.SetBinding(XamEffects.Commands.TapProperty, new Binding("BindingContext.MoveBackToListCommand", source: ThisView));
            name.SetBinding(XamEffects.Commands.TapParameterProperty, new Binding("."));
            View = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { order, name, Arrow("ᐱ", "MoveUpCommand"), Arrow("ᐯ", "MoveDownCommand") } };
        }

        /// <summary>
        /// Makes a 30-wide arrow button bound the same way: the named command on ThisView's
        /// BindingContext, with the wish as its parameter.
        /// </summary>
        private Button Arrow(string text, string command)
        {
            var button = new Button { Text = text, WidthRequest = 30 };
            button.SetBinding(Button.CommandProperty, new Binding("BindingContext." + command, source: ThisView));
            button.SetBinding(Button.CommandParameterProperty, new Binding("."));
            return button;
        }
    }
}
