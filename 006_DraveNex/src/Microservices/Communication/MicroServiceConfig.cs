namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Settings of one microservice client: the name it is registered and found under.
    /// </summary>
    public class MicroServiceConfig
    {
        public string Username { get; set; }
    }
}
