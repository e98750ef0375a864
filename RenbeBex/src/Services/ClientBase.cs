using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services
{
    /// <summary>
    /// Base of the compact service clients: each call is one request over SharedStatuses.HttpClient,
    /// answered as ApiResultG&lt;T&gt;. An answer with a failed HTTP status is still read when it is
    /// JSON; otherwise the result has a null ResultCode and the failure as its message.
    /// </summary>
    public abstract class ClientBase
    {
        // A null in the answer leaves the member at its default (e.g. a null ResultObject for an int).
        private static readonly JsonSerializer Reader = JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        /// <summary>https://api.portal.example/ and the service's segment of the namespace
        /// (RenbeBex.Services.Sofraa.RequestsClient -> https://api.portal.example/Sofraa).</summary>
        protected virtual string BaseUrl => "https://api.portal.example/" + (GetType().Namespace ?? "").Split('.').ElementAtOrDefault(2);

        /// <summary>
        /// These four helpers never throw for HTTP or JSON failures; CallAsync turns such failures
        /// into results.
        /// </summary>
        protected Task<ApiResultG<T>> GetAsync<T>(string path, CancellationToken token, Dictionary<string, object> queryParams = null)
            => CallAsync<T>(HttpMethod.Get, path, null, token, queryParams);

        protected Task<ApiResultG<T>> PostAsync<T>(string path, object body, CancellationToken token, Dictionary<string, object> queryParams = null)
            => CallAsync<T>(HttpMethod.Post, path, body, token, queryParams);

        protected Task<ApiResultG<T>> PutAsync<T>(string path, object body, CancellationToken token, Dictionary<string, object> queryParams = null)
            => CallAsync<T>(HttpMethod.Put, path, body, token, queryParams);

        protected Task<ApiResultG<T>> DeleteAsync<T>(string path, CancellationToken token, Dictionary<string, object> queryParams = null)
            => CallAsync<T>(HttpMethod.Delete, path, null, token, queryParams);

        /// <summary>The JSON answer deserialized as TResult; a failed HTTP status throws ApiException.</summary>
        protected async Task<TResult> SendAsync<TResult>(HttpMethod method, string path, object body, CancellationToken token, Dictionary<string, object> queryParams = null)
        {
            var (status, text, json) = await RequestAsync(method, path, body, token, queryParams).ConfigureAwait(false);
            // Any status outside 200–299 throws here, including 3xx.
            if (status < 200 || status >= 300)
                throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, null, null);
            // A successful answer that is not JSON gives default(TResult). Malformed JSON throws.
            return json ? Parse(text).ToObject<TResult>(Reader) : default;
        }

        private async Task<ApiResultG<T>> CallAsync<T>(HttpMethod method, string path, object body, CancellationToken token, Dictionary<string, object> queryParams)
        {
            try
            {
                var (status, text, json) = await RequestAsync(method, path, body, token, queryParams).ConfigureAwait(false);
                if (json)
                {
                    var token_ = Parse(text);
                    // An object carrying ResultCode or ResultObject is read as the envelope
                    // whatever the status, so server errors keep their code and message. Any other
                    // JSON is taken as the bare payload only on success, so true becomes
                    // ResultObject = true with a null ResultCode.
                    if (token_ is JObject o && (o.ContainsKey("ResultCode") || o.ContainsKey("ResultObject")))
                        return o.ToObject<ApiResultG<T>>(Reader);
                    if (status >= 200 && status < 300)
                        return new ApiResultG<T> { ResultObject = token_.ToObject<T>(Reader) };
                }
                // A non-JSON answer, or failed JSON without the envelope, ends up as a message. A
                // blank body gives a message like "HTTP 500".
                return new ApiResultG<T> { ResultMessage = string.IsNullOrWhiteSpace(text) ? "HTTP " + status : text };
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is JsonException)
            {
                return new ApiResultG<T> { ResultMessage = ex.Message };
            }
        }

        private async Task<(int status, string text, bool json)> RequestAsync(HttpMethod method, string path, object body, CancellationToken token, Dictionary<string, object> queryParams)
        {
            // Exactly one slash joins BaseUrl and path, whatever their ends look like.
            var url = new StringBuilder(BaseUrl.TrimEnd('/')).Append('/').Append((path ?? "").TrimStart('/'));
            // A path that already carries a query gets the parameters appended with &.
            var sep = path != null && path.Contains("?") ? '&' : '?';
            foreach (var p in queryParams ?? new Dictionary<string, object>())
            {
                // A collection, but not a string, repeats the key for each element, so ids [1,2]
                // gives ids=1&ids=2. Null values, and null elements inside a collection, are left
                // out.
                var values = p.Value is IEnumerable e && !(p.Value is string) ? e.Cast<object>() : new[] { p.Value };
                foreach (var v in values.Where(v => v != null))
                {
                    url.Append(sep).Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(ToQueryValue(v)));
                    sep = '&';
                }
            }
            using (var request = new HttpRequestMessage(method, url.ToString()))
            {
                request.Headers.Accept.ParseAdd("application/json");
                if (body != null)
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                using (var response = await SharedStatuses.HttpClient.SendAsync(request, token).ConfigureAwait(false))
                {
                    var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var t = text?.TrimStart();
                    // An answer counts as JSON when it starts like an object, array or string, or
                    // when its content type names json. A bare number under text/plain does not
                    // count. An empty body returns before the content type is read.
                    var json = !string.IsNullOrEmpty(t) && (t[0] == '{' || t[0] == '[' || t[0] == '"' || response.Content.Headers.ContentType?.MediaType?.Contains("json") == true);
                    return ((int)response.StatusCode, text, json);
                }
            }
        }

        // Dates stay text until a member asks for a DateTime.
        private static JToken Parse(string text) => JToken.ReadFrom(new JsonTextReader(new System.IO.StringReader(text)) { DateParseHandling = DateParseHandling.None });

        private static string ToQueryValue(object v)
        {
            switch (v)
            {
                // Written in lowercase, unlike bool.ToString, which gives "True".
                case bool b: return b ? "true" : "false";
                // The sortable form yyyy-MM-ddTHH:mm:ss, without fractions or a time zone.
                case DateTime d: return d.ToString("s", CultureInfo.InvariantCulture);
                // Enums are sent by name, not by number.
                case Enum en: return en.ToString();
                // The invariant culture keeps '.' as the decimal separator whatever the device's
                // culture.
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }
}
