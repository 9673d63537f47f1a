/*
 * Holds the settings of one detected radio device as settable properties and renders them as
 * labelled lines separated by CRLF. The device name chosen for the device decides which lines
 * appear, using exact, case-sensitive comparisons.
 */
using System;

namespace _6LowAN_Demo_Kit
{
    public class DetectedDevices
    {
        public int index	{get;set;}
        public string DeviceName{get;set;}
        public bool isSetCorrectly{get;set;}
        public string MacAddress{get;set;}
        public string ISMBand{get;set;}
        public string Upchannel{get;set;}
        public string DownChannel{get;set;}
        public string UpchannelPhy { get; set; }
        public string DownChannelPhy { get; set; }
        public string PANID { get; set; }
        public string Orbit { get; set; }

        public string getDescription()
        {
            string description = string.Empty;
            description += "Device Type      : "+ DeviceName;
            description += "\r\nMAC Address      : " + MacAddress;
            description += "\r\nISM Band         : " + ISMBand;
            // A CenterPoint omits the up-channel lines and an EndPoint omits the down-channel
            // lines. Any other name, including an empty one, shows both sets.
            if (DeviceName != "CenterPoint")
            {
                description += "\r\nUp Channel PHY   : " + UpchannelPhy;
                description += "\r\nUp Channel       : " + Upchannel;
            }
            if (DeviceName != "EndPoint")
            {
                description += "\r\nDown Channel PHY : " + DownChannelPhy;
                description += "\r\nDown Channel     : " + DownChannel;
            }
            return description;
        }
        public string getDescription6Lp()
        {
             string description = string.Empty;
             description += "Device Type      : " + DeviceName;
             description += "\r\nMAC Address      : " + MacAddress;
             description += "\r\nISM Band         : " + ISMBand;
             // This layout shows a single channel, taken from the down-channel properties. The
             // up-channel values are not shown.
             description += "\r\nPHY              : " + DownChannelPhy;
             description += "\r\nChannel          : " + DownChannel;

             if (DeviceName != "Sniffer")
             {
                 description += "\r\nPAN ID           : " + PANID;
             }
             // A Sniffer omits both PAN ID and orbit. A BorderRouter shows its PAN ID but no
             // orbit.
             if (DeviceName != "Sniffer"
                 && DeviceName != "BorderRouter")
             {
                 description += "\r\nOrbit            : " + Orbit;
             }
             return description;
        }
    }
}
