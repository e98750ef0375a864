/*
 * Builds, in code, the list cell that shows one ordered wish: a numbered badge, the wish's name,
 * move-up and move-down buttons, and a card around them that can be tapped. Sizes, margins and
 * radii come from the project's markup extensions, each evaluated once while the cell is built.
 * Text and command parameters bind to the cell's own binding context, the wish item. Commands are
 * resolved on the enclosing view's BindingContext through root.ThisView, so root has to be set
 * before a cell is built.
 */
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
	public partial class _Wishes : Grid
	{
		/// <summary>
		/// Creates the cells for the wish list; LoadDataTemplate returns a new ViewCell on each
		/// call.
		/// </summary>
		private sealed class WishCellTemplate
		{
			/// <summary>
			/// Gives the bindings their command source; it is dereferenced while building, so a
			/// null here throws before any cell is made.
			/// </summary>
			internal _Wishes root;

			/// <summary>
			/// Evaluates a markup extension outside XAML by passing null as the service provider; T
			/// must be the exact type the extension returns, because a boxed value type cannot be
			/// unboxed to a different type.
			/// </summary>
			private static T Provide<T>(IMarkupExtension extension)
			{
				return (T)extension.ProvideValue(null);
			}

			internal object LoadDataTemplate()
			{
				TimberLabel orderLabel = new TimberLabel()
				{
					BackgroundColor = Color.FromHex("#ABB1C3"),
					CornerRadius = Provide<int>(new SizeIntExtension() { Value = 15 }),
					FontAttributes = FontAttributes.Bold,
					FontSize = Provide<double>(new SizeExtension() { Value = 17d }),
					HeightRequest = Provide<double>(new SizeExtension() { Value = 30d }),
					HorizontalTextAlignment = TextAlignment.Center,
					MinimumHeightRequest = Provide<double>(new SizeExtension() { Value = 30d }),
					MinimumWidthRequest = Provide<double>(new SizeExtension() { Value = 30d }),
					TextColor = Color.White,
					VerticalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center,
					WidthRequest = Provide<double>(new SizeExtension() { Value = 30d })
				};
				// No Source is set, so this binds to the row item's Order value.
				orderLabel.SetBinding(Label.TextProperty, new Binding()
				{
					Path = "Order"
				});

				Label nameLabel = new Label()
				{
					Margin = Provide<Thickness>(new ThicknessExtension() { Value = "10,0" }),
					FontSize = Provide<double>(new SizeExtension() { Value = 14d }),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HorizontalTextAlignment = TextAlignment.Start,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center
				};
				nameLabel.SetBinding(Label.TextProperty, new Binding()
				{
					Path = "Name"
				});

				Button moveUpButton = new Button()
				{
					Padding = Provide<Thickness>(new ThicknessExtension() { Value = "0" }),
					BackgroundColor = Color.White,
					CornerRadius = Provide<int>(new SizeIntExtension() { Value = 15 }),
					FontAttributes = FontAttributes.Bold,
					FontSize = Provide<double>(new SizeExtension() { Value = 15d }),
					HeightRequest = Provide<double>(new SizeExtension() { Value = 30d }),
					Text = "ᐱ",
					TextColor = Color.RoyalBlue,
					VerticalOptions = LayoutOptions.Center,
					WidthRequest = Provide<double>(new SizeExtension() { Value = 30d })
				};
				// Source points at the enclosing view, so the command comes from the page-level
				// BindingContext and not from the row item.
				moveUpButton.SetBinding(Button.CommandProperty, new Binding()
				{
					Source = root.ThisView,
					Path = "BindingContext.MoveUpCommand"
				});
				// Path "." passes the row item itself, so the command knows which wish to move.
				moveUpButton.SetBinding(Button.CommandParameterProperty, new Binding()
				{
					Path = "."
				});

				Button moveDownButton = new Button()
				{
					Padding = Provide<Thickness>(new ThicknessExtension() { Value = "0" }),
					BackgroundColor = Color.White,
					CornerRadius = Provide<int>(new SizeIntExtension() { Value = 15 }),
					FontAttributes = FontAttributes.Bold,
					FontSize = Provide<double>(new SizeExtension() { Value = 15d }),
					HeightRequest = Provide<double>(new SizeExtension() { Value = 30d }),
					Text = "ᐯ",
					TextColor = Color.RoyalBlue,
					VerticalOptions = LayoutOptions.Center,
					WidthRequest = Provide<double>(new SizeExtension() { Value = 30d })
				};
				moveDownButton.SetBinding(Button.CommandProperty, new Binding()
				{
					Source = root.ThisView,
					Path = "BindingContext.MoveDownCommand"
				});
				moveDownButton.SetBinding(Button.CommandParameterProperty, new Binding()
				{
					Path = "."
				});

				MaterialCard card = new MaterialCard()
				{
					Margin = Provide<Thickness>(new ThicknessExtension() { Value = "20,5" }),
					Padding = Provide<Thickness>(new ThicknessExtension() { Value = "10,3,5,3" }),
					BackgroundColor = Color.White,
					CornerRadius = Provide<float>(new SizeFloatExtension() { Value = 10f }),
					Elevation = 8,
					IsClickable = true,
					Content = new StackLayout()
					{
						Padding = Provide<Thickness>(new ThicknessExtension() { Value = "0" }),
						Orientation = StackOrientation.Horizontal,
						Spacing = 0,
						Children =
						{
							orderLabel,
							nameLabel,
							moveUpButton,
							moveDownButton
						}
					}
				};
				// Tapping the card anywhere sends the same row item to MoveBackToListCommand.
				card.SetBinding(MaterialCard.ClickCommandProperty, new Binding()
				{
					Source = root.ThisView,
					Path = "BindingContext.MoveBackToListCommand"
				});
				card.SetBinding(MaterialCard.ClickCommandParameterProperty, new Binding()
				{
					Path = "."
				});

				// The card is wrapped in a ViewCell because this is the type the cell template
				// returns.
				ViewCell cell = new ViewCell();
				cell.View = card;
				return cell;
			}
		}
	}
}
