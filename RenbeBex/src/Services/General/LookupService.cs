/*
 * Fetches lookup lists such as title types, country codes, areas, cities, education
 * administrations and schools from one HTTPS host with Flurl. Each method sends a GET that asks
 * for JSON and deserializes the reply straight into a result type. The methods share no state and
 * can be called in any order. Every method except GetHomeBanners wraps its call in a try block and
 * returns null on any exception, so callers get null for network, HTTP-status and parsing failures
 * alike. The two school queries read ApiResultG<List<SchoolInfo>> and reshape it through
 * ToLookupList, and one of them first maps the class number to a grade band with CalcGrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TaarrofService.Contracts;

namespace RenbeBex.Services.General
{
    public class LookupService
    {
        /// <summary>
        /// Flurl throws on a non-success status as well as on transport or JSON errors, and the
        /// catch turns each of those into a null result rather than a faulted task.
        /// </summary>
        public async Task<LookupListResultG> GetTitleTypes()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetTitleTypes").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public async Task<LookupListResultG> GetCountryCodes()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetCountryCodes").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public async Task<LookupListResultG> GetAreas()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetAreas").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public async Task<LookupListResultG> GetKinshipType()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetKinshipType").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public async Task<LookupListResultG> GetSchoolTypes()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetSchoolTypes").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// The single area id is sent as the areaIds query value; as a non-nullable int it is
        /// always sent, because NullValueHandling.Remove drops only null values.
        /// </summary>
        public async Task<LookupListResultG> GetCitiesForTaarrof(int areaIds)
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetCitiesForTaarrof").SetQueryParam("areaIds", areaIds, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

		/// <summary>
		/// Calls the same GetCitiesForTaarrof path with the same query as GetCitiesForTaarrof; only
		/// the result type it deserializes into, LookupWithEnglishListResultG, differs.
		/// </summary>
		public async Task<LookupWithEnglishListResultG> GetCitiesWithEnglish(int areaIds)
		{
			try
			{
				return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetCitiesForTaarrof").SetQueryParam("areaIds", areaIds, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<LookupWithEnglishListResultG>();
			}
			catch (Exception ex)
			{
				return null;
			}
		}

        public async Task<LookupListResultG> GetSaudiCities()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetSaudiCities").WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// areaId and the isMail flag go out as the areaId and gender query values; neither is
        /// nullable, so both are always present.
        /// </summary>
        public async Task<LookupListResultG> GetEducationalAdministrationByAreaId(int areaId,bool isMail)
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetEducationalAdministrationByAreaID").SetQueryParam("areaId", areaId, NullValueHandling.Remove).SetQueryParam("gender", isMail, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Unlike the area-based query, this calls the Ibda GetEducationRegions path, and isMail is
        /// nullable: passing null makes NullValueHandling.Remove drop the gender parameter
        /// entirely, while true or false sends it.
        /// </summary>
        public async Task<LookupListResultG> GetEducationalAdministrationByCityId(int cityId, bool? isMail)
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Ibda/api/Lookups/GetEducationRegions").SetQueryParam("cityId", cityId, NullValueHandling.Remove).SetQueryParam("gender", isMail, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// classId is not sent as given: CalcGrade turns it into GradeId, e.g. classId 8 gives
        /// GradeId 2. regType defaults to 1 when omitted. The wrapped school list is then converted
        /// by ToLookupList, and a failure in either the request or the conversion returns null.
        /// </summary>
        public async Task<LookupListResultG> GetSchools(int depId, int classId, int schoolTypeId, int regType = 1)
        {
            try
            {
                var result = await "https://sapi.portal.example".AppendPathSegment("/Taarrof/api/Schools/GetSchools").SetQueryParam("DepId", depId, NullValueHandling.Remove).SetQueryParam("GradeId", CalcGrade(classId) , NullValueHandling.Remove).SetQueryParam("SchoolTypeId", schoolTypeId, NullValueHandling.Remove).SetQueryParam("RegType", regType, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<List<SchoolInfo>>>();
                return ToLookupList(result); ;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// countryID is always sent, since an int can't be null.
        /// </summary>
        public async Task<LookupListResultG> GetCitiesByCountryID(int countryID)
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment("/Lookups/api/Lookup/GetCitiesByCountryID").SetQueryParam("countryID", countryID, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<LookupListResultG>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// This overload calls a different path under Ibda with different query names; isMale is
        /// sent as School_Gender_ID 1 for true and 0 for false. It shares ToLookupList and the
        /// null-on-error handling with the other GetSchools.
        /// </summary>
        public async Task<LookupListResultG> GetSchools(int schoolEducationalAdministrationId, bool isMale, int eductionGradeId)
        {
            try
            {
                var result = await "https://sapi.portal.example".AppendPathSegment("/Ibda/api/Lookups/GetSchools").SetQueryParam("School_Educational_Administration_ID", schoolEducationalAdministrationId, NullValueHandling.Remove).SetQueryParam("School_Gender_ID", isMale?1:0, NullValueHandling.Remove).SetQueryParam("Eduction_Grade_ID", eductionGradeId, NullValueHandling.Remove).WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<List<SchoolInfo>>>();
                return ToLookupList(result); ;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// The path comes from EndPoints.GetQuestionsList rather than a literal, and the reply is
        /// read as ListResponse&lt;Question&gt; instead of a lookup list.
        /// </summary>
        public async Task<ListResponse<Question>> GetQuestionsList()
        {
            try
            {
                return await "https://sapi.portal.example".AppendPathSegment(EndPoints.GetQuestionsList).WithHeader("Accept", "application/json").GetJsonAsync<ListResponse<Question>>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Has no try block, so request and parsing exceptions reach the caller instead of becoming
        /// null.
        /// </summary>
        public async Task<ApiResultG<List<RenbeBex.Services.General.Contracts.Announcement>>> GetHomeBanners()
        {
           return await "https://sapi.portal.example".AppendPathSegment("/contents/api/Services/GetHomeBanners").WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<List<RenbeBex.Services.General.Contracts.Announcement>>>();
        }

        /// <summary>
        /// Copies code, message and details from the school response and maps each SchoolInfo to a
        /// LookupValue. Name is SchoolName, and Id combines SchoolId and Id with +. A null
        /// ResultObject makes Select throw, which the calling method's catch turns into null.
        /// ToList runs the deferred Select once, here.
        /// </summary>
        private  LookupListResultG  ToLookupList(ApiResultG<List<SchoolInfo>> result)
        {
            var valueList =result.ResultObject.Select(i => new LookupValue() { Id = (i.SchoolId + i.Id), Name = i.SchoolName });
            return new LookupListResultG() {
                MoreDetails = result.MoreDetails,
                ResultCode = result.ResultCode,
                ResultMessage  = result.ResultMessage,
                ResultObject  = valueList.ToList()
                };
        }
        /// <summary>
        /// Buckets class numbers into grade bands: 1–6 gives 1, 7–9 gives 2 and 10–12 gives 3.
        /// Anything else, including 0 or negatives, gives 0, which GetSchools still sends as
        /// GradeId=0.
        /// </summary>
        private int CalcGrade(int classId)
        {
            if (classId >= 1 && classId <= 6)
            {
                return 1;
            }
            if (classId >= 7 && classId <= 9)
            {
                return 2;
            }
            if (classId >= 10 && classId <= 12)
            {
                return 3;
            }
            return 0;
        }
    }
}
