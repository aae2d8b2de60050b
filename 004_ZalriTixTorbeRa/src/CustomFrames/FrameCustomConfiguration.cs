/*
 * Holds a custom frame configuration (version, type, format, buffer text and a list of decoded
 * items) and converts it to and from JSON through the IJson methods. fromJson deserializes into a
 * temporary instance, then copies that instance into this one with copy.
 */
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Tools;
using System.Text.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System.Text.Json.Serialization;
using ZalriTix.TorbeRa.CustomFrames.Syntax;

namespace ZalriTix.TorbeRa.CustomFrames;

public class FrameCustomConfiguration : IJson
{

    public string version { get; set; }
    
    public object type { get; set; }

    
    public object format { get; set; }

    public string buffer { get; set; }

    public List<FrameCustomItem> infos { get; set; }

    /// <summary>
    /// Copies field by field, giving infos and each item's metadata new lists so later edits to o's
    /// lists do not reach this object; o.infos and every item's metadata must be non-null or the
    /// loop throws.
    /// </summary>
    public void copy(FrameCustomConfiguration o)
    {
        this.version = o.version;
        this.type = o.type;
        this.format = o.format;
        this.buffer = o.buffer;
        this.infos = new List<FrameCustomItem>();
        foreach (var item in o.infos)
        {
            this.infos.Add(new FrameCustomItem() { 
                computeKey = item.computeKey,
                description = item.description, 
                isLastInformation = item.isLastInformation, 
                metadata = new List<String>(item.metadata), 
                userDescription = item.userDescription, 
                value = item.value 
            });
        }
    }

    /// <summary>
    /// Any exception, including a null payload from the JSON literal null reaching copy, is
    /// swallowed and reported as false.
    /// </summary>
    public bool fromJson(string json)
    {
        try
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new ObjectToInferredTypesConverter());
            FrameCustomConfiguration payload = JsonSerializer.Deserialize<FrameCustomConfiguration>(json, options);
            this.copy(payload);
            return true;
        }catch{
            return false;
        }
    }

    public string toJson()
    {
        var options = new JsonSerializerOptions() { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
        return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
    }

}
