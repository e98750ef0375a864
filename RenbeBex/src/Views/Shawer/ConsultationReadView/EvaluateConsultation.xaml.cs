/*
 * Supports a page where the current user evaluates a consultation. The constructor builds an
 * evaluation linking the consultation, the current user and that consultation's consultant. The
 * send command posts the evaluation through the consultations client and raises Sent only when the
 * response check passes.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.ShawerService;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Ibda;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.ConsultationReadView
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class EvaluateConsultation : ContentPage
  {
    public EvaluateConsultation(Consultation consultation)
    {
      Evaluation = new ConEvaluation
      {
        Consultation = consultation,
        User = new CounselUser { UserId = IbdaUser.ID },
        Consultant = new Consultant { Id = consultation.Consultant.UserId }
      };
      InitializeComponent();
    }

    public ConEvaluation Evaluation { get; set; }

    public IAsyncCommand SendEvaluationCommand
    {
      // Each read of this property builds a new command.
      get => new AsyncCommand(async () =>
          await ServiceCaller.CallServiceFunction(async () =>
          {
            var service = new ConsultationsClient();
            // OnSent runs only when CheckApiResponse returns true for the response and this
            // pipe-separated list of codes.
            if (await SharedCommands.CheckApiResponse(await service.AddEvaluationAsync(Evaluation), "OPP00|RES00|RES-1|RES02"))
            {
              await OnSent();
            }
            return 0;
          })
        );
    }

    public event Func<Task> Sent;

    protected virtual async Task OnSent()
    {
      // With no subscribers nothing is raised.
      if (Sent != null)
        await Sent();
    }
  }
}
