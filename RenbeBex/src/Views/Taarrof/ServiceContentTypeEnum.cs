namespace RenbeBex.Views.Taarrof
{
    /// <summary>The kinds of the app's own contents (ServicesContents.ContentTypeId) that the terms step shows.</summary>
    public enum ServiceContentTypeEnum
    {
        MobileContent = 1,
        AppDescription = 2,
        TermsPrivacyConditions = 3,
        ContactUs = 4
    }
}
