/*
 * Frame subclass exposing BlurColor as a bindable property, so bindings, styles and XAML can set
 * it.
 */
using Xamarin.Forms;

namespace BlurViewFormsSample
{
	public class FormsBlurView : Frame
	{
        /// <summary>
        /// Until a value is set, reads return default(Color).
        /// </summary>
        public static readonly BindableProperty BlurColorProperty =
        BindableProperty.Create(propertyName: "BlurColor",
            returnType: typeof(Color),
            declaringType: typeof(FormsBlurView),
            defaultValue: default(Color));

        public Color BlurColor
        {
            get { return (Color)GetValue(BlurColorProperty); }
            set { SetValue(BlurColorProperty, value); }
        }

    }
}
