// Stand-in for OpenNETCF.Net.NetworkInformation (the WLAN radio of the device).
// The nearby access points come from the plain text file named by the environment variable
// CHTS_WLAN_FILE: one access point a line, "name;MAC;signal in dB" (e.g. "HomeNet;00:11:22:33:44:55;-61").
// No setting or no file: no access points.
using System;
using System.Collections.Generic;
using System.IO;

namespace OpenNETCF.Net.NetworkInformation
{
    /// <summary>
    /// Hands out one wireless interface, whose NearbyAccessPoints rereads the file on every get and
    /// returns a new list each time.
    /// </summary>
    public interface INetworkInterface
    {
    }

    public class NetworkInterface : INetworkInterface
    {
        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            return new INetworkInterface[] { new WirelessZeroConfigNetworkInterface() };
        }
    }

    public class WirelessZeroConfigNetworkInterface : NetworkInterface
    {
        public List<AccessPoint> NearbyAccessPoints
        {
            get
            {
                List<AccessPoint> aps = new List<AccessPoint>();
                string file = Environment.GetEnvironmentVariable("CHTS_WLAN_FILE");
                if (String.IsNullOrEmpty(file) || !File.Exists(file))
                    return aps;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split(';');
                    if (parts.Length < 3)
                        continue;
                    // Fields past the third are ignored, and a signal that is not an integer makes
                    // Convert.ToInt32 throw, which fails the whole read.
                    aps.Add(new AccessPoint(parts[0].Trim(), new PhysicalAddress(parts[1].Trim()), new SignalStrength(Convert.ToInt32(parts[2].Trim()))));
                }
                return aps;
            }
        }
    }

    public class AccessPoint
    {
        public AccessPoint(string name, PhysicalAddress physicalAddress, SignalStrength signalStrength)
        {
            Name = name;
            PhysicalAddress = physicalAddress;
            SignalStrength = signalStrength;
        }

        public string Name { get; private set; }
        public PhysicalAddress PhysicalAddress { get; private set; }
        public SignalStrength SignalStrength { get; private set; }
    }

    public class PhysicalAddress
    {
        private readonly string address;

        public PhysicalAddress(string address)
        {
            this.address = address;
        }

        public override string ToString()
        {
            return address;
        }
    }

    public class SignalStrength
    {
        public SignalStrength(int decibels)
        {
            Decibels = decibels;
        }

        public int Decibels { get; private set; }
    }
}
