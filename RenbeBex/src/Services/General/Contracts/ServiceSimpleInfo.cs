/*
 * Extends SimpleInfo with service type, year, card and list image URLs, and live and home-page
 * flags; User.EvvalixServices holds a list of these.
 */
namespace RenbeBex.Services.General.Contracts
{
    public class ServiceSimpleInfo:SimpleInfo
    {
        public ServiceType ServiceType { get; set; }
        public string Year { get; set; }
        public string CardImageUrl { get; set; }
        public string ListImageUrl { get; set; }
        public bool IsLive { get; set; }
        public bool IsShownInHomePage { get; set; }
    }
}
