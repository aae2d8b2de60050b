using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// Reads object-typed members as the CLR type the JSON token infers (bool, long or double,
    /// string) instead of JsonElement; arrays and objects stay JsonElement.
    /// Writes each value as its runtime type.
    /// </summary>
    public class ObjectToInferredTypesConverter : JsonConverter<object>
    {
        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.True:
                    return true;
                case JsonTokenType.False:
                    return false;
                case JsonTokenType.Number:
                    if (reader.TryGetInt64(out long l))
                    {
                        return l;
                    }
                    return reader.GetDouble();
                case JsonTokenType.String:
                    return reader.GetString();
                default:
                    using (JsonDocument document = JsonDocument.ParseValue(ref reader))
                    {
                        return document.RootElement.Clone();
                    }
            }
        }

        public override void Write(Utf8JsonWriter writer, object objectToWrite, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);
        }
    }
}
