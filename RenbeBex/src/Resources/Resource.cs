namespace RenbeBex.Resources
{
    /// <summary>Texts that XAML reads by x:Static, from the app's resources.</summary>
    public static class Resource
    {
        public static string TamyouzInterviews => Localization.AppResources.ResourceManager.GetString("TamyouzInterviews", Localization.AppResources.Culture);
    }
}
