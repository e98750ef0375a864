/*
 * Grades announcement view that exposes three navigation actions as command properties for its
 * XAML bindings: two open views in the service page, and one pushes a degree-check page modally.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.TamayuzService.Contracts;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _GradesAnnouncement
    {
        public Registeration Registration { get; set; }

        /// <summary>
        /// Every read builds a new AsyncCommand, so each binding keeps the instance it fetched.
        /// </summary>
        public object OpenCompletePersonalDataCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await  RenbeBex.Helpers.SharedCommands.OpenViewInServicePage(new CompleteDataView());
                });
            }
        }

        public object OpenEditPersonalDataCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await SharedStatuses.NavigationService.PushModalAsync(new CheckDegreePage());
                });
            }
        
        }
        public object OpenQualifyingProgramsCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // Only this command runs through ServiceCaller.CallServiceFunction; the 0
                    // returned just gives the delegate a result, which is discarded.
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        await RenbeBex.Helpers.SharedCommands.OpenViewInServicePage(new _QualifyingPrograms());
                        return 0;
                    });
                });
            }
        }
        public _GradesAnnouncement()
        {
            // Loads the compiled XAML before the view is used.
            InitializeComponent();
        }
    }
}
