namespace RenbeBex.ViewModels.Shawer
{
    /// <summary>The view model field that MyConsultationsView declares; the view binds to itself.</summary>
    public class MyConsultationsViewModel
    {
    }
}
