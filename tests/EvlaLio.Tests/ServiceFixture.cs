// Starts the recruitment service stand-in (stubs/NorreTecService) once for the test classes of the
// "service" collection, on a free 127.0.0.1 port, and points NorreTecApi at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NorreTecService;
using Xunit;

namespace EvlaLio.Tests
{
    public class ServiceFixture : IDisposable
    {
        public ServiceFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // CodeBase is the build output even when the runner shadow-copies the assembly.
            var directory = Path.GetDirectoryName(new Uri(typeof(ServiceFixture).Assembly.CodeBase).LocalPath);
            Service = new RecruitmentService(Path.Combine(directory, "seed.json"));
            Service.Start(port);
            var root = "http://127.0.0.1:" + port;
            Environment.SetEnvironmentVariable("EVLALIO_AUTH_URL", root);
            Environment.SetEnvironmentVariable("EVLALIO_API_URL", root + "/v1.1/");
        }

        public RecruitmentService Service { get; private set; }

        public void Dispose()
        {
            Service.Stop();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
