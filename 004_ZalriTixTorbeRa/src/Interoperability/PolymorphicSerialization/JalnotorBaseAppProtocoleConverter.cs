/*
 * Serializes JalnotorBaseAppProtocole values as a wrapper object: an integer TypeDiscriminator
 * names the concrete subclass, and TypeValue holds that subclass serialized on its own. Write
 * tests the value against each known subclass, writes the matching number, then hands the object
 * to JsonSerializer. Read walks the same layout token by token and hands the inner object back to
 * JsonSerializer as the chosen subclass. Both directions build their own options and ignore the
 * caller's, so this converter is not registered for the inner call. A malformed layout raises
 * JsonException, and an unknown type or number raises NotSupportedException.
 */
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Interoperability.Model;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Interoperability.PolymorphicSerialization
{
    public class JalnotorBaseAppProtocoleConverter : JsonConverter<JalnotorBaseAppProtocole>
    {
        /// <summary>
        /// These numbers are written as TypeDiscriminator and read back, so each value is part of
        /// the stored JSON format and renumbering breaks existing data. Value 0 is never written,
        /// and when read it falls into the default branch.
        /// </summary>
        private enum TypeJalnotorBaseAppProtocoleDiscriminator : int
        {
            JalnotorBaseAppProtocole = 0,
            JalnotorBleAppProtocole = 1,
            JalnotorBleEmulatedAppProtocol = 2,
            JalnotorBleScannerAppProtocol = 3,
            JalnotorLoRaAppProtocole = 4,
            JalnotorQuuppaAppProtocole = 5,
            RenroRioAppProtocole = 6
        }

        /// <summary>
        /// Accepts the base type and every type assignable to it, so the converter is also chosen
        /// for a declared subclass.
        /// </summary>
        public override bool CanConvert(Type type)
        {
            return typeof(JalnotorBaseAppProtocole).IsAssignableFrom(type);
        }

        public override JalnotorBaseAppProtocole? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The caller's options are not used. Nulls are skipped, enums are read as strings, and
            // ObjectToInferredTypesConverter handles object-typed members, unlike the set Write
            // builds.
            JsonSerializerOptions optionsProcess = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                Converters = {new JsonStringEnumConverter(), new ObjectToInferredTypesConverter() }
            };

            // The serializer must call in with the reader on the wrapper's opening brace.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }

            // TypeDiscriminator must be the first property, so JSON that lists TypeValue first is
            // rejected even though it is otherwise valid.
            if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "TypeDiscriminator")
            {
                throw new JsonException();
            }

            // Only a JSON number is accepted, so a quoted "1" fails. GetInt32 itself throws for a
            // number such as 1.5 that does not fit an Int32.
            if (!reader.Read() || reader.TokenType != JsonTokenType.Number)
            {
                throw new JsonException();
            }

            // The cast does not check range, so 9 becomes an undefined enum value and ends in the
            // default branch.
            TypeJalnotorBaseAppProtocoleDiscriminator typeDiscriminator = (TypeJalnotorBaseAppProtocoleDiscriminator)reader.GetInt32();
            JalnotorBaseAppProtocole answer;
            switch (typeDiscriminator)
            {
                case TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleAppProtocole:
                    // The property after the discriminator must be TypeValue. If that token is
                    // neither a string nor a property name, GetString throws
                    // InvalidOperationException rather than JsonException.
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    // Deserialize consumes the whole inner object and leaves the reader on its
                    // closing brace, so the single Read after the switch reaches the wrapper's
                    // closing brace.
                    answer = (JalnotorBleAppProtocole)JsonSerializer.Deserialize(ref reader, typeof(JalnotorBleAppProtocole), optionsProcess);
                    break;
                case TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleEmulatedAppProtocol:
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    answer = (JalnotorBleEmulatedAppProtocol)JsonSerializer.Deserialize(ref reader, typeof(JalnotorBleEmulatedAppProtocol), optionsProcess);
                    break;
                case TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleScannerAppProtocol:
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    answer = (JalnotorBleScannerAppProtocol)JsonSerializer.Deserialize(ref reader, typeof(JalnotorBleScannerAppProtocol), optionsProcess);
                    break;
                case TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorLoRaAppProtocole:
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    answer = (JalnotorLoRaAppProtocole)JsonSerializer.Deserialize(ref reader, typeof(JalnotorLoRaAppProtocole), optionsProcess);
                    break;
                case TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorQuuppaAppProtocole:
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    answer = (JalnotorQuuppaAppProtocole)JsonSerializer.Deserialize(ref reader, typeof(JalnotorQuuppaAppProtocole), optionsProcess);
                    break;
                case TypeJalnotorBaseAppProtocoleDiscriminator.RenroRioAppProtocole:
                    if (!reader.Read() || reader.GetString() != "TypeValue")
                    {
                        throw new JsonException();
                    }

                    if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
                    {
                        throw new JsonException();
                    }

                    answer = (RenroRioAppProtocole)JsonSerializer.Deserialize(ref reader, typeof(RenroRioAppProtocole), optionsProcess);
                    break;
                // Reached for discriminator 0 (the base type) and for any number outside the
                // declared values.
                default:
                    throw new NotSupportedException();
            }

            // No property may follow TypeValue. Stopping here leaves the reader on the wrapper's
            // last token, where the serializer expects a converter to end.
            if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException();
            }

            return answer;
        }

        public override void Write(Utf8JsonWriter writer, JalnotorBaseAppProtocole value, JsonSerializerOptions options)
        {
            // Fresh options as in Read but without ObjectToInferredTypesConverter. Null members
            // are left out of the TypeValue object.
            JsonSerializerOptions optionsProcess = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                Converters = {new JsonStringEnumConverter() }
            };

            // Output shape for a LoRa value is {"TypeDiscriminator":4,"TypeValue":{...}}, in the
            // property order Read requires.
            writer.WriteStartObject();
            // The type tests run in this order and the first match wins, so a type deriving from
            // one listed earlier would get the earlier discriminator. The base type or an unlisted
            // subclass reaches the throw after the opening brace is already written.
            if (value is JalnotorBleAppProtocole ble1)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleAppProtocole);
                writer.WritePropertyName("TypeValue");
                // Serialized with its concrete static type, so members declared only on the
                // subclass are included.
                JsonSerializer.Serialize(writer, ble1, optionsProcess);
            }
            else if (value is JalnotorBleEmulatedAppProtocol ble2)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleEmulatedAppProtocol);
                writer.WritePropertyName("TypeValue");

                JsonSerializer.Serialize(writer, ble2, optionsProcess);
            }
            else if(value is JalnotorBleScannerAppProtocol ble3)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorBleScannerAppProtocol);
                writer.WritePropertyName("TypeValue");

                JsonSerializer.Serialize(writer, ble3, optionsProcess);
            }
            else if (value is JalnotorLoRaAppProtocole ble4)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorLoRaAppProtocole);
                writer.WritePropertyName("TypeValue");

                JsonSerializer.Serialize(writer, ble4, optionsProcess);
            }
            else if (value is JalnotorQuuppaAppProtocole ble5)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.JalnotorQuuppaAppProtocole);
                writer.WritePropertyName("TypeValue");

                JsonSerializer.Serialize(writer, ble5, optionsProcess);
            }
            else if (value is RenroRioAppProtocole ble6)
            {
                writer.WriteNumber("TypeDiscriminator", (int)TypeJalnotorBaseAppProtocoleDiscriminator.RenroRioAppProtocole);
                writer.WritePropertyName("TypeValue");

                JsonSerializer.Serialize(writer, ble6, optionsProcess);
            }
            else
                throw new NotSupportedException();

            writer.WriteEndObject();
        }


    }
}
