/*
 * Reads date strings into DateTime for properties marked with this converter. A null reader or
 * null token yields null.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class DateConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null || reader.Value == null)
            {
                return null;
            }

            // The string must be month first, allow single-digit parts, and end in AM or PM under
            // en-US rules. Any other form throws FormatException.
            return DateTime.ParseExact((string)reader.Value, "M/d/yyyy h:m:s tt", CultureInfo.GetCultureInfo("en-US"));
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
