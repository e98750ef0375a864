// Some files name the untyped result APIResult; it is the same class.
global using APIResult = RenbeBex.Services.CommonContracts.ApiResult;

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenbeBex.Services.CommonContracts
{
    /// <summary>
    /// The portal's answer: a code ("RES00", "OPP00", "ERR..."), a message, the object and, for
    /// some calls, more details (a number or flag given back). ResultCode is null when the call
    /// failed without an answer from the portal.
    /// </summary>
    public class ApiResultG<T>
    {
        public string ResultCode { get; set; }
        public string ResultMessage { get; set; }
        public T ResultObject { get; set; }
        public string MoreDetails { get; set; }
    }

    /// <summary>An answer whose object is read as JSON (ResultObject.ToString() gives its text).</summary>
    public class ApiResult : ApiResultG<JToken>
    {
        /// <summary>The object's text (an uploaded file's address).</summary>
        public static explicit operator string(ApiResult result) => result?.ResultObject?.ToString();
    }

    /// <summary>
    /// A contract that keeps the JSON members it does not declare, so that one value can be read
    /// under several names (ArabicName, Name, Value, ...).
    /// </summary>
    public class ApiObject
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> ExtendedProperties { get; } = new Dictionary<string, JToken>();

        /// <summary>The value of the first of the names that is present, else default(T).</summary>
        protected T GetExtendedProp<T>(params string[] names)
        {
            foreach (var name in names)
                if (ExtendedProperties.TryGetValue(name, out var token) && token != null && token.Type != JTokenType.Null)
                    return token.ToObject<T>();
            return default;
        }

        /// <summary>Sets the first of the names that is present, else the first name.</summary>
        protected void SetExtendedProp(object value, params string[] names)
        {
            var name = names.FirstOrDefault(ExtendedProperties.ContainsKey) ?? names[0];
            ExtendedProperties[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        /// <summary>Two objects of one type that hold the same Id ("ID" or "Id") are equal (a lookup read twice).</summary>
        private string IdKey => GetExtendedProp<string>("ID", "Id");
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || obj is ApiObject other && other.GetType() == GetType() && IdKey != null && IdKey == other.IdKey;
        public override int GetHashCode() => IdKey?.GetHashCode() ?? base.GetHashCode();
        public static bool operator ==(ApiObject a, ApiObject b) => a?.Equals(b) ?? b is null;
        public static bool operator !=(ApiObject a, ApiObject b) => !(a == b);
    }

    /// <summary>An unexpected HTTP answer from the portal.</summary>
    public class ApiException : Exception
    {
        public int StatusCode { get; }
        public string Response { get; }
        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; }

        public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + (response == null ? "(null)" : response.Substring(0, Math.Min(response.Length, 512))), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
