// Stand-in for one radio node on a USB serial port (a device, which is not rebuilt), written from
// the program's side of the protocol. socat links a pty to its standard input and output:
//   socat PTY,link=/dev/ttyUSB0,raw,echo=0 EXEC:"mono node.exe FUNCTION [options]"
// FUNCTION is the device-function word (function in the low 4 bits, channel in the high 4 bits).
// Options: --mac 16 hex digits, --pan hex, --orbit n, --chan n, --node mac (a radio node it
// reports while auto-reply is on; repeatable), --log file (a line when it runs, then one for each
// command it gets), --loader (be the node's serial firmware loader instead).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using TalbeRel;

static class Node
{
    const int RunStateLen = 94;
    static readonly object WriteLock = new object();
    static readonly Stream Out = Console.OpenStandardOutput();
    static readonly Stream In = Console.OpenStandardInput();
    static TextWriter Log = TextWriter.Null;

    static byte Function;
    static byte Mute;
    static volatile bool AutoReply;
    static byte[] Mac = { 0x00, 0x12, 0x4B, 0x00, 0x00, 0x00, 0x00, 0x01 };
    static ushort PanId = 0x0AD0;
    static byte Orbit = 1;
    static byte Channel;
    static readonly List<byte[]> RadioNodes = new List<byte[]>();
    const string Version = "V1.0.29 0715    ";
    static byte[] RunState;
    static string Description;
    static readonly string[] GatewayStrings = new string[2];

    static void Main(string[] args)
    {
        bool loader = false;
        Function = (byte)Convert.ToInt32(args[0], args[0].StartsWith("0x") ? 16 : 10);
        for (int i = 1; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--mac": Mac = Hex(args[++i]); break;
                case "--pan": PanId = Convert.ToUInt16(args[++i], 16); break;
                case "--orbit": Orbit = byte.Parse(args[++i]); break;
                case "--chan": Channel = byte.Parse(args[++i]); break;
                case "--node": RadioNodes.Add(Hex(args[++i])); break;
                case "--log": Log = TextWriter.Synchronized(new StreamWriter(args[++i], true) { AutoFlush = true }); break;
                case "--loader": loader = true; break;
            }
        }
        Log.WriteLine("started");
        if (loader)
        {
            Loader();
            return;
        }
        StartState();
        new Thread(RadioTraffic) { IsBackground = true }.Start();
        ServeFrames();
    }

    static byte[] Hex(string text)
    {
        byte[] bytes = new byte[text.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
        return bytes;
    }

    // The configuration the node starts with, laid out as the program's DeviceConfig reads it.
    static void StartState()
    {
        RunState = new byte[RunStateLen];
        BitConverter.GetBytes(1000u).CopyTo(RunState, 0);       // sleep time, ms
        BitConverter.GetBytes(0x1000u).CopyTo(RunState, 4);     // device type
        Mac.CopyTo(RunState, 8);
        for (int i = 16; i < 24; i++) RunState[i] = 0xFF;      // bind address
        for (int i = 24; i < 33; i++) RunState[i] = 0xFF;      // up channels
        RunState[24] = 0;
        RunState[25] = 1;
        BitConverter.GetBytes(PanId).CopyTo(RunState, 33);
        RunState[35] = Orbit;
        RunState[36] = 3;                                       // repeat limit
        RunState[39] = Channel;                                 // down channel
        RunState[42] = 3;                                       // repeats till lost
        RunState[43] = 0x42;                                    // CCA: 4 tries, 2 good
        RunState[44] = 63;                                      // Tx power
        RunState[45] = unchecked((byte)-75);                    // CCA limit
        RunState[46] = unchecked((byte)-80);                    // minimum RSS
        RunState[47] = (byte)(Function & 0x0F);
        RunState[48] = 4;                                       // auto Tx power
        new byte[] { 192, 168, 1, 2 }.CopyTo(RunState, 52);     // server IP
        new byte[] { 192, 168, 1, 20 }.CopyTo(RunState, 56);    // device IP
        RunState[92] = Channel;
        RunState[93] = 63;
        Description = "ANode device";
        GatewayStrings[0] = "sr.gateway.example";
        GatewayStrings[1] = "/sensors";
        AutoReply = false;
    }

    static void ServeFrames()
    {
        byte[] frame;
        while ((frame = ReadFrame()) != null)
        {
            byte cmd = frame[3];
            int len = frame.Length - 6;
            Log.WriteLine("cmd {0:X2} {1}", cmd, BitConverter.ToString(frame, 4, len));
            byte[] reply = new byte[146];
            int pos = 0;
            switch (cmd)
            {
                case 0x4B:
                    reply[pos++] = Function;
                    break;
                case 0x4C:
                    reply[pos++] = Function;
                    reply[pos++] = 0;                       // hardware state
                    pos += Encoding.ASCII.GetBytes(Version, 0, 16, reply, pos);
                    RunState.CopyTo(reply, pos);
                    pos += RunStateLen;
                    break;
                case 0x4D:
                    Array.Copy(frame, 4, RunState, 0, Math.Min(len, RunStateLen));
                    break;
                case 0x4F:
                    pos = SimpleDataObjects.AddStringToBuffer(Description, Description.Length, reply, pos, 146);
                    break;
                case 0x50:
                    Description = SimpleDataObjects.GetStringFromBuffer(0, frame, 4, frame.Length) ?? "";
                    break;
                case 0x53:
                    GatewayStrings[SimpleDataObjects.GetByteFromBuffer(0, frame, 4, frame.Length) & 1] =
                        SimpleDataObjects.GetStringFromBuffer(0, frame, 4, frame.Length) ?? "";
                    break;
                case 0x54:
                    byte which = SimpleDataObjects.GetByteFromBuffer(0, frame, 4, frame.Length);
                    pos = SimpleDataObjects.AddByteToBuffer(which, reply, pos, 146);
                    pos = SimpleDataObjects.AddStringToBuffer(GatewayStrings[which & 1], GatewayStrings[which & 1].Length, reply, pos, 146);
                    break;
                case 0x51:
                    // device, DNS, server, gateway and mask addresses, MAC, lease time, domain name;
                    // the device and server addresses are those of the stored configuration
                    byte[] wired = { 0, 0, 0, 0, 192, 168, 1, 1, 0, 0, 0, 0, 192, 168, 1, 1, 255, 255, 255, 0 };
                    wired.CopyTo(reply, 0);
                    Array.Copy(RunState, 56, reply, 0, 4);
                    Array.Copy(RunState, 52, reply, 8, 4);
                    Mac.CopyTo(reply, 20);
                    BitConverter.GetBytes(86400u).CopyTo(reply, 28);
                    Encoding.ASCII.GetBytes("nodes.example").CopyTo(reply, 52);
                    pos = 72;
                    break;
                case 0x42:
                    byte[] regs = new byte[64];
                    for (int i = 0; i < regs.Length; i++) regs[i] = (byte)(i * 3);
                    pos = SimpleDataObjects.AddIntToBuffer(regs.Length, reply, pos, 146);
                    pos = SimpleDataObjects.AddByteAryToBuffer(regs, regs.Length, reply, pos, 146);
                    pos = SimpleDataObjects.AddByteAryToBuffer(new byte[] { 1, 0, 29 }, 3, reply, pos, 146);
                    pos = SimpleDataObjects.AddByteToBuffer(1, reply, pos, 146);
                    break;
                case 0x43:
                    Mute = SimpleDataObjects.GetByteFromBuffer(0, frame, 4, frame.Length);
                    pos = SimpleDataObjects.AddByteToBuffer(Mute, reply, pos, 146);
                    break;
                case 0x48:
                    byte on = SimpleDataObjects.GetByteFromBuffer(0, frame, 4, frame.Length);
                    AutoReply = on != 0;
                    pos = SimpleDataObjects.AddByteToBuffer(on, reply, pos, 146);
                    break;
                case 0x44:
                    AutoReply = false;                      // a restart keeps the stored configuration
                    continue;
                case 0x45:
                    for (int i = 0; i < RunStateLen; i++) RunState[i] = 0xFF;
                    Description = "";
                    continue;
                default:
                    continue;                               // 0x46 and the rest are only logged
            }
            Send(cmd, reply, pos);
        }
    }

    static byte ReadByte()
    {
        int b = In.ReadByte();
        if (b < 0)
            Environment.Exit(0);
        return (byte)b;
    }

    static byte[] ReadFrame()
    {
        while (true)
        {
            if (ReadByte() != 0x4A) continue;
            byte second = ReadByte();
            if (second != 0x43) continue;
            int len = ReadByte();
            if (len < 6) continue;
            byte[] frame = new byte[len];
            frame[0] = 0x4A;
            frame[1] = 0x43;
            frame[2] = (byte)len;
            for (int i = 3; i < len; i++) frame[i] = ReadByte();
            if (CRCCheck.CRCCheckOrAdd(0, frame, len) == 1)
                return frame;
            Log.WriteLine("bad CRC {0}", BitConverter.ToString(frame));
        }
    }

    static void Send(byte cmd, byte[] payload, int len)
    {
        byte[] frame = new byte[len + 6];
        frame[0] = 0x4A;
        frame[1] = 0x43;
        frame[2] = (byte)frame.Length;
        frame[3] = cmd;
        Array.Copy(payload, 0, frame, 4, len);
        CRCCheck.CRCCheckOrAdd(1, frame, frame.Length);
        lock (WriteLock)
        {
            Out.Write(frame, 0, frame.Length);
            Out.Flush();
        }
    }

    // While auto-reply is on: a registration for each radio node, then each second its sensor
    // data (sensor bitmap, then values that follow the clock) with a statistics block.
    static void RadioTraffic()
    {
        ushort msgIndex = 0;
        HashSet<int> registered = new HashSet<int>();
        while (true)
        {
            Thread.Sleep(1000);
            if (!AutoReply)
            {
                registered.Clear();
                continue;
            }
            int second = DateTime.Now.Second;
            for (int n = 0; n < RadioNodes.Count; n++)
            {
                byte[] packet = new byte[128];
                int pos = 26;
                ushort port;
                if (registered.Add(n))
                {
                    port = 1033;
                    string description = "Sensor node " + (n + 1);
                    pos = SimpleDataObjects.AddStringToBuffer(description, description.Length, packet, pos, 128);
                    pos = SimpleDataObjects.AddStringToBuffer(Version.Trim(), Version.Trim().Length, packet, pos, 128);
                    pos = SimpleDataObjects.AddLongToBuffer(0x1000, packet, pos, 128);      // device type
                    pos = SimpleDataObjects.AddLongToBuffer(1000, packet, pos, 128);        // sleep time, ms
                    pos = SimpleDataObjects.AddByteToBuffer(1, packet, pos, 128);
                    pos = SimpleDataObjects.AddByteToBuffer(0, packet, pos, 128);           // routing off
                    pos = SimpleDataObjects.AddByteToBuffer(Channel, packet, pos, 128);     // down channel
                    byte[] upChannels = { 0, 1, 255, 255, 255, 255, 255, 255, 255 };
                    pos = SimpleDataObjects.AddByteAryToBuffer(upChannels, 9, packet, pos, 128);
                }
                else
                {
                    port = 1035;
                    // ADT75 (bit 1): temperature; SHT21 (bit 4): temperature and humidity
                    pos = SimpleDataObjects.AddIntToBuffer((1 << 1) | (1 << 4), packet, pos, 128);
                    pos = SimpleDataObjects.AddSingleToBuffer(20 + second % 10, packet, pos, 128);
                    pos = SimpleDataObjects.AddSingleToBuffer(21 + second % 5, packet, pos, 128);
                    pos = SimpleDataObjects.AddSingleToBuffer(40 + second % 8, packet, pos, 128);
                    packet[pos++] = (byte)'S';
                    pos = SimpleDataObjects.AddByteToBuffer((byte)(second % 2), packet, pos, 128);      // active up channel
                    pos = SimpleDataObjects.AddByteToBuffer(unchecked((byte)(-60 - second % 20)), packet, pos, 128); // RSSI
                    pos = SimpleDataObjects.AddByteToBuffer(63, packet, pos, 128);                     // Tx power
                    pos = SimpleDataObjects.AddByteToBuffer(0, packet, pos, 128);                      // Rx repeats
                    pos = SimpleDataObjects.AddByteToBuffer(unchecked((byte)-75), packet, pos, 128);   // CCA level
                    pos = SimpleDataObjects.AddIntToBuffer(1000, packet, pos, 128);                    // total time
                    pos = SimpleDataObjects.AddIntToBuffer(40 + second, packet, pos, 128);             // Tx time
                    pos = SimpleDataObjects.AddIntToBuffer(20 + second % 10, packet, pos, 128);        // CCA time
                    pos = SimpleDataObjects.AddIntToBuffer(0, packet, pos, 128);                       // not sent
                    pos = SimpleDataObjects.AddLongToBuffer(100 + msgIndex, packet, pos, 128);         // good messages
                    pos = SimpleDataObjects.AddLongToBuffer(msgIndex % 3, packet, pos, 128);           // bad messages
                }
                packet[0] = (byte)pos;
                BitConverter.GetBytes(msgIndex++).CopyTo(packet, 9);
                packet[11] = (byte)(0x40 | Orbit);
                RadioNodes[n].CopyTo(packet, 12);
                BitConverter.GetBytes((uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(packet, 20);
                BitConverter.GetBytes(port).CopyTo(packet, 24);
                Send(0x4A, packet, pos);
            }
        }
    }

    // The node's serial firmware loader, 9600 8N1: 0x08 gets the identification, and each packet
    // 07 0E N C A3 A2 A1 A0 D.. CS gets ACK (0x06), or NAK (0x07) when CS, the two's complement of
    // the sum of N, C, the address and the data, is wrong.
    static void Loader()
    {
        while (true)
        {
            byte b = ReadByte();
            if (b == 0x08)
            {
                Log.WriteLine("handshake");
                byte[] id = Encoding.ASCII.GetBytes("RADIO NODE LOADER V1.0".PadRight(24));
                lock (WriteLock) { Out.Write(id, 0, id.Length); Out.Flush(); }
                continue;
            }
            if (b != 0x07 || ReadByte() != 0x0E)
                continue;
            int n = ReadByte();
            byte[] body = new byte[n + 1];
            int sum = n;
            for (int i = 0; i < body.Length; i++)
            {
                body[i] = ReadByte();
                sum += body[i];
            }
            bool ok = (sum & 0xFF) == 0;
            Log.WriteLine("packet {0} {1} {2}", (char)body[0], BitConverter.ToString(body, 1, n - 1), ok ? "ACK" : "NAK");
            lock (WriteLock) { Out.WriteByte(ok ? (byte)0x06 : (byte)0x07); Out.Flush(); }
        }
    }
}
