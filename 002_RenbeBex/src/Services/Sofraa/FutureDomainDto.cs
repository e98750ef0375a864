namespace RenbeBex.Services.Sofraa
{
    /// <summary>A future specialty domain the student may choose.</summary>
    public class FutureDomainDto
    {
        public int ID { get; set; }
        public string DomainName { get; set; }
    }
}
