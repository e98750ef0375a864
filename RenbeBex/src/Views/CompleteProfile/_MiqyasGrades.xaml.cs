/*
 * Lays out a StackLayout whose bindings read from the view model given to the constructor, and
 * builds a data template in code for program registration. Each templated item shows an image
 * inside a clickable card, and tapping the card runs a shared open-program command with that
 * item's URL.
 */
using RenbeBex.Views.Qiyas;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile{
	public partial class _MiqyasGrades : StackLayout{
		public _MiqyasGrades(_MiqyasGradesViewModel vm) {
			InitializeComponent();
			// Set after InitializeComponent so the XAML bindings resolve against the supplied view
			// model.
			BindingContext = vm;
		}

		private DataTemplate CreateProgramRegisterButtonTemplate() {
			return new DataTemplate(() => {
				var card = new RenbeBex.CustomRender.MaterialCard();
				card.Margin = (Thickness)new RenbeBex.MarkupExtension.ThicknessExtension { Value = "20,8" }.ProvideValue(null);
				card.BackgroundColor = Color.White;
				// The command is read through ThisView's BindingContext because each card's own
				// context is a list item. The item's RegisterButtonNavigationUrl is passed as the
				// parameter.
				card.SetBinding(RenbeBex.CustomRender.MaterialCard.ClickCommandProperty, new Binding("BindingContext.OpenProgramUriCommand", source: ThisView));
				card.SetBinding(RenbeBex.CustomRender.MaterialCard.ClickCommandParameterProperty, "RegisterButtonNavigationUrl");
				card.CornerRadius = (float)new RenbeBex.MarkupExtension.SizeFloatExtension { Value = 5f }.ProvideValue(null);
				card.SetValue(RenbeBex.CustomRender.MaterialCard.ElevationProperty, 8);
				card.HeightRequest = 100;
				card.SetValue(RenbeBex.CustomRender.MaterialCard.IsClickableProperty, true);
				card.WidthRequest = 150;

				var image = new Image();
				image.Aspect = Aspect.AspectFit;
				// The image source binds to the item's RegisterButtonText value.
				image.SetBinding(Image.SourceProperty, "RegisterButtonText");
				image.WidthRequest = 100;

				card.Content = image;
				return card;
			});
		}
	}
}
