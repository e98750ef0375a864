/*
 * Holds an agency's numeric ID, name and location as a plain settable record.
 */
using RenbeBex.Helpers;
using Xamarin.Forms;

namespace RenbeBex.Services
{
    namespace TrainingService.Contracts
    {
        public class AgencyName
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public string Location { get; set; }
        }
    }
}
