/*
 * Holds one set of optional sensor readings, each a nullable field, together with a SensorFormats
 * flag set that records which readings are present. Merge overlays the non-null readings of
 * another instance as new copies, then ComputeFormat rebuilds the flags from scratch. The copy
 * constructor is simply Merge onto an empty object. ToString renders the present readings as one "
 * | "-separated line. Equality is delegated to ObjectEquality.ObjectEquals, and GetHashCode mixes
 * format with the readings.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Text;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class JalnotorSensorObject
	{
		/// <summary>
		/// Derived state that only ComputeFormat or a subclass writes, so after assigning readings
		/// directly, call ComputeFormat to keep it in step.
		/// </summary>
		public SensorFormats format { get; protected set; }
		public JalnotorDataObject temperature { get; set; }

		public JalnotorDataObject humidity { get; set; }

		public JalnotorCounterObject magnetic { get; set; }

		public JalnotorCounterObject movement { get; set; }

		/// <summary>
		/// Per-axis readings; ToString prints them only when the array has exactly three entries,
		/// as X, Y and Z.
		/// </summary>
		public JalnotorDataObject[] angular { get; set; }

		public JalnotorCounterObject digitalinput { get; set; }

		public JalnotorDataObject analoginput { get; set; }

		public JalnotorCounterObject digitaloutput { get; set; }

		public JalnotorCounterObject antitearing { get; set; }

		public JalnotorCounterObject pir { get; set; }

		public JalnotorIntegrityObject proxir { get; set; }
		public JalnotorCounterObject touch { get; set; }

		public JalnotorDotObject dot { get; set; }

		public JalnotorDataObject lux { get; set; }

		public JalnotorGpsObject gps { get; set; }

		public JalnotorSensorObject() { }

		/// <summary>
		/// Copies through Merge, so the copy also gets its format computed; a null other throws on
		/// the first field access.
		/// </summary>
		public JalnotorSensorObject(JalnotorSensorObject other)
		{
			Merge(other);
		}

		/// <summary>
		/// A field that is null in other keeps its current value here, so repeated merges
		/// accumulate readings and Merge never clears one.
		/// </summary>
		public void Merge(JalnotorSensorObject other)
		{
			if (other.temperature != null)
			{
				this.temperature = new JalnotorDataObject(other.temperature);
			}

			if (other.humidity != null)
			{
				this.humidity = new JalnotorDataObject(other.humidity);
			}

			if (other.magnetic != null)
			{
				this.magnetic = new JalnotorCounterObject(other.magnetic);
			}

			if (other.movement != null)
			{
				this.movement = new JalnotorCounterObject(other.movement);
			}

			// The array itself is new, but its elements are copied with Array.Copy rather than
			// through the element copy constructor used for the other fields.
			if (other.angular != null)
			{
				int angular_length = other.angular.Length;
				this.angular = new JalnotorDataObject[angular_length];
				Array.Copy(other.angular, this.angular, angular_length);
			}

			if (other.digitalinput != null)
			{
				this.digitalinput = new JalnotorCounterObject(other.digitalinput);
			}

			if (other.analoginput != null)
			{
				this.analoginput = new JalnotorDataObject(other.analoginput);
			}

			if (other.digitaloutput != null)
			{
				this.digitaloutput = new JalnotorCounterObject(other.digitaloutput);
			}

			if (other.antitearing != null)
			{
				this.antitearing = new JalnotorCounterObject(other.antitearing);
			}

			if (other.pir != null)
			{
				this.pir = new JalnotorCounterObject(other.pir);
			}

			if (other.proxir != null)
			{
				this.proxir = new JalnotorIntegrityObject(other.proxir);
			}
			if (other.touch != null)
			{
				this.touch = new JalnotorCounterObject(other.touch);
			}
			if (other.dot != null)
			{
				this.dot = new JalnotorDotObject(other.dot);
			}

			if (other.lux != null)
			{
				this.lux = new JalnotorDataObject(other.lux);
			}

			if (other.gps != null )
			{
				this.gps = new JalnotorGpsObject(other.gps);
			}
			// Recomputed after the overlay so the flags cover both the readings already present
			// and the newly merged ones.
			ComputeFormat();
		}

		/// <summary>
		/// Resets to Unknown, then ORs in one flag per non-null reading; for example, with only
		/// temperature and humidity set the result is Unknown | T | RH.
		/// </summary>
		public void ComputeFormat()
		{
			this.format = SensorFormats.Unknown;
			if (temperature != null) {
				format |= SensorFormats.T;
			}
			if (humidity != null) {
				format |= SensorFormats.RH;
			}
			if (magnetic != null) {
				format |= SensorFormats.MAG;
			}
			if (movement != null) {
				format |= SensorFormats.MOV;
			}
			if (angular != null) {
				format |= SensorFormats.ANG;
			}
			if (digitalinput != null) {
				format |= SensorFormats.DigiIn;
			}
			if (analoginput != null) {
				format |= SensorFormats.AnalogIn;
			}
			if (digitaloutput != null) {
				format |= SensorFormats.DigiOut;
			}
			if (pir != null) {
				format |= SensorFormats.PIR;
			}
			if (proxir != null)
			{
				format |= SensorFormats.PROXIR;
			}
			if (touch != null)
			{
				format |= SensorFormats.TOUCH;
			}

			if (lux != null)
			{
				format |= SensorFormats.LUX;
			}

			if (gps != null)
			{
				format |= SensorFormats.GPS;
			}
			if (antitearing != null)
            {
				format |= SensorFormats.AT;
            }

			if(dot != null)
            {
				format |= SensorFormats.DOT;
            }
		}

		/// <summary>
		/// Appends "&lt;flag&gt; &lt;value&gt; | " for each present reading, in this method's own
		/// order rather than field order; an object with no readings yields an empty string.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();

			if (humidity != null) {
				s.Append($"{SensorFormats.RH} {humidity} | ");
			}

			if (lux != null)
			{
				s.Append($"{SensorFormats.LUX} {lux} | ");
			}

			if (pir != null)
			{
				s.Append($"{SensorFormats.PIR} {pir} | ");
			}

			if (digitalinput != null)
			{
				s.Append($"{SensorFormats.DigiIn} {digitalinput} | ");
			}
			if (antitearing != null)
            {
				s.Append($"{SensorFormats.AT} {antitearing} | ");
			}

			if (analoginput != null)
			{
				s.Append($"{SensorFormats.AnalogIn} {analoginput} | ");
			}

			if (angular != null && angular.Length == 3)
			{
				s.Append($"{SensorFormats.ANG} X: {angular[0]}, Y: {angular[1]}, Z: {angular[2]} | ");
			}

			if (digitaloutput != null)
			{
				s.Append($"{SensorFormats.DigiOut} {digitaloutput} | ");
			}

			// Latitude, longitude, altitude and speed are each printed only when non-null, the
			// last three with a leading comma, and fix and satellite count are always appended.
			if (gps != null)
			{
				s.Append($"{SensorFormats.GPS}");
				if (gps.latitude != null)
				{
					s.Append($" latitude: {gps.latitude}");
				}

				if (gps.longitude != null)
				{
					s.Append($", longitude: {gps.longitude}");
				}

				if (gps.altitude != null)
				{
					s.Append($", altitude: {gps.altitude}");
				}

				if (gps.speed != null)
				{
					s.Append($", speed: {gps.speed}");
				}

				s.Append($", detected: {gps.fix}, satellite: {gps.satelliteNumber} | ");
			}

			if (magnetic != null)
			{
				s.Append($"{SensorFormats.MAG} {magnetic} | ");
			}

			if (movement != null)
			{
				s.Append($"{SensorFormats.MOV} {movement} | ");
			}

			if (proxir != null)
			{
				s.Append($"{SensorFormats.PROXIR} distance: {proxir.value}, integrity: {proxir.integrity} | ");
			}

			if (temperature != null)
			{
				s.Append($"{SensorFormats.T} {temperature} | ");
			}

			if (touch != null)
			{
				s.Append($"{SensorFormats.TOUCH} {touch} | ");
			}

			if (dot != null)
			{
				s.Append($"{SensorFormats.DOT} {dot} | ");
			}

			return s.ToString();
		}

		public override bool Equals(object o)
		{
			return ObjectEquality.ObjectEquals(this, o);
		}

		public override int GetHashCode()
		{
			var generator = new System.HashCode();
			generator.Add(this.format);
			generator.Add(this.temperature);
			generator.Add(this.humidity);
			generator.Add(this.magnetic);
			generator.Add(this.movement);
			generator.Add(this.angular);
			generator.Add(this.digitalinput);
			generator.Add(this.analoginput);
			generator.Add(this.digitaloutput);
			generator.Add(this.pir);
			generator.Add(this.proxir);
			generator.Add(this.touch);
			generator.Add(this.dot);
			generator.Add(this.lux);
			generator.Add(this.gps);
			return generator.ToHashCode();
		}
	}

	
}
