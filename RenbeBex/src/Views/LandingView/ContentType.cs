namespace RenbeBex.Views.LandingView
{
    /// <summary>The kinds of a service's contents (ServicesContents.ContentTypeId), as LandingPage reads them.</summary>
    public enum ContentType
    {
        DynamicHtmlContent = 1,
        ServiceFeatures = 2,
        ServicePoints = 3,
        ServiceConditions = 4
    }
}
