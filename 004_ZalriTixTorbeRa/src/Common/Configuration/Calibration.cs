/*
 * Holds calibration values and datalogger report values as untyped objects and object lists. Each
 * type has a copy constructor, Equals delegated to ObjectEquality.ObjectEquals and a matching
 * GetHashCode. Datalogger extends Calibration, so its copy constructor runs the Calibration one
 * first and then copies its own eight members. DataLoggerV300 carries the same eight report
 * members but does not derive from Calibration, and its copy constructor builds fresh lists
 * instead of sharing the source's.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Configuration
{
    public class Calibration
    {
        public object NbPolyVal { get; set; }
        public List<object> PolyCoef { get; set; }
        public List<object> PolyExpo { get; set; }
        public object CalibEN { get; set; }

        public Calibration() { }

        /// <summary>
        /// Shallow copy: the new object shares the same PolyCoef and PolyExpo list instances, so
        /// adding to a list through one object shows in the other.
        /// </summary>
        public Calibration(Calibration cal) 
        {
            this.NbPolyVal = cal.NbPolyVal;
            this.PolyCoef = cal.PolyCoef;
            this.PolyExpo = cal.PolyExpo;
            this.CalibEN = cal.CalibEN;
        }



        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // List members contribute through List<object>.GetHashCode, which is the default
            // reference-based hash, so their contents do not change the result.
            return HashCode.Combine(this.NbPolyVal, this.PolyCoef, this.PolyExpo, this.CalibEN);
        }
    }
    
    
    public class Datalogger : Calibration
    {
        public object ReportDate { get; set; } 
        public object NbCalibVal { get; set; } 
        public List<object> TargetVal { get; set; }
        public List<object> MeasVal { get; set; }
        public object EtalResult { get; set; } 
        public object CalibDate { get; set; } 
        public object CalibHour { get; set; } 
        public object CalibTZ { get; set; } 

        public Datalogger() : base() { }

        /// <summary>
        /// base(dl) has already copied NbPolyVal, PolyCoef, PolyExpo and CalibEN before this body
        /// runs; TargetVal and MeasVal below are shared with dl, not duplicated.
        /// </summary>
        public Datalogger(Datalogger dl) : base(dl)
        {
            this.ReportDate = dl.ReportDate;
            this.NbCalibVal= dl.NbCalibVal;
            this.TargetVal= dl.TargetVal;
            this.MeasVal= dl.MeasVal;
            this.EtalResult= dl.EtalResult;
            this.CalibDate= dl.CalibDate;
            this.CalibHour= dl.CalibHour;
            this.CalibTZ= dl.CalibTZ;
            
        }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            // The base hash already covers the four Calibration members, which are added again
            // below, and all twelve members end up in one HashCode.
            hash.Add(base.GetHashCode());
            hash.Add(this.NbPolyVal);
            hash.Add(this.PolyCoef);
            hash.Add(this.PolyExpo);
            hash.Add(this.CalibEN);
            hash.Add(this.ReportDate);
            hash.Add(this.NbCalibVal);
            hash.Add(this.TargetVal);
            hash.Add(this.MeasVal);
            hash.Add(this.EtalResult);
            hash.Add(this.CalibDate);
            hash.Add(this.CalibHour);
            hash.Add(this.CalibTZ);
            return hash.ToHashCode();
        }

    }

    public class DataLoggerV300 
    {
        public object ReportDate { get; set; }
        public object NbCalibVal { get; set; }
        public List<object> TargetVal { get; set; }
        public List<object> MeasVal { get; set; }
        public object EtalResult { get; set; }
        public object CalibDate { get; set; }
        public object CalibHour { get; set; }
        public object CalibTZ { get; set; }

        public DataLoggerV300() : base() { }

        /// <summary>
        /// dl.TargetVal and dl.MeasVal must be non-null, because foreach over a null list throws
        /// NullReferenceException.
        /// </summary>
        public DataLoggerV300(DataLoggerV300 dl) 
        {
            this.ReportDate = dl.ReportDate;
            this.NbCalibVal = dl.NbCalibVal;
            // A new list is filled element by element, so a later Add or Remove on either object's
            // list leaves the other untouched, while the elements themselves stay shared.
            this.TargetVal = new List<object>();
            foreach (var val in dl.TargetVal) 
            {
                this.TargetVal.Add(val);
            }
            this.MeasVal = new List<object>();
            foreach (var val in dl.MeasVal) 
            {
                this.MeasVal.Add(val);
            }
            this.EtalResult = dl.EtalResult;
            this.CalibDate = dl.CalibDate;
            this.CalibHour = dl.CalibHour;
            this.CalibTZ = dl.CalibTZ;

        }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.ReportDate, this.NbCalibVal, this.TargetVal, this.MeasVal, this.EtalResult, this.CalibDate, this.CalibHour, this.CalibTZ);
        }
    }
}
