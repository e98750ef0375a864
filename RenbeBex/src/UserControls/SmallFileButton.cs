/*
 * A tappable horizontal row, showing a text label and an eye icon, that opens a file or link.
 * Tapping runs OpenFile, which joins BaseUrl and FileToOpenUrl and hands the result to
 * LinkLauncher. An alert is shown instead when there is no file path or when launching throws. The
 * label follows LabelText through a binding.
 */
using System;
using Xamarin.Forms;
using XamEffects;
using RenbeBex.MarkupExtension;
using static RenbeBex.MarkupExtension.ExtensionMethods;
using static RenbeBex.MarkupExtension.TranslateExtension;
using RenbeBex.Common;
using Acr.UserDialogs;

namespace RenbeBex.UserControls
{
    public class SmallFileButton : StackLayout
    {
        /// <summary>
        /// Joined in front of FileToOpenUrl with no separator added; a null value is treated as
        /// empty by the concatenation.
        /// </summary>
        public static readonly BindableProperty BaseUrlProperty = BindableProperty.Create(nameof(BaseUrl), typeof(string), typeof(SmallFileButton), null, BindingMode.TwoWay);
        /// <summary>
        /// A null or whitespace value makes a tap show an information alert instead of opening
        /// anything.
        /// </summary>
        public static readonly BindableProperty FileToOpenUrlProperty = BindableProperty.Create(nameof(FileToOpenUrl), typeof(string), typeof(SmallFileButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(SmallFileButton), "عرض", BindingMode.TwoWay);


        public string BaseUrl
        {
            get { return (string)GetValue(BaseUrlProperty); }
            set { SetValue(BaseUrlProperty, value); }
        }

        public string FileToOpenUrl
        {
            get { return (string)GetValue(FileToOpenUrlProperty); }
            set { SetValue(FileToOpenUrlProperty, value); }
        }

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public SmallFileButton()
        {
            TouchEffect.SetColor(this, Color.Gray);
            // The tap command calls the async void OpenFile without waiting for it to finish.
            Commands.SetTap(this, new Command(() => OpenFile()));
            MinimumHeightRequest = SizeExtension.GetValue(40);
            HeightRequest = SizeExtension.GetValue(40);
            Padding = ThicknessExtension.GetValue("10, 0");
            Orientation = StackOrientation.Horizontal;
            // The Label must stay at index 0, because the binding below targets childs[0].
            View[] childs = new View[]{
                new Label
                {
                    FontSize=SizeExtension.GetValue(12),
                    VerticalOptions=LayoutOptions.Center,
                    TextColor=Color.DimGray,
                    Text=LabelText,
                },
                new FFImageLoading.Svg.Forms.SvgCachedImage
                {
                    HeightRequest=SizeExtension.GetValue(15),
                    Source=SvgResourceImageExtension.GetValue("eye_icon"),
                    VerticalOptions=LayoutOptions.Center
                }
            };
            foreach (View v in childs)
                Children.Add(v);
            childs[0].SetBinding(Label.TextProperty, new Binding(nameof(LabelText), source: this));
        }

        private async void OpenFile()
        {
            if (string.IsNullOrWhiteSpace(FileToOpenUrl))
            {
                UserDialogs.Instance.NewAlertAsync(Translate("There is no file or image to open."), Translate("Info"), Translate("OK"));
                return;
            }
            try
            {
                // Example: BaseUrl "a/" and FileToOpenUrl "b.pdf" give "a/b.pdf".
                await LinkLauncher.OpenAsync(BaseUrl + FileToOpenUrl);
            }
            catch (Exception ex)
            {
                // Any exception from launching is shown to the user as an error alert with its
                // message.
                UserDialogs.Instance.NewAlertAsync(ex.Message, Translate("Error"), Translate("OK"));
            }
        }

    }
}
