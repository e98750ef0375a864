using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.MarkupExtension
{
    public enum SizeType
    {
        Double,
        GridLength,
    }

    /// <summary>
    /// A size from the design, in device-independent units: {markupExtension:Size Value=14}, or a
    /// GridLength with Type=GridLength.
    /// </summary>
    [ContentProperty("Value")]
    public class SizeExtension : IMarkupExtension
    {
        public double Value { get; set; }
        public SizeType Type { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
            => Type == SizeType.GridLength ? GetGridLength(Value) : ForTarget(GetValue(Value), serviceProvider);

        public static double GetValue(double value) => value;
        public static GridLength GetGridLength(double value) => new GridLength(GetValue(value));

        /// <summary>
        /// The size in the type of the property it is set on (a float CornerRadius, an int, a
        /// GridLength, ...), so that it is not dropped as a value of the wrong type.
        /// </summary>
        internal static object ForTarget(double value, IServiceProvider serviceProvider)
        {
            var property = (serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget)?.TargetProperty;
            var type = (property as BindableProperty)?.ReturnType ?? (property as System.Reflection.PropertyInfo)?.PropertyType;
            if (type == typeof(float)) return (float)value;
            if (type == typeof(int)) return (int)Math.Round(value);
            if (type == typeof(GridLength)) return new GridLength(value);
            if (type == typeof(CornerRadius)) return new CornerRadius(value);
            if (type == typeof(Thickness)) return new Thickness(value);
            return value;
        }
    }

    [ContentProperty("Value")]
    public class SizeFloatExtension : IMarkupExtension
    {
        public float Value { get; set; }
        // From code (no service provider, no target) the float itself.
        public object ProvideValue(IServiceProvider serviceProvider) => serviceProvider == null ? GetValue(Value) : SizeExtension.ForTarget(GetValue(Value), serviceProvider);
        public static float GetValue(double value) => (float)SizeExtension.GetValue(value);
    }

    [ContentProperty("Value")]
    public class SizeIntExtension : IMarkupExtension
    {
        public int Value { get; set; }
        // From code (no service provider, no target) the int itself.
        public object ProvideValue(IServiceProvider serviceProvider) => serviceProvider == null ? GetValue(Value) : SizeExtension.ForTarget(GetValue(Value), serviceProvider);
        public static int GetValue(int value) => (int)Math.Round(SizeExtension.GetValue(value));
    }

    /// <summary>A Thickness from "all", "horizontal,vertical" or "left,top,right,bottom".</summary>
    [ContentProperty("Value")]
    [AcceptEmptyServiceProvider]
    public class ThicknessExtension : IMarkupExtension
    {
        public string Value { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider) => GetValue(Value);

        public static Thickness GetValue(string value)
        {
            var t = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value);
            return new Thickness(SizeExtension.GetValue(t.Left), SizeExtension.GetValue(t.Top),
                SizeExtension.GetValue(t.Right), SizeExtension.GetValue(t.Bottom));
        }
    }

    /// <summary>A CornerRadius from "all" or "topLeft,topRight,bottomLeft,bottomRight".</summary>
    [ContentProperty("Value")]
    [AcceptEmptyServiceProvider]
    public class PancakeRadiusExtension : IMarkupExtension
    {
        public string Value { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var r = (CornerRadius)new CornerRadiusTypeConverter().ConvertFromInvariantString(Value);
            return new CornerRadius(SizeExtension.GetValue(r.TopLeft), SizeExtension.GetValue(r.TopRight),
                SizeExtension.GetValue(r.BottomLeft), SizeExtension.GetValue(r.BottomRight));
        }
    }

    /// <summary>The Thickness given for the device's idiom (Mobile for phones and the rest).</summary>
    [AcceptEmptyServiceProvider]
    public class OnDeviceSizeExtension : IMarkupExtension
    {
        public string Mobile { get; set; }
        public string Tablet { get; set; }
        public string Desktop { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var value = Device.Idiom == TargetIdiom.Tablet ? Tablet : Device.Idiom == TargetIdiom.Desktop ? Desktop : Mobile;
            return ThicknessExtension.GetValue(value ?? Mobile);
        }
    }

    /// <summary>The image source of an SVG among the app's images, by name.</summary>
    [ContentProperty("ImageName")]
    [AcceptEmptyServiceProvider]
    public class SvgResourceImageExtension : IMarkupExtension<ImageSource>
    {
        public string ImageName { get; set; }
        public ImageSource ProvideValue(IServiceProvider serviceProvider) => GetValue(ImageName);
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        public static ImageSource GetValue(string imageName)
            => string.IsNullOrEmpty(imageName) ? null : ImageSource.FromFile($"resource://RenbeBex.Images.{imageName}.svg");
    }
}
