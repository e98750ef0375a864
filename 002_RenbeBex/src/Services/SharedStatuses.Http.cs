using System.Net.Http;

namespace RenbeBex.Services
{
    public partial class SharedStatuses
    {
        /// <summary>The one HTTP client of the app's service clients (the host hands it the backend).</summary>
        public static HttpClient HttpClient = new HttpClient();
    }
}
