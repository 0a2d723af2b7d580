/*
 * Answers two kinds of network questions without throwing: whether a host name resolves to this
 * machine, and what Windows network diagnostic commands print. The two command methods each start
 * a hidden cmd.exe, read its redirected standard output to the end, and return that text or an
 * error message string. The methods share no state and can be called in any order.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Common
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Check if the IP address matches any of our network interfaces
        /// </summary>
        public static bool IsLocalIpAddress(string host)
        {
            // Any DNS failure, such as an unknown host name, is logged and falls through to the
            // false result.
            try
            {
                //Get IP address list for hosts by name 
                IPAddress[] hostIPs = Dns.GetHostAddresses(host);
                //Get local machine IP address list 
                IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());
                foreach (IPAddress hostIP in hostIPs)
                {
                    if (IPAddress.IsLoopback(hostIP))
                    {
                        return true;
                    }
                    foreach (IPAddress localIP in localIPs)
                    {
                        // One match is enough: a host with several addresses is local if any one
                        // of them is.
                        if (hostIP.Equals(localIP))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(string.Format("Failed to check if provided server is local, assuming not. {0}", ex));
            }
            return false;
        }

        public static string GetIpConfigOutput()
        {
            try
            {
                // UseShellExecute must be false for output redirection to work, and only stdout is
                // redirected, so anything the command writes to stderr is missing from the result.
                Process networkProcess = Process.Start(new ProcessStartInfo
                {
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = "cmd.exe",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Arguments = "/C ipconfig /all"
                });
                StringBuilder ipconfigResponse = new StringBuilder();
                // ReadToEnd blocks until the child closes stdout, so the loop body normally runs
                // once; it runs at least once, so output left in the pipe after exit is still read.
                do
                {
                    ipconfigResponse.Append(networkProcess.StandardOutput.ReadToEnd());
                }
                while (!networkProcess.HasExited);
                networkProcess.Close();
                return ipconfigResponse.ToString();
            }
            catch (Exception ex)
            {
                // Failures come back as text instead of an exception, so callers always get a
                // string.
                return "Failed to GetIpconfigOutput: " + ex.Message;
            }
        }

        public static string GetWirelessConfigOutput(bool showAllVisibleNetworks = true)
        {
            // With the flag set, cmd's & runs the networks listing after the interface listing,
            // and both write to one stdout, so the result holds both outputs in that order.
            string showNetworks = showAllVisibleNetworks ? " & netsh wlan show networks mode=bssid" : string.Empty;
            try
            {
                Process networkProcess = Process.Start(new ProcessStartInfo
                {
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = "cmd.exe",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Arguments = "/C netsh wlan show interface" + showNetworks
                });
                StringBuilder wirelessResponse = new StringBuilder();
                do
                {
                    wirelessResponse.Append(networkProcess.StandardOutput.ReadToEnd());
                }
                while (!networkProcess.HasExited);
                networkProcess.Close();
                return wirelessResponse.ToString();
            }
            catch (Exception ex)
            {
                return "Failed to GetWirelessConfigOutput: " + ex.Message;
            }
        }
    }
}
