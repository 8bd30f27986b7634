using System;
using System.Net;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Serialization.JsonConverters
{
    /// <summary>
    /// HTML-escapes the string it reads or writes, so a name can't carry markup.
    /// </summary>
    public sealed class HtmlEscapeConverter : JsonConverter<string>
    {
        public override string ReadJson(JsonReader reader, Type objectType, string existingValue, bool hasExistingValue, JsonSerializer serializer) =>
            WebUtility.HtmlEncode((string)reader.Value);

        public override void WriteJson(JsonWriter writer, string value, JsonSerializer serializer) =>
            writer.WriteValue(WebUtility.HtmlEncode(value));
    }
}
