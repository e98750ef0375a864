using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.MarkupExtension
{
    /// <summary>Percentage (0..1) of the screen's width or height.</summary>
    [ContentProperty("WidthOrHeight")]
    [AcceptEmptyServiceProvider]
    public class SizePercentExtension : IMarkupExtension
    {
        public WidthHeight WidthOrHeight { get; set; }
        public double Percentage { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider) => GetValue(WidthOrHeight, Percentage);

        /// <summary>
        /// For example, 0.5 of a width of 400 gives 200. ProvideValue runs when the XAML loads, so
        /// later changes to the screen size are not followed.
        /// </summary>
        public static double GetValue(WidthHeight widthOrHeight, double percentage)
            => percentage * (widthOrHeight == WidthHeight.Width ? Common.AppSettings.ScreenWidth : Common.AppSettings.ScreenHeight);
    }
}
