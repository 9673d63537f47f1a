/*
 * Property bag for one hex-file record: type, address and checksum as text, the byte count and
 * bytes, and a checksum flag.
 */
namespace ValnoLio.FirmwareUpdate
{
    class ihex
    {
        public string type { get; set; }
        public string Address { get; set; }
        public int DataLenght { get; set; }
        public byte[] Data { get; set; }
        public string Checksum { get; set; }
        public bool IsCSchecked { get; set; }
    }
}
