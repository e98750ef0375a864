/*
 * Extension helpers for streams, JSON, reflection-based property copying, URI probing, and small
 * string and collection checks. JSON goes through Newtonsoft.Json. The static
 * JsonSerializerSettings property is the only shared state, and any value set there applies to
 * both ToJsonString and ToJsonObject for every caller.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace BelneTro.Generic
{
    public static class BelneTroGenericExtensions
    {
        public static async Task<byte[]> ToByteArrayAsync(this Stream stream)
        {
            // 16kb buffer
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                // Reads from the stream's current position until ReadAsync returns 0, so a
                // 40,000-byte stream is copied in chunks of 16384, 16384 and 7232 bytes.
                while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// When null, Newtonsoft.Json's default settings are used.
        /// </summary>
        public static JsonSerializerSettings JsonSerializerSettings { get; set; }

        public static string ToJsonString(this object obj)
        {
            return JsonSerializerSettings == null
                ? JsonConvert.SerializeObject(obj)
                : JsonConvert.SerializeObject(obj, JsonSerializerSettings);
        }

        public static T ToJsonObject<T>(this string json)
        {
            return JsonSerializerSettings == null
                ? JsonConvert.DeserializeObject<T>(json)
                : JsonConvert.DeserializeObject<T>(json, JsonSerializerSettings);
        }

        public static bool IsEmpty(this string value)
        {
            // IsNullOrWhiteSpace alone already covers null and empty, so "   " returns true.
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value)) { return true; }
            return false;
        }

        /// <summary>
        /// Copies readable public properties of TSource onto a new TResult by matching name. Null
        /// values are skipped, so the target keeps its defaults, and a failure on one property,
        /// such as a type mismatch, only skips that property. TResult needs a parameterless
        /// constructor.
        /// </summary>
        public static TResult TakeCopy<TSource, TResult>(this TSource obj) where TSource : class
        {
            var sourceProps = typeof(TSource).GetProperties().ToList();
            var result = Activator.CreateInstance<TResult>();
            var resultType = typeof(TResult);

            foreach (var p in sourceProps)
            {
                try
                {
                    var getMethod = p.GetGetMethod();
                    if (getMethod == null) continue;

                    var pVal = getMethod.Invoke(obj, null);
                    if (pVal != null)
                    {
                        var setter = resultType.GetProperty(p.Name);
                        if (setter != null)
                        {
                            var setMethod = setter.GetSetMethod();
                            if (setMethod != null) setMethod.Invoke(result, new []{ pVal });
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            return result;
        }

        /// <summary>
        /// The copy is shallow, so reference-type values are shared with the source.
        /// </summary>
        public static T TakeCopy<T>(this T obj) where T: class => obj.TakeCopy<T, T>();

        public static bool IsValid(this Uri uri)
        {
            try
            {
                // A non-HTTP URI fails the cast, and an error status or network failure makes
                // GetResponse throw; each of these yields false. The call blocks until the
                // response arrives.
                var webRequest = (HttpWebRequest)WebRequest.Create(uri);
                webRequest.Method = "HEAD";
                using (webRequest.GetResponse()) { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A null collection returns false instead of throwing.
        /// </summary>
        public static bool HasAny<T>(this IEnumerable<T> collection) => collection != null && collection.Any();

        public static async Task<List<T>> ToListAsync<T>(this Task<IEnumerable<T>> source) => (await source).ToList();

        /// <summary>
        /// "abcdef" with length 3 gives "abc...", so the result can be up to length plus three
        /// characters.
        /// </summary>
        public static string Truncate(this string text, int length) => text.Length <= length ? text : text.Substring(0, length) + "...";
    }
}
