/*
 * Holds one tag reading in a common shape (technology, identification, sensor, diagnostic and
 * location parts) and converts it to and from JSON with System.Text.Json. Decoding deserializes
 * into a temporary instance and then copies it into this one through CopyFrom. The JSON
 * constructor, the copy constructor and Copy all share that copy path.
 */
#region

using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Interoperability.Model;

#endregion

namespace ZalriTix.TorbeRa.Interoperability;

public class JalnotorBaseData : IJson, ICopy<JalnotorBaseData>
{
    #region MEMBERS

    /// <summary>
    /// Day/month/year with 24-hour time and milliseconds, formatted with the invariant culture so
    /// the result does not depend on the machine's locale.
    /// </summary>
    public const string timestampformat = @"dd/MM/yyyy HH:mm:ss.fff";

    #endregion

    #region Constructor

    public JalnotorBaseData()
    {
    }

    public JalnotorBaseData(JalnotorBaseData other)
    {
        CopyFrom(other);
    }

    /// <summary>
    /// The bool from fromJson is dropped, so blank input leaves a default instance with a fresh
    /// timestamp.
    /// </summary>
    public JalnotorBaseData(string json)
    {
        fromJson(json);
    }

    #endregion

    #region PROPERTIES

    public string? id { get; set; }
    public JalnotorTagTechno techno { get; set; }
    public string? version { get; set; }
    public string? type { get; set; }
    /// <summary>
    /// Set to the local time at construction; CopyFrom overwrites it with the source's value.
    /// </summary>
    public string timestamp { get; set; } = DateTime.Now.ToString(timestampformat, CultureInfo.InvariantCulture);
    public JalnotorProvider? provider { get; set; }

    //Data("payload":"")
    public string? payload { get; set; }

    //Data("identification":{})
    public JalnotorIdenficationObject? identification { get; set; }

    //Data("sensor":{})
    public JalnotorSensorObject? sensor { get; set; }

    //Data("diagnostic":{})
    public JalnotorDiagnosticObject? diagnostic { get; set; }

    //Data("localization":{})
    public JalnotorLocalizationData? localization { get; set; }
    public JalnotorDataloggerObject? datalogger { get; set; }

    public int rssi { get; set; }


    public string? idGateway { get; set; }

    #endregion

    public JalnotorBaseData Copy()
    {
        return new JalnotorBaseData(this);
    }

    public void CopyFrom(JalnotorBaseData o)
    {
        techno = o.techno;
        version = o.version;
        type = o.type;
        timestamp = o.timestamp;
        provider = o.provider;
        rssi = o.rssi;
        payload = o.payload;
        id = o.id;
        // Nested parts are rebuilt with copy constructors instead of taking the source references.
        // When a source part is null, the target keeps whatever it already held.
        if (o.localization != null) localization = new JalnotorLocalizationData(o.localization);
        if (o.identification != null) identification = new JalnotorIdenficationObject(o.identification);
        if (o.sensor != null) sensor = new JalnotorSensorObject(o.sensor);
        if (o.diagnostic != null) diagnostic = new JalnotorDiagnosticObject(o.diagnostic);
    }

    #region Interface IJson

    public override bool Equals(object? o)
    {
        return ObjectEquality.ObjectEquals(this, o);
    }

    /// <summary>
    ///     Decode Json
    /// </summary>
    public bool fromJson(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return false;

        var deserializeoption = new JsonSerializerOptions();
        deserializeoption.Converters.Add(new ObjectToInferredTypesConverter());

        // Deserializing into a separate instance and then copying keeps this object's identity.
        // Malformed JSON makes the serializer throw JsonException before anything is copied.
        var temp = JsonSerializer.Deserialize<JalnotorBaseData>(json, deserializeoption);
        CopyFrom(temp!);
        return true;
    }

    /// <summary>
    ///     Encode to Json
    /// </summary>
    public string toJson()
    {
        var options = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
    }

    /// <summary>
    /// Combines twelve of the properties; nested objects contribute their own hash codes.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(id);
        hash.Add(techno);
        hash.Add(version);
        hash.Add(type);
        hash.Add(timestamp);
        hash.Add(provider);
        hash.Add(payload);
        hash.Add(identification);
        hash.Add(sensor);
        hash.Add(diagnostic);
        hash.Add(localization);
        hash.Add(rssi);

        return hash.ToHashCode();
    }

    #endregion
}
