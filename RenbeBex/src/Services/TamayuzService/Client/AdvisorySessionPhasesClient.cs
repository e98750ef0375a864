/*
 * Wraps one GET endpoint that fetches completed advisory session phases for a registration, and
 * turns its JSON reply into an ApiResultG of a phase list. The async method builds the query URL
 * from BaseUrl, sends the request through the injected HttpClient, and passes the response to
 * ReadObjectResponseAsync, which deserializes it with the lazily built serializer settings. A 200
 * reply yields the parsed object, a 204 reply yields null, and any other status or a JSON parse
 * failure raises ApiException carrying the status, the body text and the headers. ConvertToString
 * turns query values into invariant-culture strings.
 */
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService.Contracts;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Runtime.Serialization;

namespace RenbeBex.Services.TamayuzService.Client
{

	public class AdvisorySessionPhasesClient
	{
		private System.Net.Http.HttpClient _httpClient;
		private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

		public AdvisorySessionPhasesClient()
		: this(SharedStatuses.HttpClient)
		{
		}

		public string BaseUrl { get; set; } = "https://api.portal.example/Tamayuz";

		public AdvisorySessionPhasesClient(System.Net.Http.HttpClient httpClient)
		{
			_httpClient = httpClient;
			// The settings object is built on first use of JsonSerializerSettings and then reused,
			// so every deserialization in this client sees the same instance.
			_settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(() =>
			{
				var settings = new Newtonsoft.Json.JsonSerializerSettings();
				return settings;
			});
		}

		protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

		/// <exception cref="RenbeBex.Services.CommonContracts.ApiException">A server side error occurred.</exception>
		public System.Threading.Tasks.Task<ApiResultG<System.Collections.Generic.List<AdvisorySessionPhase>>> GetCompletedAdvisorySessionPhasesAsync(int RegistrationId)
		{ 
			return GetCompletedAdvisorySessionPhasesAsync(RegistrationId, System.Threading.CancellationToken.None);
		}
	
		/// <exception cref="RenbeBex.Services.CommonContracts.ApiException">A server side error occurred.</exception>
		public async System.Threading.Tasks.Task<ApiResultG<System.Collections.Generic.List<AdvisorySessionPhase>>> GetCompletedAdvisorySessionPhasesAsync(int RegistrationId, System.Threading.CancellationToken cancellationToken)
		{
			var urlBuilder_ = new System.Text.StringBuilder();
			// TrimEnd stops a BaseUrl ending in a slash from producing a double slash before the
			// path; a null BaseUrl leaves only the relative path.
			urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/api/AdvisorySessionPhases/GetCompletedAdvisorySessionPhases?");
			urlBuilder_.Append(System.Uri.EscapeDataString("RegistrationId") + "=").Append(System.Uri.EscapeDataString(ConvertToString(RegistrationId, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
			// Drops the trailing ampersand left by the parameter loop, so "...?RegistrationId=42&"
			// becomes "...?RegistrationId=42".
			urlBuilder_.Length--;

			var client_ = _httpClient;
			using (var request_ = new System.Net.Http.HttpRequestMessage())
			{
				request_.Method = new System.Net.Http.HttpMethod("GET");
				request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

				var url_ = urlBuilder_.ToString();
				// RelativeOrAbsolute lets the URI be created even when BaseUrl is null and only
				// the relative path remains.
				request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

				// ResponseHeadersRead returns once the headers arrive, so the body is still unread
				// here; that is why the response is only disposed in the finally block after
				// reading it.
				var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
				try
				{
					// Response headers and content headers are merged into one dictionary, with a
					// content header replacing a response header of the same name, for use in
					// ApiException.
					var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
					if (response_.Content != null && response_.Content.Headers != null)
					{
						foreach (var item_ in response_.Content.Headers)
							headers_[item_.Key] = item_.Value;
					}

					var status_ = ((int)response_.StatusCode).ToString();
					if (status_ == "200")
					{
						var objectResponse_ = await ReadObjectResponseAsync<ApiResultG<System.Collections.Generic.List<AdvisorySessionPhase>>>(response_, headers_).ConfigureAwait(false);
						return objectResponse_.Object;
					}
					else
					{
					// At this point the status is not 200, so this throws for everything except
					// 204, which falls through to the null default result below.
					if (status_ != "200" && status_ != "204")
					{
						var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
						throw new ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseData_, headers_, null);
					}
					}
					return default(ApiResultG<System.Collections.Generic.List<AdvisorySessionPhase>>);
				}
				finally
				{
					if (response_ != null)
						response_.Dispose();
				}
			}
		}

		/// <summary>Indicates whether the response content should be read as a string instead of a stream.</summary>
		public bool ReadResponseAsString { get; set; }

		/// <summary>
		/// Reads the body in one of two modes chosen by ReadResponseAsString: as a whole string,
		/// which is kept and returned for error reports, or as a stream fed straight to the
		/// serializer, which leaves the text empty. A missing response or content yields a default
		/// value instead of an exception.
		/// </summary>
		protected virtual async System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(System.Net.Http.HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers)
		{
			if (response == null || response.Content == null)
			{
				return new ObjectResponseResult<T>(default(T), string.Empty);
			}

			if (ReadResponseAsString)
			{
				var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				try
				{
					var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
					return new ObjectResponseResult<T>(typedBody, responseText);
				}
				catch (Newtonsoft.Json.JsonException exception)
				{
					var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
					throw new ApiException(message, (int)response.StatusCode, responseText, headers, exception);
				}
			}
			else
			{
				try
				{
					using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
					using (var streamReader = new System.IO.StreamReader(responseStream))
					using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
					{
						var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
						var typedBody = serializer.Deserialize<T>(jsonTextReader);
						return new ObjectResponseResult<T>(typedBody, string.Empty);
					}
				}
				catch (Newtonsoft.Json.JsonException exception)
				{
					var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
					throw new ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
				}
			}
		}

		/// <summary>
		/// Formats a query value: an enum member with EnumMember uses that attribute's value, bool
		/// becomes lowercase "true" or "false", byte[] becomes Base64, and other arrays are joined
		/// with commas item by item, so an int array of 1 and 2 gives "1,2". Everything else,
		/// including enums without the attribute, goes through Convert.ToString with the given
		/// culture.
		/// </summary>
		private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
		{
			if (value is System.Enum)
			{
				string name = System.Enum.GetName(value.GetType(), value);
				if (name != null)
				{
					var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
					if (field != null)
					{
						var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute))
							as System.Runtime.Serialization.EnumMemberAttribute;
						if (attribute != null)
						{
							return attribute.Value != null ? attribute.Value : name;
						}
					}
				}
			}
			else if (value is bool)
			{
				return System.Convert.ToString(value, cultureInfo).ToLowerInvariant();
			}
			else if (value is byte[])
			{
				return System.Convert.ToBase64String((byte[])value);
			}
			else if (value != null && value.GetType().IsArray)
			{
				var array = System.Linq.Enumerable.OfType<object>((System.Array)value);
				return string.Join(",", System.Linq.Enumerable.Select(array, o => ConvertToString(o, cultureInfo)));
			}

			return System.Convert.ToString(value, cultureInfo);
		}
	}
}
