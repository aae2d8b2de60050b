/*
 * Turns received network payloads into decoded model objects. A raw buffer is first parsed as a
 * protobuf GenericMessage. If it holds a Synovio packet-received event, the event goes to the
 * second Get overload, which picks SynovioLocation, SynovioDiagnostics, SynovioBatteryVoltage or
 * SynovioSensorData by destination endpoint. Both Get overloads return object, or null when
 * nothing matches or a step fails, and each first resets the stored failure text. The three
 * Get...Object helpers build one model directly and only print failures.
 */
using Google.Protobuf;
using System;
using Synovio;

namespace NorteVo.Model.Synovio.Payload
{
	/// <summary>
	/// Synovio Payload Factory Klasse - Singleton
	/// </summary>
	public class SynovioPayloadFactory
    {
		/// <summary>
		/// Created on the first GetInstance call and returned by every later call. The constructor
		/// is private, so this is the only instance.
		/// </summary>
		private static SynovioPayloadFactory instance;

		/// <summary>
		/// Holds exception text from the most recent Get call only. An empty value means that call
		/// caught nothing, which includes the no-match cases that also return null.
		/// </summary>
		private string m_strLastExceptionMessage = String.Empty;

		public string StrLastExceptionMessage
		{
			get { return m_strLastExceptionMessage; }
		}

		private SynovioPayloadFactory()
		{
		}

		public static SynovioPayloadFactory GetInstance()
		{
			if (instance == null)
				instance = new SynovioPayloadFactory();

			return instance;
		}


		/// <summary>
		/// Result is parsed pb class.
		/// Search for a working PB class.
		/// Return null if no class was found.
		/// </summary>
		/// <param name="rawPayloadBuffer"></param>
		/// <returns></returns>
		public object Get(byte[] rawPayloadBuffer)
		{
			m_strLastExceptionMessage = String.Empty;// reset last exception message

			var genericMsgReceived = new GenericMessage();

			// Only InvalidProtocolBufferException is caught here; any other exception thrown by
			// ParseFrom reaches the caller.
			try
			{
				// Parse received payload to generic message container
				genericMsgReceived = GenericMessage.Parser.ParseFrom(rawPayloadBuffer);
			}
			catch (InvalidProtocolBufferException ex)
			{
				m_strLastExceptionMessage = ex.Message;
				return null;
			}

			// Both the Synovio part and its PacketReceivedEvent must be present. Any other
			// GenericMessage content gives null with an empty message.
			if (null != genericMsgReceived.Synovio && null != genericMsgReceived.Synovio.PacketReceivedEvent)
			{
				var wpMobileMessage = new SynovioReceivedMessage(rawPayloadBuffer);
				// GetInstance returns this same object, so the inner Get resets the message again
				// and leaves in it only what the endpoint dispatch records.
				return GetInstance().Get(wpMobileMessage.SynovioRxDataObject);
			}

			return null;
		}

		/// <summary>
		/// Get PacketReceivedEvent Container and check which synovio payload model is required.
		/// </summary>
		/// <param name="receivedPacket"></param>
		/// <returns></returns>
		public object Get(PacketReceivedEvent receivedPacket)
		{
			m_strLastExceptionMessage = String.Empty;// reset last exception message

			// A null packet gives null with the message left empty by the reset above.
			if (null == receivedPacket)
				return null;

            // Endpoints are checked in this order: location, diagnostic, battery, then twelve
            // sensor endpoints that all go to SynovioSensorData. The first match returns, and an
            // unknown endpoint falls through to null.
            try
            {
                // location diagnostics
                if (NorteVoConstant.DESTINATION_ENDPOINT_LOCATION == receivedPacket.DestinationEndpoint)
                    return new SynovioLocation(receivedPacket.Payload.ToByteArray());

                // node diagnostics
                if ((NorteVoConstant.DESTINATION_ENDPOINT_DIAGNOSTIC == receivedPacket.DestinationEndpoint))
                    return new SynovioDiagnostics(receivedPacket.Payload.ToByteArray(), receivedPacket.SourceEndpoint);

                // battery information
                if(NorteVoConstant.DESTINATION_ENDPOINT_BATTERY == receivedPacket.DestinationEndpoint)
                {
                    return new SynovioBatteryVoltage(receivedPacket.Payload.ToByteArray());
                }

                // sensor data
                if ((NorteVoConstant.DESTINATION_ENDPOINT_MOVEMENT == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_TEMPERATURE == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_TEMPERATURE_HUMIDITY == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_DIGITAL_INPUT == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_DIGITAL_OUTPUT == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_ANTI_TEARING == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_MAGNETIC_DETECTION == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_ANGULAR == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_ANALOG_INPUT == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_TPROBE == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_PIR == receivedPacket.DestinationEndpoint) ||
                    (NorteVoConstant.DESTINATION_ENDPOINT_TOUCH == receivedPacket.DestinationEndpoint))
                    return new SynovioSensorData(receivedPacket.Payload.ToByteArray());
			}
			catch (Exception ex)
			{
				// Exceptions from the model constructors land here and give null.
				// SynovioSensorData catches its own parse errors inside Parse, so such a payload
				// still comes back as an object whose SensorResult keeps its default values.
				m_strLastExceptionMessage = ex.Message;
			}

			// Reached either for an unmatched endpoint, with the message empty, or after a caught
			// exception, with the message set. StrLastExceptionMessage tells the two cases apart.
			return null;
		}

        /// <summary>
        /// Builds a location model without any endpoint check. Failures are printed to the console
        /// and give null, and StrLastExceptionMessage is left unchanged.
        /// </summary>
        public object GetLocationObject(byte[] _loc_payload)
        {
            try
            {
                return new SynovioLocation(_loc_payload);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a diagnostics model from the given source endpoint without checking the
        /// destination. Failures only print and give null.
        /// </summary>
        public object GetDiagnosticsObject(byte[] _diag_payload, uint _src_endpoint)
        {
            try
            {
                return new SynovioDiagnostics(_diag_payload, _src_endpoint);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a sensor model without checking the endpoint. Parse errors are caught inside
        /// SynovioSensorData itself, so null here comes only from a failure outside Parse.
        /// </summary>
        public object GetSensorDataObject(byte[] _sensor_payload)
        {
            try
            {
                return new SynovioSensorData(_sensor_payload);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }
	}
    }
