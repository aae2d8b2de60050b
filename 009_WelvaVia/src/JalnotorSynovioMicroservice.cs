/*
 * Runs this microservice's gRPC server under the .NET generic host. StartAsync reads host and port
 * from configuration, falling back to defaults, and calls the static Start. Start registers the
 * authentication connector, asks the state controller to update its configuration, then begins
 * serving. The returned Server is kept in m_server so StopAsync can shut it down.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;
using JalnotorSoftwareCommon.Log;
using lanlaZa.Controller.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using RenroRio;
using WelvaVia.Controllers;
using WelvaVia.Grpc.Services;

namespace WelvaVia
{
    /// <summary>
    /// Hosted service that wires up authentication, loads configuration and starts the gRPC server
    /// on the host and port of the settings "host" and "port".
    /// </summary>
    public class JalnotorSynovioMicroservice : IHostedService
    {
        public const string KEY_HOST = "host";
        public const string KEY_PORT = "port";

        private readonly ILogger m_logger;
        private readonly IConfiguration m_configuration;
        private Server m_server = null;

        public JalnotorSynovioMicroservice(ILogger<JalnotorSynovioMicroservice> logger, IConfiguration configuration)
        {
            m_logger = logger;
            m_configuration = configuration;
        }

        /// <summary>
        /// Sets the authentication connector, loads configuration.ini and serves RenroRioPublicService
        /// with one DataFlowService (its ring buffer holds the listening sessions) on host:port.
        /// </summary>
        public static Server Start(string host, int port)
        {
            // The connector is set before server.Start, so it is in place before any request can
            // arrive.
            AuthenticationController.getInstance().setConnector(new AuthenticationConnector());
            // A failed update is only logged; the server still starts with whatever configuration
            // the controller holds.
            if (!RenroRioStateController.getInstance().update())
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem("Cannot update configuration", EnuLogLevel.ERROR));
            }

            // A single DataFlowService instance is bound, so any state it keeps is shared by every
            // client call.
            Server server = new Server
            {
                Services = { RenroRioPublicService.BindService(new DataFlowService()) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) }
            };
            server.Start();
            RenroRioStateController.getInstance().Logger.add(new LogItem($"JalnotorSynovioMicroservice Server listening on {host} : {port}"));
            return server;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            string host = m_configuration[KEY_HOST] ?? JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            // With --port 50054 on the command line this gives 50054, and with no port key the
            // PORT_SYNOVIO_REMOTE_API constant is used. A non-numeric value makes int.Parse throw
            // FormatException, so StartAsync fails before any server exists.
            int port = int.Parse(m_configuration[KEY_PORT] ?? JalnotorGrpcConstants.PORT_SYNOVIO_REMOTE_API.ToString());
            m_logger.LogInformation("Starting JalnotorSynovioMicroservice Daemon...");
            m_server = Start(host, port);
            m_logger.LogInformation($"Listening on {host}:{port}");
            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            m_logger.LogInformation("Stopping JalnotorSynovioMicroservice Daemon...");
            // m_server is still null when StartAsync never ran or threw; a completed task is then
            // returned and nothing is shut down.
            return m_server?.ShutdownAsync() ?? Task.CompletedTask;
        }
    }
}
