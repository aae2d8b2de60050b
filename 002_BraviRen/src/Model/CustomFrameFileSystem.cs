namespace BraviRen.Model
{
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using ZalriTix.TorbeRa.Common.Tools;
    using ZalriTix.TorbeRa.CustomFrames;

    /// <summary>
    /// The custom-frame file of the device manager (custom.json): the custom frames the user has
    /// defined, each a FrameCustomConfiguration.
    /// </summary>
    public class CustomFrameFileSystem
    {
        public List<FrameCustomConfiguration> customFrames { get; set; } = new List<FrameCustomConfiguration>();

        /// <summary>
        /// Reads the frames of a custom.json text; false (and no frame read) when it is not one.
        /// </summary>
        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());
                CustomFrameFileSystem file = JsonSerializer.Deserialize<CustomFrameFileSystem>(json, options);
                this.customFrames = file?.customFrames ?? new List<FrameCustomConfiguration>();
                return file != null;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the frames of other whose buffer no frame here has: on the same buffer, the frame
        /// already here is kept.
        /// </summary>
        public void merge(CustomFrameFileSystem other)
        {
            foreach (FrameCustomConfiguration frame in other.customFrames)
            {
                if (!this.customFrames.Exists(f => f.buffer == frame.buffer))
                    this.customFrames.Add(frame);
            }
        }

        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions() { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
        }
    }
}
