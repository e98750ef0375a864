namespace RenbeBex.Enums
{
    /// <summary>The kinds of research-support request (their RequestType.Id).</summary>
    public enum RequestType
    {
        FinancialSupport = 1,
        InformationSupport = 2,
        ConsultationSupport = 3
    }
}
