/*
 * Sets the ListActions row template so each item shows as a styled gradient button whose text,
 * command and command parameter are bound to the item's Title, Command and CommandParameter.
 */
using Xamarin.Forms;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.Training.CourseDetails
{
	public partial class ViewMyCourseDetails : ContentPage
	{
		private void LoadActionsTemplate()
		{
			// The factory runs for each cell the list creates, so each row gets its own button.
			ListActions.ItemTemplate = new DataTemplate(() =>
			{
				var button = new GradientButton();
				button.Margin = (Thickness)new ThicknessExtension { Value = "20,5" }.ProvideValue(null);
				button.BindingContextChanged += GradientButton_BindingContextChanged;
				button.SetBinding(Button.CommandProperty, "Command");
				button.SetBinding(Button.CommandParameterProperty, "CommandParameter");
				// A dynamic resource keeps the style in step if the resource is replaced at
				// runtime.
				button.SetDynamicResource(VisualElement.StyleProperty, "GridCardGradientButton");
				button.SetBinding(Button.TextProperty, "Title");
				return new ViewCell { View = button };
			});
		}
	}
}
