using System;
using System.Data;
using System.Windows.Forms;


namespace TalbeRel
{
    public class WiredNW
    {
        /// <summary>
        /// Address arrays are allocated once in the constructor and overwritten in place by
        /// ToStruct.
        /// </summary>
        struct RunParms
        {
            public byte[] IPv4Device; // IP-Adresse des Gerätes
            public byte[] IPv4DNS;    // IP-Adresse des DNS Servers
            public byte[] IPv4Server; // IP-Adresse des NTP Servers
            public byte[] IPv4Gateway; // IP-Adresse des Eingang zum nächsten Netzwerk
            public byte[] IPv4Mask; // Subnet-Maske
            public byte[] MACAdr; // MAC-Adresse 48 Bit
            public UInt32 Lease; // Lease-Time
            public string DomainName; // Optionaler Domainname
        }

        // Array mit Laufzeitparameter
        RunParms mRunParms;

        // Konstruktor
        public WiredNW()
        {
            mRunParms.IPv4Device = new byte[4]; // IPv4 Adr des Gerätes
            mRunParms.IPv4DNS = new byte[4];    // DNS Server
            mRunParms.IPv4Server = new byte[4]; // NTP Server
            mRunParms.IPv4Gateway = new byte[4];// GatewayAdr
            mRunParms.IPv4Mask = new byte[4];   // Netmask
            mRunParms.MACAdr = new byte[6];     // MAC-Adr
        }

        /// <summary>
        /// convert UI - Message if transsmitted from NTP server
        /// </summary>
        public void ToStruct(byte[] Payload, int offset)

        {
            // A payload shorter than offset + 72 throws inside and is swallowed, so fields filled
            // before the failure keep the new bytes and the rest keep their previous values.
            try
            {
                // Layout relative to offset: device 0-3, DNS 4-7, server 8-11, gateway 12-15, mask
                // 16-19, MAC 20-25.
                for (int i = 0; i < 4; i++)
                {                    // analyze the array
                    mRunParms.IPv4Device[i] = Payload[i + offset]; // IP Adr of the device
                    mRunParms.IPv4DNS[i] = Payload[i + 4 + offset]; // DNS Server adr
                    mRunParms.IPv4Server[i] = Payload[i + 8 + offset]; // NTP Server Adr
                    mRunParms.IPv4Gateway[i] = Payload[i + 12 + offset]; // Gateway Adr
                    mRunParms.IPv4Mask[i] = Payload[i + 16 + offset]; // Netmask
                    // Only the first four MAC bytes are copied in this loop; the last two follow
                    // below.
                    mRunParms.MACAdr[i] = Payload[i + 20 + offset]; // MAC-Adr. 48 Bit
                }

                // MAC Adress 48 bit
                mRunParms.MACAdr[4] = Payload[24 + offset];
                mRunParms.MACAdr[5] = Payload[25 + offset];

                // Lease is read from bytes 28-31 in the machine's byte order and divided by 3600
                // to whole hours, so 7200 gives 2 and 5399 gives 1. Bytes 26-27 are skipped.
                mRunParms.Lease = BitConverter.ToUInt32(Payload, 28 + offset) / 3600; // Leasetime
                // Domain name is always decoded from exactly 20 bytes at 52; trailing zero bytes
                // stay in the string as '\0' characters.
                mRunParms.DomainName = System.Text.Encoding.UTF8.GetString(Payload, 52 + offset, 20); // Domainname

            }
            catch
            {
            }
        }

        // Routinen, mit denen der "private Teil" abgefragt werde kann
        #region Set-/Get-Routinen

        /// <summary>
        /// Gateway IP-Adress
        /// </summary>
        public byte[] GatewayIPAdr
        {
            // Returns the internal array itself, so a caller that writes into it changes the
            // stored value.
            get
            {
                return mRunParms.IPv4Gateway;
            }
        }

        /// <summary>
        /// Gets the subnet mask
        /// </summary>
        public byte[] SubnetMask
        {
            get
            {
                return mRunParms.IPv4Mask;
            }
        }

        /// <summary>
        /// IPv4 address of the device itself
        /// </summary>
        public byte[] DeviceIPAdr
        {
            get
            {
                return mRunParms.IPv4Device;
            }
        }

        /// <summary>
        /// IPv4 address of the NTP (time-)server
        /// </summary>
        public byte[] ServerIPAdr
        {
            get
            {
                return mRunParms.IPv4Server;
            }
        }

        /// <summary>
        /// IPv4 addres of the DNs-Server
        /// </summary>
        public byte[] DNSIPAdr
        {
            get
            {
                return mRunParms.IPv4DNS;
            }
        }

        /// <summary>
        /// Gets the 48 MAC-address of the device itself
        /// </summary>
        public string EUI48MACAdr
        {
            get
            {
                // The result starts with a space and every byte is followed by one, e.g. " 00 1A
                // 2B 3C 4D 5E ".
                string sMAC = " ";
                for (int i = 0; i < 6; i++)
                {
                    sMAC += string.Format("{0:X2} ", mRunParms.MACAdr[i]);
                }
                return sMAC;
            }
        }

        public string DomainName
        {
            get
            {
                // Null until ToStruct has reached the domain-name step.
                return mRunParms.DomainName;
            }
        }

        public string LeaseDuration
        {
            get
            {
                return mRunParms.Lease.ToString();
            }
        }
        #endregion
    }
}
