using System.Collections.Generic;

namespace JalnotorSoftwareCommon.Model.Licence
{
    /// <summary>
    /// A licence: data entries, each with the signature at the same index.
    /// </summary>
    public class JALNOTORLicence
    {
        public List<string> datas = new List<string>();
        public List<string> signs = new List<string>();
    }
}
