namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Communication through one registered microservice, chosen by name; each kind gives its own
    /// forms of commands and data flow.
    /// </summary>
    public abstract class MsCommunication
    {
        public abstract bool setMicroservice(string strMsName);
        public abstract string getMicroserviceName();
    }
}
