/*
 * xUnit tests for NetworkHelper: which hosts count as local, that a failed name lookup returns
 * false and is written with its stack trace to log.txt, and what the two configuration outputs
 * contain.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace Common.Tests
{
    public class NetworkHelperTests
    {
        [Fact]
        public void LocalhostIsLocal()
        {
            Assert.True(NetworkHelper.IsLocalIpAddress("localhost"));
        }

        [Fact]
        public void AnAddressOfThisMachineIsLocal()
        {
            // First throws if the machine has only loopback addresses, so the test fails rather
            // than passing on localhost alone.
            IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).First(ip => !IPAddress.IsLoopback(ip));
            Assert.True(NetworkHelper.IsLocalIpAddress(address.ToString()));
        }

        [Fact]
        public void AnOtherAddressIsNotLocal()
        {
            Assert.False(NetworkHelper.IsLocalIpAddress("203.0.113.7"));
        }

        [Fact]
        public void AnUnknownHostIsNotLocalAndIsLogged()
        {
            string logFile = Path.Combine(AppContext.BaseDirectory, "log.txt");
            // Removes any earlier log so the read below sees only this test's entries; File.Delete
            // ignores a missing file.
            File.Delete(logFile);
            // The .invalid top-level domain never resolves, so the lookup has to fail.
            Assert.False(NetworkHelper.IsLocalIpAddress("no-such-host.invalid"));
            string log = File.ReadAllText(logFile);
            Assert.Contains("Failed to check if provided server is local, assuming not. System.Net.Sockets.SocketException", log);
            // Exception text holds stack trace lines containing " at ", so this checks that the
            // whole exception was logged, not only its message.
            Assert.Contains(" at ", log);
        }

        [Fact]
        public void IpConfigOutputHoldsTheHostName()
        {
            Assert.Contains(Dns.GetHostName(), NetworkHelper.GetIpConfigOutput());
        }

        [Fact]
        public void WirelessConfigOutputAddsTheVisibleNetworks()
        {
            string interfaces = NetworkHelper.GetWirelessConfigOutput(false);
            string all = NetworkHelper.GetWirelessConfigOutput(true);
            // With true, the output must be the interface text followed by something more.
            Assert.StartsWith(interfaces, all);
            Assert.True(all.Length > interfaces.Length);
        }

        [Fact]
        public void IpConfigOutputTellsWhenCmdIsMissing()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            DirectoryInfo emptyFolder = Directory.CreateTempSubdirectory();
            // PATH is process-wide; pointing it at an empty folder leaves no program findable by
            // name.
            Environment.SetEnvironmentVariable("PATH", emptyFolder.FullName);
            try
            {
                Assert.StartsWith("Failed to GetIpconfigOutput:", NetworkHelper.GetIpConfigOutput());
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests without the
                // original PATH.
                Environment.SetEnvironmentVariable("PATH", path);
                emptyFolder.Delete();
            }
        }
    }
}
