/*
 * Makes a tapped view expand and collapse a StackLayout panel by animating its ScaleY and
 * HeightRequest together, with an optional SvgButton icon that fades out, switches between up and
 * down arrow images and fades back in. Attaching collapses the panel and adds a tap recognizer
 * whose command calls AnimatePanel, which picks Minimize or Maximize from the panel's current
 * HeightRequest. _panelHeight holds the open height shared by both directions: Maximize first
 * opens to it, then measures the children and re-animates to the measured height, storing it for
 * the next open and close.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    public class ExpanderPanelBehavior : Behavior<View>
    {
        /// <summary>
        /// Starting open height, replaced by the measured height once Maximize has run.
        /// </summary>
        private readonly double _initialHeight = 200.GetValue();
        private readonly uint AnimationDuration = 400;
        private double _panelHeight;

        /// <summary>
        /// Kept so detaching removes the same recognizer that attaching added.
        /// </summary>
        private TapGestureRecognizer _tapGestureRecognizer;

        public ExpanderPanelBehavior()
        {
            _panelHeight = _initialHeight;
        }

        public static readonly BindableProperty PanelToAnimateProperty =
            BindableProperty.Create(nameof(PanelToAnimate), typeof(StackLayout), typeof(ExpanderPanelBehavior), null, BindingMode.TwoWay);

        public static readonly BindableProperty IconToToggleProperty =
            BindableProperty.Create(nameof(IconToToggle), typeof(SvgButton), typeof(ExpanderPanelBehavior), null, BindingMode.TwoWay);

        public static readonly BindableProperty AfterAnimateActionProperty =
            BindableProperty.Create(nameof(AfterAnimateAction), typeof(Action), typeof(ExpanderPanelBehavior), null, BindingMode.TwoWay);

        public static readonly BindableProperty AfterClosedActionProperty =
            BindableProperty.Create(nameof(AfterClosedAction), typeof(Action), typeof(ExpanderPanelBehavior), null, BindingMode.TwoWay);

        public static readonly BindableProperty AddToHieghtProperty =
            BindableProperty.Create(nameof(AddToHeight), typeof(double), typeof(ExpanderPanelBehavior), 40.0, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null, which leaves the measured height uncapped.
        /// </summary>
        public static readonly BindableProperty MaxHeightProperty =
            BindableProperty.Create(nameof(MaxHeight), typeof(double?), typeof(ExpanderPanelBehavior), null, BindingMode.TwoWay);


        protected override void OnAttachedTo(View view)
        {
            _tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new Command(AnimatePanel)
            };

            // Without a panel at attach time nothing is collapsed and no tap recognizer is added,
            // so tapping the view does nothing.
            if (PanelToAnimate != null)
            {
                PanelToAnimate.HeightRequest = 0d.GetValue();
                if (Device.RuntimePlatform == "Android")
                {
                    // On Android the scale origin is moved to the top edge, so ScaleY shrinks the
                    // panel toward it.
                    PanelToAnimate.AnchorY = 0;
                }

                PanelToAnimate.ScaleY = 0;

                view.GestureRecognizers.Add(_tapGestureRecognizer);

            }

            base.OnAttachedTo(view);
        }

        protected override void OnDetachingFrom(View view)
        {
            view.GestureRecognizers.Remove(_tapGestureRecognizer);
            base.OnDetachingFrom(view);
        }

        public async void AnimatePanel()
        {
            // Any positive HeightRequest counts as open, anything else as closed.
            if (PanelToAnimate.HeightRequest > 0)
            {
                await Minimize();
            }
            else
            {
                await Maximize();
            }

            // Maximize returns before its animation runs, so after an open this fires while the
            // panel is still growing; Maximize may fire it again after re-measuring.
            AfterAnimateAction?.Invoke();
        }

        public async Task Minimize()
        {
            if (IconToToggle != null)
            {
                await IconToToggle.FadeTo(0, 200);

                IconToToggle.SvgImageName = "down-arrow";
            }

            // The scale animation is not awaited, so it runs alongside the height animation below.
            UiHelper.AnimateProperty(PanelToAnimate, 1, 0, value =>
            {
                PanelToAnimate.ScaleY = value;
            }, AnimationDuration);

            // Collapses from the stored open height; the trailing callback hides the panel.
            await UiHelper.AnimateProperty(PanelToAnimate, _panelHeight, 0, value =>
            {
                PanelToAnimate.HeightRequest = value;

            }, AnimationDuration, (w, b) => { PanelToAnimate.IsVisible = false; });

            AfterClosedAction?.Invoke();

            if (IconToToggle != null)
            {
                await Task.Delay(100);
                // The fade back in is not awaited, so Minimize can finish before the icon is fully
                // visible.
                IconToToggle.FadeTo(1, 250);
            }
        }


        public Task Maximize()
        {
            // The work is posted to the main thread and the method returns a completed task at
            // once, so awaiting Maximize does not wait for the animation.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (IconToToggle != null)
                {
                    await IconToToggle.FadeTo(0, 200);

                    IconToToggle.SvgImageName = "up-arrow";
                }

                // Minimize hid the panel, so it must be made visible before it can grow.
                PanelToAnimate.IsVisible = true;

                UiHelper.AnimateProperty(PanelToAnimate, 0, 1, value =>
                {
                    PanelToAnimate.ScaleY = value;
                }, AnimationDuration);

                await UiHelper.AnimateProperty(PanelToAnimate, 0, _panelHeight, value =>
                {
                    PanelToAnimate.HeightRequest = value;
                }, 350);

                // Measured open height: for children of heights 120 and 60 and an AddToHeight that
                // GetValue turns into 40, actualHeight is 220.
                var actualHeight = PanelToAnimate.Children.Sum(x => x.Height) + AddToHeight.GetValue();

                if (actualHeight != _panelHeight)
                {
                    // A null MaxHeight means no cap; with MaxHeight 150, the 220 above is cut to
                    // 150.
                    if (MaxHeight != null && MaxHeight < actualHeight)
                    {
                        actualHeight = MaxHeight.Value;
                    }

                    await UiHelper.AnimateProperty(PanelToAnimate, _panelHeight, actualHeight, value =>
                    {
                        PanelToAnimate.HeightRequest = value;
                    }, AnimationDuration);

                    // Storing the measured height lets the next Maximize open straight to it and
                    // Minimize collapse from it, so a later open with unchanged content needs no
                    // second animation.
                    _panelHeight = actualHeight;

                    AfterAnimateAction?.Invoke();
                }

                if (IconToToggle != null)
                {
                    await Task.Delay(100);
                    IconToToggle.FadeTo(1, 250);
                }
            });

            return Task.CompletedTask;
        }

        #region NamedSpace Properties

        /// <summary>
        ///     عنصر حالة الفتح والاغلاق
        /// </summary>
        public StackLayout PanelToAnimate
        {
            get
            {
                return (StackLayout) GetValue(PanelToAnimateProperty);
            }

            set
            {
                SetValue(PanelToAnimateProperty, value);
            }
        }

        /// <summary>
        ///     يتم اداة تفاعلي بحيث يتم عمل انيميشن له باستخادم خاصية ف اداة التفاعلي
        /// </summary>
        public SvgButton IconToToggle
        {
            get
            {
                return (SvgButton) GetValue(IconToToggleProperty);
            }

            set
            {
                SetValue(IconToToggleProperty, value);
            }
        }

        /// <summary>
        ///     دالة تتم بعد الانتهاء من عمل النميشن
        /// </summary>
        public Action AfterAnimateAction
        {
            get
            {
                return (Action) GetValue(AfterAnimateActionProperty);
            }

            set
            {
                SetValue(AfterAnimateActionProperty, value);
            }
        }

        /// <summary>
        ///     دالة بعد الغلق
        /// </summary>
        public Action AfterClosedAction
        {
            get
            {
                return (Action) GetValue(AfterClosedActionProperty);
            }

            set
            {
                SetValue(AfterClosedActionProperty, value);
            }
        }

        /// <summary>
        ///     الطول الاضافي بعد حساب طول الهدف
        /// </summary>
        public double AddToHeight
        {
            get
            {
                return (double) GetValue(AddToHieghtProperty);
            }
            set
            {
                SetValue(AddToHieghtProperty, value);
            }
        }


        /// <summary>
        /// اقصى طول
        /// </summary>
        public double? MaxHeight
        {
            get
            {
                return (double?)GetValue(MaxHeightProperty);
            }
            set
            {
                SetValue(MaxHeightProperty, value);
            }
        }

        #endregion
    }
}
