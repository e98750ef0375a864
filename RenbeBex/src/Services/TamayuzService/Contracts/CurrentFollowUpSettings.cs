/*
 * Settings record; NameTrimmed returns Name without surrounding whitespace, or null when Name is
 * null.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class CurrentFollowUpSettings
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string NameTrimmed => Name?.Trim();
        public string Description { get; set; }
        public string Value { get; set; }
        public int SystemPeriodID { get; set; }
        public bool IsCurrent { get; set; }
    }
}
