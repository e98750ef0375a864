/*
 * A content view with a header area and a body area placed below it, which slides the header
 * upward as an enclosing ScrollView scrolls down and returns it when scrolling back up. The
 * header, body, replacement and footer views arrive through bindable properties, and their coerce
 * or change callbacks copy them into named child containers. Each scroll event is compared with
 * the previous offset kept in _lastScroll; the replacement view and the back button are toggled
 * against each other, and events are raised near the top, past half the header height, and at the
 * bottom. The body's top margin is read from HeaderSize when BodyContent is set, so HeaderSize
 * should be set first.
 */
using System;
using RenbeBex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    public partial class LandingPageView : ContentView
    {
        /// <summary>
        /// The coerce callback is used only to push the view into the Header container; the value
        /// itself is stored unchanged.
        /// </summary>
        public static readonly BindableProperty HeaderContentProperty =
            BindableProperty.Create(nameof(HeaderContent), typeof(View),
                typeof(LandingPageView), null,
                BindingMode.OneWay, null, null, null,
                HeaderContentCoerceValue, null);


        /// <summary>
        /// Divisor for the header's upward shift; the default of 2 moves the header half as far as
        /// the content scrolls.
        /// </summary>
        public static readonly BindableProperty HeaderScrollSpeedProperty =
            BindableProperty.Create(nameof(HeaderScrollSpeed), typeof(int),
                typeof(LandingPageView), defaultValue: 2);

        public static readonly BindableProperty BodyContentProperty =
            BindableProperty.Create(nameof(BodyContent), typeof(View),
                typeof(LandingPageView), null,
                BindingMode.OneWay, null, null, null,
                BodyContentCoerceValue);

        public View HeaderContent
        {
            get => (View) GetValue(HeaderContentProperty);
            set => SetValue(HeaderContentProperty, value);
        }

        public int HeaderScrollSpeed
        {
            get => (int) GetValue(HeaderScrollSpeedProperty);
            set => SetValue(HeaderScrollSpeedProperty, value);
        }

        public View BodyContent
        {
            get => (View) GetValue(BodyContentProperty);
            set => SetValue(BodyContentProperty, value);
        }

        /// <summary>
        /// Only set by HeaderSizeChanged, so it stays 0 while HeaderSize keeps its default, and
        /// then any downward scroll raises ScrollToHalfHeader.
        /// </summary>
        private double _halfHeaderSize = 0;
        /// <summary>
        /// A value of 0 is read by ParentScroll_Scrolled as "no offset recorded yet".
        /// </summary>
        private double _lastScroll = 0;
        /// <summary>
        /// How far the content can scroll, recomputed on every scroll event.
        /// </summary>
        private double _maxScrollValue = 0;


        public LandingPageView()
        {
            InitializeComponent();


            // The replacement container starts hidden and is shown only after scrolling past the
            // header.
            ReplacementViewContent.IsVisible = false;
        }

        public void DestroyParallaxView()
        {
        }

        /// <summary>
        /// Non-View values pass through without touching Header.
        /// </summary>
        private static object HeaderContentCoerceValue(BindableObject bindableObject, object value)
        {
            if (bindableObject == null || value == null || !(value is View view))
                return value;

            var header = (LandingPageView) bindableObject;
            header.Header.Content = view;

            return value;
        }

        /// <summary>
        /// Also requires the bindable to be a LandingPageView. The body is pushed down by the
        /// current HeaderSize, e.g. HeaderSize 200 puts the body's top at 200.
        /// </summary>
        private static object BodyContentCoerceValue(BindableObject bindableObject, object value)
        {
            if (bindableObject == null || value == null ||
                (!(value is View view) || !(bindableObject is LandingPageView landing)))
                return value;

            landing.Body.Content = view;
            landing.Body.Margin = new Thickness(0, landing.HeaderSize, 0, 0);
            view.SizeChanged += (sender, args) =>
            {
            };


            return value;
        }

        /// <summary>
        /// True when the body ends above the screen bottom, e.g. 500 height plus 200 margin is 700,
        /// which is less than a screen height of 800. BodyContent must be set first.
        /// </summary>
        public bool IsScrollVisible()
        {
            return BodyContent.Height + Body.Margin.Top < AppSettings.ScreenHeight;
        }

        private static object BodyMarginCoerceValue(BindableObject bindableObject, object value)
        {
            if (bindableObject == null || value == null || !(value is Thickness margin) ||
                (!(bindableObject is LandingPageView view) || view.Body == null))
                return value;

            var previousMargin = new Thickness(0, view.HeaderSize, 0, 0);


            return value;
        }

        /// <summary>
        /// Max scroll is content height minus viewport height, e.g. 1500 - 800 = 700. If the sender
        /// is not a ScrollView, the previous value is kept.
        /// </summary>
        private void ParentScroll_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (sender is ScrollView scrollView)
                _maxScrollValue = scrollView.ContentSize.Height - scrollView.Height;

            //I have this check, because if the user first open his device on a screen
            //which was saved one time with a scrolled off position the scrolling cannot be done.
            //Because last scroll was never at the top.
            if (Math.Abs(_lastScroll) <= 0)
            {
                _lastScroll = e.ScrollY;

                return;
            }


            // Only reached once a non-zero offset was recorded by an earlier event.
            CalculateHeaderTranslation(e);
        }

        /// <summary>
        /// Raised from CalculateHeaderTranslation on every qualifying scroll event, not only when a
        /// threshold is first crossed.
        /// </summary>
        public event Action ScrollBackToZero;
        public event Action ScrollMatchedButtomEnd;
        public event Action ScrollToHalfHeader;

        /// <summary>
        /// Scrolling down shifts the header by -ScrollY / HeaderScrollSpeed, e.g. ScrollY 300 and
        /// speed 2 give -150. Scrolling up or holding still resets it to 0.
        /// </summary>
        private void CalculateHeaderTranslation(ScrolledEventArgs e)
        {
            // e is current scroll information
            var height = 0d;

            // The replacement is shown only when scrolled past the header and a ReplacementView
            // has been set.
            if (e.ScrollY > HeaderSize && ReplacementView != null)
                ReplacementViewContent.IsVisible = true;
            else
                ReplacementViewContent.IsVisible = false;

            BackButton.IsVisible = !ReplacementViewContent.IsVisible;

            if (_lastScroll < e.ScrollY)
            {
                height = -(e.ScrollY / HeaderScrollSpeed);

                if (e.ScrollY > _halfHeaderSize) OnToHalfHeader();

                if (e.ScrollY >= _maxScrollValue) OnScrollMatchedButtomEnd();

                // Keeps the header from moving below its resting place when ScrollY is negative,
                // as during an overscroll bounce.
                if (height > 0)
                    height = 0;
            }
            else
            {
                height = 0;

                // Treats anything within 10 units of the top as back at zero.
                if (e.ScrollY <= 10) OnScrollBackToZero();
            }


            // Animates over 250 ms and keeps the current horizontal translation.
            Header.TranslateTo(Header.TranslationX, height, 250);

            // If this stores 0, the next event only records its offset and skips translation.
            _lastScroll = e.ScrollY;
        }

        /// <summary>
        /// Protected virtual so a subclass can react before or instead of raising the event.
        /// </summary>
        protected virtual void OnScrollBackToZero()
        {
            ScrollBackToZero?.Invoke();
        }

        protected virtual void OnToHalfHeader()
        {
            ScrollToHalfHeader?.Invoke();
        }

        protected virtual void OnScrollMatchedButtomEnd()
        {
            ScrollMatchedButtomEnd?.Invoke();
        }


        #region HeaderSize

        /// <summary>
        /// The change callback runs only on a real change, so the default of 20 never sets Header's
        /// height or the half-header threshold.
        /// </summary>
        public static readonly BindableProperty HeaderSizeProperty =
            BindableProperty.Create(
                nameof(HeaderSize),
                typeof(double),
                typeof(LandingPageView),
                20d,
                BindingMode.TwoWay,
                propertyChanged: OnHeaderSizeChanged);

        public double HeaderSize
        {
            get => (double) GetValue(HeaderSizeProperty);
            set => SetValue(HeaderSizeProperty, value);
        }

        private static void OnHeaderSizeChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as LandingPageView)
                ?.HeaderSizeChanged((double) oldValue, (double)
                    newValue);
        }

        /// <summary>
        /// E.g. 240 gives a header height of 240 and a threshold of 120. The body margin is not
        /// updated here.
        /// </summary>
        private void HeaderSizeChanged(double oldValue, double
            newValue)
        {
            Header.HeightRequest = newValue;
            _halfHeaderSize = newValue / 2;
        }

        #endregion

        #region ReplacementView

        public static readonly BindableProperty ReplacementViewProperty =
            BindableProperty.Create(
                nameof(ReplacementView),
                typeof(View),
                typeof(LandingPageView),
                null,
                BindingMode.TwoWay,
                propertyChanged: OnReplacementViewChanged);

        public View ReplacementView
        {
            get => (View) GetValue(ReplacementViewProperty);
            set => SetValue(ReplacementViewProperty, value);
        }

        private static void OnReplacementViewChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as LandingPageView)
                ?.ReplacementViewChanged((View) oldValue, (View)
                    newValue);
        }

        /// <summary>
        /// Only fills the container; its visibility is decided by scroll position.
        /// </summary>
        private void ReplacementViewChanged(View oldValue, View newValue)
        {
            ReplacementViewContent.Content = newValue;
        }

        #endregion

        #region FooterView

        public static readonly BindableProperty FooterViewProperty =
            BindableProperty.Create(
                nameof(FooterView),
                typeof(View),
                typeof(LandingPageView),
                null,
                BindingMode.TwoWay,
                propertyChanged: OnFooterViewChanged);

        public View FooterView
        {
            get => (View) GetValue(FooterViewProperty);
            set => SetValue(FooterViewProperty, value);
        }

        private static void OnFooterViewChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as LandingPageView)
                ?.FooterViewChanged((View) oldValue, (View)
                    newValue);
        }

        /// <summary>
        /// The footer is shown as given, with no scroll handling.
        /// </summary>
        private void FooterViewChanged(View oldValue, View newValue)
        {
            FooterViewContainer.Content = newValue;
        }

        #endregion
    }
}
