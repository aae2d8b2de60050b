namespace ZalriTix.TorbeRa.Common.Mqtt
{
    /// <summary>
    /// A message to publish to a gateway: its topic and its JSON payload.
    /// </summary>
    public class MqttSubmitObject
    {
        public string topic { get; set; }
        public string message { get; set; }
    }
}
