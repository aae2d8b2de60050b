using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using lanlaZa.Controller.Bluetooth;
using lanlaZa.Model.Bluetooth;

using melvoFen.Core.Configuration;

using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

namespace melvoFen.Core.Controller.Bluetooth
{
    /// <summary>
    /// The text exchange with a connected device over the Nordic UART service, shared by the BlueZ and the
    /// Windows connectors: a command goes out as one text line "command [password] [arguments]", and the
    /// reply is the text the device notifies back, its packets until none comes for a short while.
    /// </summary>
    internal class UartExchange
    {
        //! Nordic UART service: commands are written to TX, replies are notified on RX
        public const string UUID_NORDIC_UART_SERVICE = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
        public const string UUID_NORDIC_UART_RX = "6e400003-b5a3-f393-e0a9-e50e24dcca9e";
        public const string UUID_NORDIC_UART_TX = "6e400002-b5a3-f393-e0a9-e50e24dcca9e";

        private const int COMMAND_TIMEOUT_MS = 5000;
        private const int LONG_COMMAND_TIMEOUT_MS = 30000;
        private const int REPLY_QUIET_MS = 200;
        private const int LONG_REPLY_QUIET_MS = 2000;

        private readonly StringBuilder m_reply = new StringBuilder();
        private readonly SemaphoreSlim m_replyReceived = new SemaphoreSlim(0);

        /// <summary>
        /// A packet notified by the device.
        /// </summary>
        public void received(byte[] data)
        {
            lock (m_reply)
            {
                m_reply.Append(Encoding.UTF8.GetString(data));
            }
            m_replyReceived.Release();
        }

        /// <summary>
        /// Writes the command with write (false: not written) and collects the reply; a failure is logged.
        /// </summary>
        public async Task<BluetoothResults> sendAsync(BleConnectedCommand command, Func<byte[], Task<bool>> write)
        {
            string text = command.command;
            if (!string.IsNullOrEmpty(command.password)) text += " " + command.password;
            if (!string.IsNullOrEmpty(command.arguments)) text += " " + command.arguments;

            lock (m_reply)
            {
                m_reply.Clear();
            }
            while (m_replyReceived.CurrentCount > 0)
            {
                m_replyReceived.Wait(0);
            }

            try
            {
                if (!await write(Encoding.UTF8.GetBytes(text))
                    || !await m_replyReceived.WaitAsync(command.isLongWaitCommand ? LONG_COMMAND_TIMEOUT_MS : COMMAND_TIMEOUT_MS))
                {
                    return failed();
                }
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
                return failed();
            }
            while (await m_replyReceived.WaitAsync(command.isLongWaitCommand ? LONG_REPLY_QUIET_MS : REPLY_QUIET_MS))
            {
            }

            lock (m_reply)
            {
                return new BluetoothResults(ErrorServiceHandlerBase.ERR_OK, m_reply.ToString());
            }
        }

        private static BluetoothResults failed()
        {
            return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED));
        }
    }
}
