using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.LookupService
{
    /// <summary>The portal's common lookups (https://sapi.portal.example/Lookups/api/Lookup/...).</summary>
    public class LookupClient : ClientBase
    {
        /// <summary>
        /// Every action path in this class is resolved against this root.
        /// </summary>
        protected override string BaseUrl => "https://sapi.portal.example/Lookups";

        /// <summary>
        /// Each parameterless lookup goes through Lookup, so all of them come back as a
        /// LookupListResultG.
        /// </summary>
        public Task<LookupListResultG> GetAreasAsync() => Lookup("GetAreas");
        public Task<LookupListResultG> GetCountriesAsync() => Lookup("GetCountries");
        public Task<LookupListResultG> GetNationalitiesAsync() => Lookup("GetNationalities");
        /// <summary>The Gulf (GCC) nationalities; the first item is the kingdom's own.</summary>
        public Task<LookupListResultG> GetNationalitiesGCCAsync() => Lookup("GetNationalitiesGCC");
        public Task<LookupListResultG> GetSaudiCitiesAsync() => Lookup("GetSaudiCities");
        public Task<LookupListResultG> GetSchoolTypesAsync() => Lookup("GetSchoolTypes");
        public Task<LookupListResultG> GetEducationalLevelsAsync() => Lookup("GetEducationalLevels");
        public Task<LookupListResultG> GetAllEducationalLevelsAsync() => Lookup("GetAllEducationalLevels");
        public Task<LookupListResultG> GetAcademicTracksAsync() => Lookup("GetAcademicTracks");
        public Task<LookupListResultG> GetAllBankTypesAsync() => Lookup("GetAllBankTypes");
        public Task<LookupListResultG> GetExceptionalCategoriesAsync() => Lookup("GetExceptionalCategories");
        public Task<LookupListResultG> GetHowDidYouKnowAsync() => Lookup("GetHowDidYouKnow");

        /// <summary>
        /// The bool is sent under the key "gender". The Kangaroo lookups call the same action with
        /// "isMale".
        /// </summary>
        public Task<LookupListResultG> GetEducationalAdministrationByAreaIDAsync(int areaId, bool gender)
            => Lookup("GetEducationalAdministrationByAreaID", new Dictionary<string, object> { { "areaId", areaId }, { "gender", gender } });

        /// <summary>The schools matching the filters (-1 or null: any).</summary>
        public Task<ApiResultG<List<SchoolLookup>>> GetSchoolsAsync(int cityId, string schoolName, int educationalAdministrationId,
            string educationalLevels, int genderId, int classId, int schoolTypeId)
            => GetAsync<List<SchoolLookup>>("/api/Lookup/GetSchools", CancellationToken.None, new Dictionary<string, object>
            {
                { "cityId", cityId }, { "schoolName", schoolName }, { "educationalAdministrationId", educationalAdministrationId },
                { "educationalLevels", educationalLevels }, { "genderId", genderId }, { "classId", classId }, { "schoolTypeId", schoolTypeId }
            });

        /// <summary>
        /// The list answer is handed to ConvertList whatever its outcome; this method makes no
        /// check on success first.
        /// </summary>
        private async Task<LookupListResultG> Lookup(string action, Dictionary<string, object> args = null)
            => LookupListResultG.ConvertList(await GetAsync<List<LookupValue>>("/api/Lookup/" + action, CancellationToken.None, args));
    }

    public class SchoolLookup
    {
        /// <summary>
        /// The name "ID" is pinned here, while the other members use their property names as they
        /// stand.
        /// </summary>
        [JsonProperty("ID")]
        public int ID { get; set; }
        public string SchoolName { get; set; }
        public string SchoolEnglishName { get; set; }
        public string Phone { get; set; }
    }
}
