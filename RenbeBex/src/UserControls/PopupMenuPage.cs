/*
 * Builds a slide-over popup menu of tappable rows, where each row closes the current modal and
 * then opens an about page, a requests list or one of three service request forms. PopupMenuPage
 * creates the rows in its constructor and passes them, with an orientation, to PopupMenuView.
 * PopupMenuView stacks the rows, adds an arrow image whose position depends on the orientation,
 * and sizes itself from fixed values for that orientation. The menu is built once, at
 * construction, from the values the two properties hold at that moment.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views;
using RenbeBex.Views.ResearchSupport;
using SlideOverKit;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    public class PopupMenuPage : MenuContainerPage
    {
        /// <summary>
        /// This is read only in the constructor. Property initializers run before the constructor
        /// body and object initializers run after it, so a value set with new PopupMenuPage {
        /// MenuOrientation = ... } never reaches the menu.
        /// </summary>
        public SlideOverKit.MenuOrientation MenuOrientation { get; set; } = MenuOrientation.BottomToTop;

        /// <summary>
        /// This is still the empty list from this initializer when the constructor reads it, so the
        /// built-in rows below are used, and assigning it later does not change SlideMenu.
        /// </summary>
        public List<StackLayout> MenuItems { get; set; } = new List<StackLayout>();
        public PopupMenuPage()
        {
            var orientation = this.MenuOrientation;
            // When MenuItems is null or empty, five built-in rows are used. Each row is 250 by
            // 250, holds a translated label and a 25 by 25 icon, and reacts to a tap.
            var children = this.MenuItems?.Count > 0 ? this.MenuItems : new List<StackLayout>() {
                new StackLayout {
                    GestureRecognizers = {
                            new TapGestureRecognizer(){ Command=new Command(()=>{
                                // Each tap first calls PopModalAsync and then starts the next
                                // navigation; neither call is awaited, so the second starts right
                                // after the first.
                                NavigationService.PopModalAsync();
                                NavigationService.PushAsync(new AboutResearchSupport());
                            })}
                    },
                    WidthRequest = 250,
                    HeightRequest = 250,
                    Orientation = StackOrientation.Horizontal,
                    Children={ new Label(){ Text= "About The Service".Translate() }, new Image(){ Source="Happy.png", WidthRequest =25, HeightRequest =25, } }
                },
             new StackLayout {
                    GestureRecognizers = {
                            new TapGestureRecognizer(){ Command=new Command(()=>{
                                NavigationService.PopModalAsync();
                                NavigationService.PushAsync(new MyRequestsView());
                            })}
                    },
                    WidthRequest = 250,
                    HeightRequest = 250,
                    Orientation = StackOrientation.Horizontal,
                    Children={ new Label(){ Text = "My requests".Translate() }, new Image(){ Source="Happy.png", WidthRequest =25, HeightRequest =25, } }
                },
                   new StackLayout {
                    GestureRecognizers = {
                            new TapGestureRecognizer(){ Command=new Command(()=>{
                                NavigationService.PopModalAsync();
                                // The last three rows open a service by its ServiceType through
                                // the shared command instead of pushing a page.
                                SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportInformationRequest);
                            })}
                    },
                    WidthRequest = 250,
                    HeightRequest = 250,
                    Orientation = StackOrientation.Horizontal,
                    Children={ new Label(){ Text= "Information Support Request".Translate() }, new Image(){ Source="Happy.png", WidthRequest =25, HeightRequest =25, } }
                },
                      new StackLayout {
                    GestureRecognizers = {
                            new TapGestureRecognizer(){ Command=new Command(()=>{
                                NavigationService.PopModalAsync();
                                SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportConsultationRequest);
                            })}
                    },
                    WidthRequest = 250,
                    HeightRequest = 250,
                    Orientation = StackOrientation.Horizontal,
                    Children={ new Label(){ Text = "Consultation Request".Translate() }, new Image(){ Source="Happy.png", WidthRequest =25, HeightRequest =25, } }
                },
                      new StackLayout {
                    GestureRecognizers = {
                            new TapGestureRecognizer(){ Command=new Command(()=>{
                                NavigationService.PopModalAsync();
                                SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportFinancialRequest);
                            })}
                    },
                    WidthRequest = 250,
                    HeightRequest = 250,
                    Orientation = StackOrientation.Horizontal,
                    Children={ new Label(){ Text = "Request for material support".Translate() }, new Image(){ Source="Happy.png", WidthRequest =25, HeightRequest =25, } }
                }
            };

            SlideMenu = new PopupMenuView(orientation, children);

        }
    }

    /// <summary>
    /// Lays the given rows out in one StackLayout and sets size, dragger and margin from the
    /// orientation; only the four orientations tested below change these values.
    /// </summary>
    public class PopupMenuView : SlideMenuView
    {
        public PopupMenuView(MenuOrientation orientation, List<StackLayout> MenuItems)
        {

            var mainLayout = new StackLayout();
            // Rows are added in list order before the arrow image goes in, so the insertion
            // indexes below count these rows.
            MenuItems.ForEach((c) => mainLayout.Children.Add(c));

            // These settings are shared by every orientation: not full screen, a transparent
            // background view and a fixed red menu background.
            IsFullScreen = false;
            BackgroundViewColor = Color.Transparent;
            BackgroundColor = Color.FromHex("#C82630");
            MenuOrientations = orientation;

            // For bottom-to-top, the arrow goes at index 0, above the rows, and the view is 200 by
            // 200 with a 30-high dragger.
            if (orientation == MenuOrientation.BottomToTop)
            {
                mainLayout.Orientation = StackOrientation.Vertical;
                mainLayout.Children.Insert(0, new Image()
                {
                    Source = "DoubleUp.png",
                    WidthRequest = 25,
                    HeightRequest = 25
                });
                mainLayout.Padding = new Thickness(0, 5);
                WidthRequest = 200;
                HeightRequest = 200;
                DraggerButtonHeight = 30;
                LeftMargin = 100;

            }
            if (orientation == MenuOrientation.TopToBottom)
            {
                mainLayout.Orientation = StackOrientation.Vertical;

                // Index 4 needs at least four rows, or Insert throws ArgumentOutOfRangeException.
                // With the five built-in rows, the arrow lands between the fourth and the fifth
                // row.
                mainLayout.Children.Insert(4, new Image()
                {
                    Source = "DoubleDown_White.png",
                    WidthRequest = 25,
                    HeightRequest = 25
                });
                mainLayout.Padding = new Thickness(0, 5);

                WidthRequest = 50;
                HeightRequest = 200;
                DraggerButtonHeight = 40;
                LeftMargin = 100;
            }

            if (orientation == MenuOrientation.LeftToRight)
            {
                // For left-to-right, the rows sit side by side with horizontal padding, and the
                // same index-4 rule applies to the arrow.
                mainLayout.Orientation = StackOrientation.Horizontal;

                mainLayout.Children.Insert(4, new Image()
                {
                    Source = "DoubleRight.png",
                    WidthRequest = 25,
                    HeightRequest = 25
                });
                mainLayout.Padding = new Thickness(5, 0);

                WidthRequest = 200;
                HeightRequest = 50;
                // The horizontal orientations set a dragger width and a top margin, instead of a
                // dragger height and a left margin.
                DraggerButtonWidth = 40;
                TopMargin = 30;

            }

            if (orientation == MenuOrientation.RightToLeft)
            {
                mainLayout.Orientation = StackOrientation.Horizontal;

                mainLayout.Children.Insert(0, new Image()
                {
                    Source = "DoubleLeft.png",
                    WidthRequest = 25,
                    HeightRequest = 25
                });
                mainLayout.Padding = new Thickness(5, 0);

                WidthRequest = 200;
                HeightRequest = 50;
                DraggerButtonWidth = 30;
                TopMargin = 30;
            }
            // Content is set after all four tests, so an orientation that matches none of them
            // still shows the rows, but without an arrow.
            this.Content = mainLayout;
        }
    }
}
