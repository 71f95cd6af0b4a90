/*
 * Reports whether one fixed host answers a ping within 100 milliseconds.
 */
using System;

 internal static class NetworkChecker
    {
        /// <summary>
        /// status starts as true and turns false only when every address in VerResultIP fails or
        /// Ping throws. With the single address here, one failed reply is enough.
        /// </summary>
        internal static bool IsNetworkAvailable()
        {
            Boolean status = true;
            string[] VerResultIP = new string[] { ResourceStrings.rd(2130898462) };

            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            int errorCount = 0;
            try
            {
                for (int i = 0; i < VerResultIP.Length; i++)
                {
                    // A timeout returns a non-Success status rather than throwing, while a host
                    // that cannot be resolved throws and lands in the catch.
                    System.Net.NetworkInformation.PingReply reply = pingSender.Send(VerResultIP[i], 100);
                    if (reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                    {
                        errorCount++;
                    }
                    if (errorCount == VerResultIP.Length)
                    {
                        status = false;
                    }
                }
            }
            catch
            {
                status = false;
            }
            return status;
        }
    }
