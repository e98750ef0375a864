/*
 * Title, description and image for simple display items; ServiceSimpleInfo extends it.
 */
namespace RenbeBex.Services.General.Contracts
{
    public class SimpleInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
    }
}
