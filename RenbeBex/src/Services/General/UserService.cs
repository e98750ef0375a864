/*
 * Wraps portal REST endpoints with Flurl: user login and lookup, nominator lookup, and the survey
 * check, fetch and submit calls. Login and lookup run through ServiceCaller.CallServiceFunction
 * with a translated progress message, while the rest call Flurl directly. Error handling differs
 * per method. The survey check and question fetch catch every exception and return a fallback,
 * while nominator lookup and answer submission let exceptions propagate.
 */
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using RenbeBex.Services.General.Surveys;
using System.Net.Http;
using Flurl;
using Flurl.Http;

namespace RenbeBex.Services.General
{
    public class UserService
    {
        /// <summary>
        /// Username and password are trimmed before being sent as query parameters; a null argument
        /// stays null through the ?. operator.
        /// </summary>
        public async Task<ApiResultG<User>> Login(string username, string password)
        {
            return await  ServiceCaller.CallServiceFunction(async () =>
            {
                return await "https://api.portal.example"
               .AppendPathSegment("/UserProfile/api/Login/Login")
               .SetQueryParam("username", username?.Trim())
               .SetQueryParam("password", password?.Trim())
                   .WithHeader("Accept", "application/json")
               .GetJsonAsync<ApiResultG<User>>();
            }, true, "Login ... Processing".Translate(), null, true);
        }


        /// <summary>
        /// Uses the same ServiceCaller wrapping as Login, but the argument is sent untrimmed as
        /// emailOrIdentity.
        /// </summary>
        public async Task<ApiResultG<User>> GetUserByEmailOrIdentity(string usernameOrId)
        {
            return
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    return await "https://api.portal.example"
                        .AppendPathSegment("/UserProfile/api/Users/GetByEmailOrIdentity")
                        .SetQueryParam("emailOrIdentity", usernameOrId)
                        .WithHeader("Accept", "application/json")

                        .GetJsonAsync<ApiResultG<User>>();
                }, true, "Searching...".Translate(), null, true);
        }


        /// <summary>
        /// Has no wrapper or catch, so HTTP and deserialization failures reach the caller. The long
        /// id is sent as the userId query parameter.
        /// </summary>
        public async Task<ApiResultG<NominatorData>> GetNominatorByUserId(long taarrofUserId)
        {

            return await "https://api.portal.example"
                .AppendPathSegment("/Taarrof/api/Nominators/GetNominatorByUserId")
                .SetQueryParam("userId", taarrofUserId)
                .WithHeader("Accept", "application/json")
                .GetJsonAsync<ApiResultG<NominatorData>>();
        }

        /// <summary>
        /// Returns the server's ResultObject. Any failure returns true, so a failed check looks the
        /// same as an existing answer.
        /// </summary>
        public async Task<bool> CheckIfAnsweredSurvey( long userid, int serviceId)
        {
            try
            {
                var response = await "https://api.portal.example"
                            .AppendPathSegment("/ServicesSurveys/api/Survey/DidUserRegisteredForSurveyBefore")
                            .SetQueryParam("userId", userid)
                            .SetQueryParam("serviceId", serviceId)
                            .WithHeader("Accept", "application/json")
                            .GetJsonAsync<ApiResultG<bool>>();

                return response.ResultObject;

            }
            catch (Exception _)
            {
                return true;
            }
        }
        /// <summary>
        /// Any exception yields an empty list rather than propagating.
        /// </summary>
        public async Task<List<QuestionDto>> GetSurveyQuestions()
        {
            try
            {
                var response = await "https://api.portal.example"
                  .AppendPathSegment("/ServicesSurveys/api/Survey/GetQuestions")
                  .WithHeader("Accept", "application/json")
                  .GetJsonAsync<ApiResultG<List<QuestionDto>>>();

                return response.ResultObject;

            }
            catch (Exception _)
            {
                return new List<QuestionDto>();
            }

        }

        /// <summary>
        /// Posts the answer as JSON and reads the response body as a bool; exceptions propagate to
        /// the caller.
        /// </summary>
        public async Task<bool> SurveySendAnswer(UserAnswerDto answer)
        {
            return await "https://api.portal.example"
                .AppendPathSegment("/ServicesSurveys/api/Survey/Answer")
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(answer)
                .ReceiveJson<bool>();
        }
    }
}
