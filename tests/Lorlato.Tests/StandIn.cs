using System;
using System.Linq;
using Lorlato.Instruments;
using Microsoft.AspNetCore.Builder;

namespace Lorlato.Tests
{
    /// <summary>
    /// The instrument software's stand-in, on a free loopback port for one test.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        private readonly WebApplication mrApp;
        public readonly StandInState State = new StandInState();

        public StandIn()
        {
            mrApp = InstrumentStandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }, State);
            mrApp.StartAsync().Wait();
        }

        public string Url => mrApp.Urls.First();

        public void Dispose() => mrApp.StopAsync().Wait();
    }
}
