/*
 * Holds one table entry: a numeric code, its label, an optional associated type, and optional
 * condition key, index, end flag and metadata list that none of the tables in these files set.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;


namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    public class IDFcCommonInfo
    {
        public int identifiant { get; set; }
        public string description { get; set; }
        public Type? associatedType { get; set; } = null;
        public string? keyConditionProperty { get; set; } = null;
        //conditioned variables
        public int indexFinalData { get; set; }
        public int indexCondition { get; set; } //used for conditionned data
        public bool lastInformation { get; set; } = false;

        public List<string>?  matadataDescription { get; set;  } = null;
    }
}
