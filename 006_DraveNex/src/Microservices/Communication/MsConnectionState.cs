namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Authentication state
    /// </summary>
    public enum MsConnectionState
    {
        /// <summary>
        /// Client is not authenticated to the microservice
        /// </summary>
        Offline,
        /// <summary>
        /// Client is authenticated to the microservice
        /// </summary>
        Online
    }
}
