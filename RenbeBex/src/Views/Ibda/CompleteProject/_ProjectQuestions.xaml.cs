/*
 * A XAML-compiled Xamarin.Forms view that reports whether its questions are enabled by reading
 * that flag from whichever of two view models is its binding context.
 */
namespace RenbeBex.Views.Ibda.CompleteProject
{
    using RenbeBex.ViewModels.Ibda;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectQuestions : ContentView
    {
        public bool QuestionsEnabled
        {
            get
            {
                if (BindingContext != null)
                {
                    // The check uses the exact runtime type, so a subclass of either view model,
                    // or any other context, yields false.
                    return BindingContext.GetType() == typeof(CompleteProjectParentViewModel) ? ((CompleteProjectParentViewModel)BindingContext).QuestionsEnabled : BindingContext.GetType() == typeof(ScientificCommManagementVm) && ((ScientificCommManagementVm)BindingContext).QuestionsEnabled;
                }

                return false;
            }
        }

        public _ProjectQuestions()
        {
            InitializeComponent();
        }
    }
}
