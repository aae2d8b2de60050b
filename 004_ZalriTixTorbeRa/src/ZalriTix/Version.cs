 /*
  * Reports the library's fixed name and the file version of the assembly that contains this code.
  */
 namespace ZalriTix{
    using System.Diagnostics;
    using System.Reflection;
    public class Version{
        /*///-------------CONSTANTE DU CLASSE-------------/*/
        static readonly private string LIB_NAME = "ZalriTix";

        /*///-------------VERSION API-------------/*/
        public static string getSoftwareName(){
            return Version.LIB_NAME;
        }

        public static string getVersion(){
            // The version is read from the file at the executing assembly's location, not from
            // assembly metadata.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }
    }
}
