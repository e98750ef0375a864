namespace RenbeBex.ViewModels.Qiyas
{
    /// <summary>The Qiyas degree announcement the app keeps (App.CurrentQyiasDegreeModel).</summary>
    public class QiyasAnnounceViewModel : ViewModelBase
    {
    }
}
