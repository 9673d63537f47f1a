/*
 * Settable static defaults for firmware update: port name, baud rate as text, and a hex file path
 * that starts empty.
 */
namespace ValnoLio.FirmwareUpdate
{
    class Constants
    {
        public Constants()
        { }

        public static string PRIMARY_PORT = "COM13";
        public static string BAUDRATE = "9600";
        public static string HEXFILE = string.Empty;
    }
}
