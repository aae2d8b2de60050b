/*
 * Entry point that runs a generic .NET host for the Bluetooth microservice until the console
 * lifetime stops it, and prints any exception that escapes the host instead of rethrowing it.
 */
using System;
using System.Threading.Tasks;
using melvoFen.Core.Configuration;
using lanlaZa.Model.Bluetooth;
using JalnotorSoftwareCommon.Log;
using Grpc.Core;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using bluez.DBus;
using Tmds.DBus;
using Windows.Devices.Bluetooth.Advertisement;

namespace melvoFen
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
                    config.AddEnvironmentVariables();

                    if (args != null)
                    {
                        // Command-line arguments are added after environment variables, so a key
                        // set in both takes its command-line value.
                        config.AddCommandLine(args);
                    }
                })
                .ConfigureServices((hostContext, services) =>
                {
                    services.AddSingleton<IHostedService, JalnotorBluetoothMicroservice>();
                })
                .ConfigureLogging((hostingContext, logging) =>
                {
                    logging.AddConfiguration(hostingContext.Configuration.GetSection("Logging"));
                    logging.AddConsole();
                })
                .RunConsoleAsync();


            }
            catch (Exception ex)
            {
                // Main then returns normally, so the process exits with code zero even after this
                // failure.
                Console.WriteLine("[Exception]\tOccurs in main Program : " + ex.Message);
            }

        }


    }
}
