/*
 * For each command-line argument prints whether NetworkHelper judges that host local, then prints
 * the text of its IP and wireless configuration outputs.
 */
using System;
using Common;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string host in args)
            {
                Console.WriteLine("{0} is local: {1}", host, NetworkHelper.IsLocalIpAddress(host));
            }
            Console.WriteLine(NetworkHelper.GetIpConfigOutput());
            Console.WriteLine(NetworkHelper.GetWirelessConfigOutput());
        }
    }
}
