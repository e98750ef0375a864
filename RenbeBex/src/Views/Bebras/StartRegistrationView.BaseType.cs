namespace RenbeBex.Views.Bebras
{
	public partial class StartRegistrationView : global::Xamarin.Forms.ContentPage
	{
	}
}
