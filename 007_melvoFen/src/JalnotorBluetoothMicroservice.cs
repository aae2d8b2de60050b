using System;
using System.Threading;
using System.Threading.Tasks;
using bluez.DBus;
using melvoFen.Core.Configuration;
using melvoFen.Core.Grpc;
using melvoFen.Core.Wrapper;
using lanlaZa;
using lanlaZa.Controller.Authentication;
using lanlaZa.Interfaces;
using lanlaZa.Model.Bluetooth;
using JalnotorBluetooth;
using Grpc.Core;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Storage.Streams;
using lanlaZa.Interfaces.Authentication;
using JalnotorSoftwareCommon.Error;

namespace melvoFen
{
    /// <summary>
    /// Hosted service that wires up authentication, loads configuration and starts the gRPC server.
    /// Each startup step has its own try block, so a failure in one is written to the console and
    /// the later steps still run, except that a gRPC server that does not start fails the start.
    /// </summary>
    public class JalnotorBluetoothMicroservice : IHostedService, IDisposable
    {
        private readonly ILogger m_logger;
        private JalnotorBleServer m_bleServer = null;


        public JalnotorBluetoothMicroservice(ILogger<JalnotorBluetoothMicroservice> logger)
        {
            m_logger = logger;
        }

        public void Dispose()
        {

        }


        public Task StartAsync(CancellationToken cancellationToken)
        {

            try
            {
                IAuthenticationAPI oAuthConnector = new AuthenticationConnector();
                AuthenticationController.getInstance().setConnector(oAuthConnector);


                m_logger.LogInformation("Starting JalnotorBluetoothMicroservice Daemon...");

                if (BleMicroServiceConfiguration.getInstance().update())
                {
                    m_logger.LogInformation($"Update configuration SUCCESS ...");
                }
                else
                {
                    m_logger.LogInformation($"Cannot update configuration");
                }
            }

            catch (Exception ex)
            {
                // The suffix written after the message tells which startup step failed (001.0 to
                // 001.3).
                Console.WriteLine(ex.Message + "001.0");
            }


            try
            {
                /*
             * Start GRPC server
             */
                m_bleServer = new JalnotorBleServer();
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "001.1");
            }


            try
            {
                // If the constructor above threw, m_bleServer is still null here, and the
                // resulting exception is caught and printed with the 001.2 suffix, as is a server
                // that reports it could not start; either one fails the start.
                if (m_bleServer.StartService() != ErrorServiceHandlerBase.ERR_OK)
                {
                    throw new Exception("Cannot start the gRPC server ");
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "001.2");
                return Task.FromException(ex);
            }

            try
            {


                // StartAsync returns at once, so the host finishes starting with or without a
                // console; the host's console lifetime also stops it on Ctrl+C or SIGTERM.

                /*
                 * Manage console crtl+C event
                 */
                Console.CancelKeyPress += (s, args) =>
                {
                    // The returned task is discarded.
                    StopAsync(cancellationToken);
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "001.3");
            }
            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            m_logger.LogInformation("Stopping JalnotorBluetoothMicroservice Daemon...");
            m_bleServer?.StopAsyncService();
            return Task.CompletedTask;
        }
    }
}
