// Start of the Synovio microservice:
//   dotnet run --project 009_WelvaVia [--host 127.0.0.1] [--port 50054]
// It runs until Ctrl+C or SIGTERM.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace WelvaVia
{
    class Program
    {
        static async Task Main(string[] args)
        {
            try
            {
                await new HostBuilder()
                .ConfigureAppConfiguration((hostingContext, config) =>
                {
                    config.AddCommandLine(args);
                })
                .ConfigureServices((hostContext, services) =>
                {
                    // As a registered IHostedService, the host calls StartAsync when it starts and
                    // StopAsync when it shuts down.
                    services.AddSingleton<IHostedService, JalnotorSynovioMicroservice>();
                })
                .ConfigureLogging((hostingContext, logging) =>
                {
                    logging.AddConsole();
                })
                .RunConsoleAsync();
            }
            catch (Exception ex)
            {
                // Any exception from building, starting or running the host lands here. Only its
                // message is printed, and Main then returns normally.
                Console.WriteLine("[Exception]\tOccurs in main Program : " + ex.Message);
            }
        }
    }
}
