/*
 * Declares an empty bindable class that inherits change notification from NotifyPropertyChange.
 */
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.UserProfileService.Client;
using Microsoft.AppCenter.Crashes;

namespace RenbeBex.Ibda.Volunteers
{
    public class VolunteerLookups : NotifyPropertyChange
    {
        public VolunteerLookups()
        {

        }
    }
}
