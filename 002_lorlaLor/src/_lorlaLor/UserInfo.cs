/*
 * Derives a machine identifier from a network adapter's MAC address. GetMacAddress takes the first
 * IP-enabled adapter reported by WMI, or failing that the first interface that is up and not
 * loopback. GetEncrypMac strips colons, upper-cases the address, and returns its SHA-256 as 64
 * uppercase hex characters.
 */
namespace _lorlaLor
{
    using System;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Text;

    public class UserInfo
    {
        public string GetMacAddress()
        {
            string mac = "";
            try
            {
                using (ManagementClass adapters = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                {
                    foreach (ManagementObject adapter in adapters.GetInstances())
                    {
                        // Only IP-enabled adapters with a MAC count, and the first match ends the
                        // scan.
                        if (Convert.ToBoolean(adapter["IPEnabled"]) && (adapter["MacAddress"] != null))
                        {
                            mac = adapter["MacAddress"].ToString();
                            adapter.Dispose();
                            break;
                        }
                        adapter.Dispose();
                    }
                }
            }
            catch
            {
            }
            // Without WMI (Mono), the first working adapter's address
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // PhysicalAddress.ToString gives hex without separators, the same form the hashing
                // step makes of the WMI address.
                if ((mac == "") && (adapter.OperationalStatus == OperationalStatus.Up) && (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                {
                    mac = adapter.GetPhysicalAddress().ToString();
                }
            }
            return mac;
        }

        public string GetEncrypMac()
        {
            return this.HashMacAddress();
        }

        private string HashMacAddress()
        {
            // For example, 00:1a:2b:3c:4d:5e becomes 001A2B3C4D5E before hashing, so both address
            // sources give the same hash.
            string mac = this.GetMacAddress().Replace(":", "").ToUpper();
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(mac));
                StringBuilder builder = new StringBuilder();
                foreach (byte num in hash)
                {
                    builder.Append(num.ToString("X2"));
                }
                return builder.ToString();
            }
        }
    }
}
