namespace RenbeBex.Views.Sofraa.Registration
{
    /// <summary>Sofraa registration statuses (RegistrationStatusID): 1 may still be edited, above 1 is sent.</summary>
    public enum SofraaRegistrationStatuses
    {
        New = 0,
        Saved = 1,
        Submitted = 2
    }

    /// <summary>The service id under which the "how did you know about us" answers are stored.</summary>
    public enum ApplicationSurvey
    {
        Sofraa = 44
    }

    /// <summary>The survey's questions; the other services send their answers under question 1.</summary>
    public enum QuestionId
    {
        HowDidYouKnow = 1
    }
}
