/*
 * Wraps a Grpc.Core server that serves JalnotorBluetoothPublicService through
 * JalnotorBleServiceImplement on every IPv4 interface at port 50051, without TLS. The constructor
 * only builds the server, StartService begins listening, and StopAsyncService asks it to shut
 * down. Failures are logged through the shared BleMicroServiceConfiguration logger instead of
 * being thrown, and the two service methods report ERR_OK or ERR_UNHANDLED_EXCEPTION.
 */
using melvoFen.Core.Configuration;
using melvoFen.Core.Grpc.Services;
using lanlaZa.Interfaces.Service;
using JalnotorBluetooth;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;
using Grpc.Core;
using System;


namespace melvoFen.Core.Grpc
{

    public class JalnotorBleServer : IServiceMonitoring
    {

        /* Grpc server conf */
        private const int I_GRPC_DEFAULT_PORT = 50051;
        private const string S_GRPC_DEAFAULT_HOST = "0.0.0.0";

        /* Grpc server */
        private readonly Server m_server;




        public JalnotorBleServer()
        {
            try
            {
                Server server = new Server
                {
                    Services = {  JalnotorBluetoothPublicService.BindService(new JalnotorBleServiceImplement())},
                    Ports = { new ServerPort(S_GRPC_DEAFAULT_HOST, JalnotorBleServer.I_GRPC_DEFAULT_PORT, ServerCredentials.Insecure) }
                };

                this.m_server = server;
            }

            catch(Exception ex)
            {
                // If building the server fails, m_server stays null, so a later StartService call
                // throws inside its try and returns ERR_UNHANDLED_EXCEPTION.
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }
        }


        /// <summary>
        /// Start GRPC service
        /// </summary>
        public uint StartService()
        {

            try
            {
                m_server.Start();

                /* Log */
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"JalnotorBluetoothMicroservice Server listening on {S_GRPC_DEAFAULT_HOST} : {I_GRPC_DEFAULT_PORT}"));


                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                /* Log */
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));

                return ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
        }


        /// <summary>
        /// Stop GRPC service
        /// </summary>
        public uint StopAsyncService()
        {
            try
            {
                // ShutdownAsync returns a task that is not awaited, so ERR_OK means shutdown was
                // requested, not that it has finished.
                m_server.ShutdownAsync();

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                /* Log */
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));

                return ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
        }
    }
}
