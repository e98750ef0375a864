/*
 * Builds in code the list cell for one consultation: a clickable rounded card around a grid of
 * four equal columns and four rows. The grid holds a bound title, a thin band, translated captions
 * paired with bound values, a separator, and a right-aligned row of Details, Modification and
 * Delete buttons. The label and button helpers are used only by LoadDataTemplate, and CreateButton
 * binds each command to the object FindReference returns for the name "ThisView". ValueOf
 * evaluates the app's markup extensions directly, as XAML would, so sizes and texts come from the
 * same sources.
 */
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer {
    public partial class MyConsultationsView : StackLayout {
        private sealed partial class ConsultationCellTemplate {
            internal object LoadDataTemplate() {
                var viewCell = new ViewCell();
                // Attaches a fresh name scope to every cell this method creates.
                Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, new Xamarin.Forms.Internals.NameScope());

                var cardView = new MaterialCard();
                cardView.SetValue(MaterialCard.IsClickableProperty, true);
                // Each item picks its own card colour through its Color property.
                cardView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Color"));
                cardView.Padding = ValueOf<Thickness>(new ThicknessExtension { Value = "0" });
                cardView.Margin = ValueOf<Thickness>(new ThicknessExtension { Value = "20,10" });
                cardView.SetValue(MaterialCard.ElevationProperty, 20);
                cardView.CornerRadius = ValueOf<float>(new SizeFloatExtension { Value = 15f });

                var grid = new Grid {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                // Star heights 1.8, 1.2, 1.2 and 2 total 6.2, so the title row gets about 29% of
                // the card height and the button row about 32%.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.8, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

                var titleLabel = new Label {
                    Margin = ValueOf<Thickness>(new ThicknessExtension { Value = "10" }),
                    VerticalOptions = LayoutOptions.Center,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black
                };
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                Grid.SetColumn(titleLabel, 0);
                Grid.SetRow(titleLabel, 0);
                // Spanning all four columns gives the title the full card width before tail
                // truncation applies.
                Grid.SetColumnSpan(titleLabel, 4);
                grid.Children.Add(titleLabel);

                var headerBand = new BoxView {
                    HeightRequest = ValueOf<double>(new SizeExtension { Value = 1d }),
                    BackgroundColor = Color.FromHex("#ECF1FF")
                };
                Grid.SetColumn(headerBand, 0);
                Grid.SetRow(headerBand, 1);
                Grid.SetColumnSpan(headerBand, 4);
                // Added before the captions in the same row, so the later labels draw on top of
                // the band.
                grid.Children.Add(headerBand);

                // Captions go in columns 0 and 2 and values in columns 1 and 3, so each row reads
                // caption, value, caption, value.
                grid.Children.Add(CreateCaptionLabel("Request Number", 1, 0));
                grid.Children.Add(CreateCaptionLabel("The date of application", 1, 2));
                grid.Children.Add(CreateCaptionLabel("Status", 2, 0));
                grid.Children.Add(CreateCaptionLabel("Case History", 2, 2));

                grid.Children.Add(CreateValueLabel("Id", 1, 1));
                grid.Children.Add(CreateValueLabel("CreateOnToDisplay", 1, 3));
                var statusLabel = CreateValueLabel("StatusToDisplay", 2, 1);
                // A long status may wrap to a second line and is cut with an ellipsis after that.
                statusLabel.MaxLines = 2;
                statusLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(statusLabel);
                grid.Children.Add(CreateValueLabel("LastUpdateToDisplay", 2, 3));

                // Start alignment keeps the line at the top of row 3, just above the buttons that
                // share that row.
                var separator = new BoxView {
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = ValueOf<double>(new SizeExtension { Value = 1d }),
                    BackgroundColor = Color.LightGray
                };
                Grid.SetColumn(separator, 0);
                Grid.SetRow(separator, 3);
                Grid.SetColumnSpan(separator, 4);
                grid.Children.Add(separator);

                var buttonsLayout = new StackLayout {
                    HorizontalOptions = LayoutOptions.End,
                    Spacing = 10d,
                    Padding = new Thickness(10d, 0d),
                    Orientation = StackOrientation.Horizontal
                };
                // Shares row 3 with the separator and spans all columns, so End alignment pushes
                // the buttons to the card's right edge.
                Grid.SetRow(buttonsLayout, 3);
                Grid.SetColumn(buttonsLayout, 0);
                Grid.SetColumnSpan(buttonsLayout, 4);

                var detailsButton = CreateButton("Details", "DisplayCommand", "GridCardBlueButton");
                buttonsLayout.Children.Add(detailsButton);

                var updateButton = CreateButton("Modification", "UpdateCommand", "GridCardBlueButton");
                updateButton.BorderColor = Color.LightGray;
                // Hidden buttons take no space in the stack, so the remaining ones stay flush
                // right.
                updateButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanEdit"));
                buttonsLayout.Children.Add(updateButton);

                var deleteButton = CreateButton("Delete", "DeleteCommand", "GridCardRedButton");
                deleteButton.TextColor = Color.White;
                deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanCancel"));
                buttonsLayout.Children.Add(deleteButton);

                grid.Children.Add(buttonsLayout);

                cardView.Content = grid;
                viewCell.View = cardView;
                return viewCell;
            }

            /// <summary>
            /// Text is resolved through TranslateExtension with textKey once, when the cell is
            /// built.
            /// </summary>
            private static Label CreateCaptionLabel(string textKey, int row, int column) {
                var label = new Label {
                    Margin = ValueOf<Thickness>(new ThicknessExtension { Value = "10,0" }),
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.Gray,
                    FontSize = ValueOf<double>(new SizeExtension { Value = 12d }),
                    Text = ValueOf<string>(new TranslateExtension { Value = textKey })
                };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            /// <summary>
            /// Only Text is bound. The path is evaluated against each item's BindingContext.
            /// </summary>
            private static Label CreateValueLabel(string path, int row, int column) {
                var label = new Label {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = ValueOf<double>(new SizeExtension { Value = 12d }),
                    TextColor = Color.RoyalBlue
                };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }

            /// <summary>
            /// Passing "." as the parameter hands the whole item to the command, so one command on
            /// the named view can serve every cell.
            /// </summary>
            private Button CreateButton(string textKey, string commandPath, string styleKey) {
                var button = new Button {
                    WidthRequest = ValueOf<double>(new SizePercentExtension { WidthOrHeight = WidthHeight.Width, Percentage = 0.25 }),
                    Padding = new Thickness(10d, 0d)
                };
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // If FindReference returns null, the binding has no explicit source and resolves
                // commandPath against the cell's BindingContext instead.
                button.SetBinding(Button.CommandProperty, new Binding(commandPath, source: FindReference("ThisView")));
                button.Text = ValueOf<string>(new TranslateExtension { Value = textKey });
                // A dynamic resource is looked up by key at runtime and reapplied if that resource
                // entry changes.
                button.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return button;
            }

            /// <summary>
            /// Walks parentValues in order, skips entries that are not bindable or have no name
            /// scope, and returns the first match. It returns null when parentValues is null or
            /// nothing matches.
            /// </summary>
            private object FindReference(string name) {
                if (parentValues == null)
                    return null;
                foreach (var value in parentValues) {
                    var bindable = value as BindableObject;
                    if (bindable == null)
                        continue;
                    var scope = Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                    var found = scope?.FindByName(name);
                    if (found != null)
                        return found;
                }
                return null;
            }

            /// <summary>
            /// The service provider is null, so only extensions that need no services work here.
            /// The cast unboxes, so the extension must return exactly T; for example, a boxed
            /// double would fail as float.
            /// </summary>
            private static T ValueOf<T>(IMarkupExtension extension) {
                return (T)extension.ProvideValue(null);
            }
        }
    }
}
