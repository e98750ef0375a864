/*
 * Builds the list cell for one exam entry: a white rounded card whose grid holds a title,
 * translated captions, the pass date and result, two tap-to-open links, and hidden update and
 * delete buttons. Each call to LoadDataTemplate creates a new view tree and connects it to the
 * item's BindingContext through bindings. Static helpers turn literal strings and numbers into
 * thicknesses, sizes and translated text through markup extensions. FindReference and FindResource
 * find named elements and styles by walking parentValues, and FindResource then falls back to
 * application resources. parentValues must be set before LoadDataTemplate runs, because foreach
 * over a null array throws.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.CompleteProfile.Exams {
	public partial class _Exams : global::Xamarin.Forms.StackLayout {

		private sealed partial class ExamItemTemplate {
			internal _Exams root;
			/// <summary>
			/// Holds the objects searched by FindReference and FindResource, in array order, so the
			/// first match wins.
			/// </summary>
			internal object[] parentValues;

			/// <summary>
			/// Returns a new ViewCell on every call, so cells never share views; all item data
			/// arrives through bindings rather than being copied in.
			/// </summary>
			internal object LoadDataTemplate() {
				var cell = new ViewCell();

				var card = new MaterialCard {
					Margin = ToThickness("20,10"),
					Padding = ToThickness("0"),
					BackgroundColor = Color.White,
					CornerRadius = (float)Provide(new SizeFloatExtension { Value = 15f })
				};
				card.SetValue(MaterialCard.ElevationProperty, 20);
				card.SetValue(MaterialCard.IsClickableProperty, false);

				var grid = new Grid {
					ColumnSpacing = 0d,
					RowSpacing = 0d
				};
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				// Star heights 1.8, 1.2 and 1.2 sum to 4.2, so the title row gets about 43% of the
				// star space and each detail row about 29%. The four default columns each take a
				// quarter of the width.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.8, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });

				var titleLabel = new Label {
					Margin = ToThickness("10"),
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center
				};
				titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
				Grid.SetRow(titleLabel, 0);
				Grid.SetColumn(titleLabel, 0);
				// Spanning all four columns lets a long title use the full card width before tail
				// truncation cuts it.
				Grid.SetColumnSpan(titleLabel, 4);
				grid.Children.Add(titleLabel);

				var separator = new BoxView {
					BackgroundColor = Color.FromRgb(236, 241, 255),
					HeightRequest = ToSize(1d)
				};
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				Grid.SetColumnSpan(separator, 4);
				grid.Children.Add(separator);

				// Captions take columns 0 and 2 and their values take columns 1 and 3, so each row
				// holds two caption–value pairs.
				var passDateCaption = CreateCaption("Exam pass date");
				Grid.SetRow(passDateCaption, 1);
				Grid.SetColumn(passDateCaption, 0);
				grid.Children.Add(passDateCaption);

				var resultCaption = CreateCaption("Result");
				Grid.SetRow(resultCaption, 1);
				Grid.SetColumn(resultCaption, 2);
				grid.Children.Add(resultCaption);

				var certificateCaption = CreateCaption("Certificate of Authenticity");
				Grid.SetRow(certificateCaption, 2);
				Grid.SetColumn(certificateCaption, 0);
				grid.Children.Add(certificateCaption);

				var referenceCaption = CreateCaption("Reference link");
				Grid.SetRow(referenceCaption, 2);
				Grid.SetColumn(referenceCaption, 2);
				grid.Children.Add(referenceCaption);

				var passDateLabel = new Label {
					FontSize = ToSize(12d),
					TextColor = Color.RoyalBlue,
					VerticalOptions = LayoutOptions.Center
				};
				// The format string renders PassDate as day/month/year; 5 March 2021 shows as
				// 05/03/2021.
				passDateLabel.SetBinding(Label.TextProperty, new Binding("PassDate", stringFormat: "{0:dd/MM/yyyy}"));
				Grid.SetRow(passDateLabel, 1);
				Grid.SetColumn(passDateLabel, 1);
				grid.Children.Add(passDateLabel);

				var degreeLabel = new Label {
					FontSize = ToSize(12d),
					TextColor = Color.RoyalBlue,
					VerticalOptions = LayoutOptions.Center
				};
				degreeLabel.SetBinding(Label.TextProperty, new Binding("Degree"));
				Grid.SetRow(degreeLabel, 1);
				Grid.SetColumn(degreeLabel, 3);
				grid.Children.Add(degreeLabel);

				var certificateLink = new Label {
					FontSize = ToSize(12d),
					Style = (Style)FindResource("LinkLabel"),
					Text = Translate("Display"),
					VerticalOptions = LayoutOptions.Center
				};
				// The tap command and its parameter both come from the item, so the item's
				// OpenUrlCommand receives its own CertificateUrl.
				certificateLink.SetBinding(global::XamEffects.Commands.TapProperty, new Binding("OpenUrlCommand"));
				certificateLink.SetBinding(global::XamEffects.Commands.TapParameterProperty, new Binding("CertificateUrl"));
				Grid.SetRow(certificateLink, 2);
				Grid.SetColumn(certificateLink, 1);
				grid.Children.Add(certificateLink);

				var referenceLink = new Label {
					FontSize = ToSize(12d),
					Style = (Style)FindResource("LinkLabel"),
					Text = Translate("Display"),
					VerticalOptions = LayoutOptions.Center
				};
				// Unlike the certificate link, the command here is a fixed shared value and only
				// the parameter, ReferenceLink, comes from the item.
				referenceLink.SetValue(global::XamEffects.Commands.TapProperty, SharedCommands.OpenUriCommand);
				referenceLink.SetBinding(global::XamEffects.Commands.TapParameterProperty, new Binding("ReferenceLink"));
				Grid.SetRow(referenceLink, 2);
				Grid.SetColumn(referenceLink, 3);
				grid.Children.Add(referenceLink);

				var bottomSeparator = new BoxView {
					BackgroundColor = Color.LightGray,
					HeightRequest = ToSize(1d),
					IsVisible = false,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetRow(bottomSeparator, 3);
				Grid.SetColumn(bottomSeparator, 0);
				Grid.SetColumnSpan(bottomSeparator, 4);
				grid.Children.Add(bottomSeparator);

				var updateButton = new Button {
					Margin = ToThickness("5,13"),
					IsVisible = false
				};
				// The command comes from the element named ThisView, and "." passes the whole exam
				// item as the parameter, so that element's command can tell which entry to update.
				updateButton.SetBinding(Button.CommandProperty, new Binding("UpdateCommand", source: FindReference("ThisView")));
				updateButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
				updateButton.Style = (Style)FindResource("GridCardBlueButton");
				updateButton.Text = Translate("Modification");
				Grid.SetRow(updateButton, 3);
				Grid.SetColumn(updateButton, 2);
				grid.Children.Add(updateButton);

				var deleteButton = new Button {
					Margin = ToThickness("10,13,5,13"),
					IsVisible = false
				};
				// Wired like the update button: the ThisView element's DeleteCommand receives the
				// current item.
				deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteCommand", source: FindReference("ThisView")));
				deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
				deleteButton.Style = (Style)FindResource("GridCardRedButton");
				deleteButton.Text = Translate("Delete");
				deleteButton.TextColor = Color.White;
				Grid.SetRow(deleteButton, 3);
				Grid.SetColumn(deleteButton, 3);
				grid.Children.Add(deleteButton);

				card.Content = grid;
				cell.View = card;
				return cell;
			}

			/// <summary>
			/// Builds a gray 12-size caption whose text is the translation of key, not key itself.
			/// </summary>
			private static Label CreateCaption(string key) {
				return new Label {
					Margin = ToThickness("10,0"),
					FontSize = ToSize(12d),
					Text = Translate(key),
					TextColor = Color.Gray,
					VerticalOptions = LayoutOptions.Center
				};
			}

			private static object Provide(IMarkupExtension extension) {
				return extension.ProvideValue(null);
			}

			private static Thickness ToThickness(string value) {
				return (Thickness)Provide(new ThicknessExtension { Value = value });
			}

			private static double ToSize(double value) {
				return (double)Provide(new SizeExtension { Value = value });
			}

			private static string Translate(string key) {
				return (string)Provide(new TranslateExtension { Value = key });
			}

			/// <summary>
			/// Walks parentValues in order and returns the first element registered under name in a
			/// parent's name scope. Parents that are not BindableObjects, or that have no name
			/// scope, are skipped. Returns null if no parent has the name.
			/// </summary>
			private object FindReference(string name) {
				foreach (var parent in parentValues) {
					if (parent is BindableObject bindable) {
						var found = NameScope.GetNameScope(bindable)?.FindByName(name);
						if (found != null)
							return found;
					}
				}
				return null;
			}

			/// <summary>
			/// Checks each VisualElement parent's own Resources first, then the current
			/// application's resources. Returns null if the key is in neither, and the (Style)
			/// casts at the call sites then leave Style null.
			/// </summary>
			private object FindResource(string key) {
				foreach (var parent in parentValues) {
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return value;
				}
				object appValue = null;
				// The null-conditional operators make a missing Application.Current or resource
				// dictionary return null instead of throwing.
				Application.Current?.Resources?.TryGetValue(key, out appValue);
				return appValue;
			}
		}
	}
}
