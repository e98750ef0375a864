/*
 * Holds app-wide state in static members: a GUID-keyed status dictionary, per-service nested
 * classes for users and roles, navigation and popup references, and one shared HttpClient.
 * SetAuthenticationHeader prepares that client by adding platform, version and language headers
 * once, then fetching a token through Flurl and storing it as the client's Authorization header,
 * with a bounded number of attempts. GetStatus and AddStatus read and upsert the dictionary, and
 * CurrentServiceType wraps them under a fixed key. ServicesVariables and ServiceVariable turn
 * service enum values into payment action names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Flurl;
using Flurl.Http;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.Services.TaarrofService.Contracts;
using RenbeBex.Views.CompleteProfile.Tabs;
using RenbeBex.Views.Home;
using Newtonsoft.Json;
using Xamarin.Forms;
using RenbeBex.Common;

namespace RenbeBex.Services
{
    public partial class SharedStatuses
    {
        public long CurrentUserID { get; set; }
        public long IsSaudi { get; set; }
        /// <summary>
        /// Lives only in memory for the process. Values are stored as object, so the reader's type
        /// argument must match what was stored.
        /// </summary>
        private static readonly Dictionary<Guid, object> Statuses = new Dictionary<Guid, object>();
        public static bool ItemsSelectorIsPopup { get; set; }
        public static Rg.Plugins.Popup.Contracts.IPopupNavigation CurrentPopUp { get; set; }
        public static _CompleteProfileTabs CompleteProfileTabsContainer { get; set; }

        public static bool IsOldAndroidVersion { get; set; }

        public static ServiceType CurrentServiceType
        {
            // The value comes back through GetStatus, so reading before any set gets
            // default(ServiceSimpleInfo) for the missing key.
            get => GetStatus<ServiceSimpleInfo>(Keys.SelectedServiceKey).ServiceType;
            // Each set stores a fresh ServiceSimpleInfo that holds only ServiceType. Any other
            // data on the object previously under this key is replaced.
            set => AddStatus(Keys.SelectedServiceKey, new ServiceSimpleInfo { ServiceType = value });
        }

        public static INavigation NavigationService { get; set; }
        public static _TabsContainer TabsContainer { get; set; }


        /// <summary>
        /// One client is shared by every caller, so headers added to DefaultRequestHeaders apply to
        /// all its later requests.
        /// </summary>
        public static HttpClient HttpClient = new HttpClient();
        private static string _token;
        private static int _i;
        public static async Task<bool> SetAuthenticationHeader()
        {
            // The setup runs only while the shared client has no Authorization header. Once the
            // token is added, later calls skip it and return true.
            if (!HttpClient.DefaultRequestHeaders.Contains("Authorization"))
            {
                try
                {

                    var os = Device.RuntimePlatform == Device.iOS ? "ios" : "android";
                    var v = Device.RuntimePlatform == Device.iOS ? AppConstants.IOSAppNumber : AppConstants.AndroidAppNumber;

                    // The AppOS check keeps these three headers from being added twice when an
                    // earlier call got this far but got no token. An exception here is swallowed,
                    // so the token loop still runs.
                    if (!HttpClient.DefaultRequestHeaders.Contains("AppOS"))
                    {
                        HttpClient.DefaultRequestHeaders.Add("AppOS", os);
                        HttpClient.DefaultRequestHeaders.Add("AppVersion", v);
                        HttpClient.DefaultRequestHeaders.Add("Accept-Language", "ar");
                    }
                }
                catch (Exception ex)
                {
                    
                }
                
                
                // Trace: the first call with no token starts at _i = 1 and tries at most four
                // times. A null token just loops again. An exception before the fourth attempt
                // also loops. On the fourth attempt an exception shows an alert, and a null token
                // ends the loop; both return false.
                do
                {
                    // The counter is static and nothing here resets it, so it counts attempts
                    // across separate calls to this method.
                    _i++;

                    try
                    {
                        // Get authentication token for other services
                        FlurlHttp.Configure(settings =>
                        {
                            // This hook runs before every Flurl call made from now on, including
                            // the token request itself, and copies whatever _token holds at that
                            // moment into its headers.
                            settings.BeforeCall = ActionOnHttp;
                        });
                        _token = (await "https://sapi.example".AppendPathSegment("/OAuth/api/OAuth")
                                 .SetQueryParam("username", "YOUR_API_USERNAME")
                                 .SetQueryParam("password", "YOUR_API_PASSWORD")
                                 .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<string>>()).ResultObject;


                        if (_token != null)
                        {
                            // The token is only added once it is non-null, so the outer Contains
                            // check stays false until a token is actually obtained.
                            HttpClient.DefaultRequestHeaders.Add("Authorization", _token);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_i < 4)
                        {
                            continue;
                        }
                        else
                        {
                            await UserDialogs.Instance.NewAlertAsync(
                                "Check your network connection".Translate(),
                                null, null);
                            return false;
                        }
                    }
                } while (_i < 4);

                return false;
            }

            return true;
        }

        private static void ActionOnHttp(FlurlCall obj)
        {
            obj.Request.Headers.Add("Authorization", _token);
        }

        /// <summary>
        /// If the key is missing, this returns default(T) rather than throwing. If the stored
        /// object is not a T, the cast throws.
        /// </summary>
        public static T GetStatus<T>(Guid key)
        {
            if (Statuses.ContainsKey(key))
            {
                return (T)Statuses[key];
            }

            return default;
        }

        /// <summary>
        /// This inserts the key if it is new and overwrites it if it exists, so keys never repeat.
        /// </summary>
        public static void AddStatus(Guid key, object value)
        {
            if (Statuses.ContainsKey(key))
            {
                Statuses[key] = value;
            }
            else
            {
                Statuses.Add(key, value);
            }
        }

        public class Taarrof
        {
            public static User TaarrofUser { get; set; }
            public static bool IsTeacherNomination { get; set; }
            /// <summary>
            /// Derived, so exactly one of the two nomination flags is true at any time.
            /// </summary>
            public static bool IsStudentNomination => !IsTeacherNomination;
            public static TaarrofRegistration OldTaarrofRegistration { get; set; }
        }

        public class Keys
        {
            /// <summary>
            /// The GUIDs are created when the app starts, so keys differ on each run. That matches
            /// the in-memory dictionary they index.
            /// </summary>
            public static readonly Guid SelectedServiceKey = Guid.NewGuid();
            public static readonly Guid UserData = Guid.NewGuid();

            public static readonly Guid CompleteProfileManTab = Guid.NewGuid();
        }

        public class Ibda
        {
            public static SystemUsersRules CurrentUserIbdaaRole { get; set; }
            public static Arbitrator Arbitrator { get; set; }
            public static Project Project { get; set; }
            public static ArbitratorAdmin ArbitratorAdmin { get; set; }
            public static List<string> ProjectIds { get; set; }
            public static User IbdaUser { get; set; }
            public static bool IsArbitratorAdmin { get; set; }
            public static bool IsArbitrator { get; set; }
            public static bool IsScientificCommeettee { get; set; }
            public static bool IsExhibitionAdmin { get; set; }
            public static int ExhibitionUserId { get; set; }

        }

        public static T ParseResultObject<T>(APIResult result)
        {
            try
            {
                // ResultObject is turned back into JSON text with ToString and then deserialized
                // as T. A null ResultObject or text that doesn't fit T falls into the catch and
                // yields default(T).
                return JsonConvert.DeserializeObject<T>(result.ResultObject.ToString());
            }
            catch (Exception ex)
            {
                return default;
            }
        }

        public static Dictionary<int, string> IbdaaEaluationDegrees;
    }

    public static class ServicesVariables
    {
        public static ServiceVariable Ibdaa = new ServiceVariable(){ServiceEnum = ServicesEnum.Ibdaa};
        public static ServiceVariable Mawhoob = new ServiceVariable(){ServiceEnum = ServicesEnum.Mawhoob};
        public static ServiceVariable MawhoobPayment = new ServiceVariable(){ServiceEnum = ServicesEnum.MawhoobPayment};
        public static ServiceVariable Tamayoz = new ServiceVariable(){ServiceEnum = ServicesEnum.Tamayoz};
        public static ServiceVariable Bebras = new ServiceVariable(){ServiceEnum = ServicesEnum.Bebras};
        public static ServiceVariable kangaroo = new ServiceVariable(){ServiceEnum = ServicesEnum.kangaroo};
        public static ServiceVariable Training = new ServiceVariable(){ServiceEnum = ServicesEnum.Training};
    }

    public struct ServiceVariable
    {
        public ServicesEnum ServiceEnum;
        /// <summary>
        /// Names come from the enum member text. For example, Ibdaa gives "IbdaaStart" and
        /// "IbdaaDone" for the two action properties below.
        /// </summary>
        public string Name=>ServiceEnum.ToString();
        public string PaymentStartAction=>$"{Name}Start";
        public string PaymentDoneAction=>$"{Name}Done";
    }

}
