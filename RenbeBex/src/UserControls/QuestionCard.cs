using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// A question (QuestionText) answered on a scale of 1 to 5; SelectedValue is the answer, -1
    /// while none is chosen.
    /// </summary>
    public class QuestionCard : StackLayout
    {
        public static readonly BindableProperty QuestionTextProperty =
            BindableProperty.Create(nameof(QuestionText), typeof(string), typeof(QuestionCard),
                propertyChanged: (b, o, n) => ((QuestionCard)b)._question.Text = (string)n);

        /// <summary>
        /// TwoWay, so an answer tapped on the switch reaches the binding source. -1 stands for no
        /// answer.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(nameof(SelectedValue), typeof(int), typeof(QuestionCard), -1, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((QuestionCard)b).ShowAnswer());

        private readonly Label _question = new Label { FontSize = 14 };
        private readonly SegmentedSwitch _answers = new SegmentedSwitch { HorizontalOptions = LayoutOptions.Fill };

        public QuestionCard()
        {
            Padding = new Thickness(20, 10);
            // Five items with Ids 1 to 5, each named by its own digit.
            _answers.Items = Enumerable.Range(1, 5).Select(i => new Services.CommonContracts.LookupValue { Id = i, Name = i.ToString() }).ToList();
            // A cleared selection writes -1 back rather than leaving the last answer.
            _answers.ItemSelected += answer => SelectedValue = answer?.Id ?? -1;
            Children.Add(_question);
            Children.Add(_answers);
        }

        public string QuestionText
        {
            get => (string)GetValue(QuestionTextProperty);
            set => SetValue(QuestionTextProperty, value);
        }

        public int SelectedValue
        {
            get => (int)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        /// <summary>
        /// Any value outside 1..5, including -1, matches no item, and FirstOrDefault then clears
        /// the selection.
        /// </summary>
        private void ShowAnswer() => _answers.SelectedItem = _answers.Items.FirstOrDefault(x => x.Id == SelectedValue);
    }
}
