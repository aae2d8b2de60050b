/*
 * Holds the licence rights for one feature: enrolled and maximum instance counts plus an
 * expiration date.
 */
using JalnotorSoftwareCommon.Model.Licence;
using System;

namespace lanlaZa.Model.Credentials
{
    public class UserLicenceRights
    {
        public EnuFeature Feature { get; set; }

        public UInt32 EnrolledInstances { get; set; }

        public UInt32 MaximumInstances { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
