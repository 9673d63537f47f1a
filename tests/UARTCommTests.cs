using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TalbeRel;
using Xunit;

namespace Tests
{
    public class UARTCommTests
    {
        [Fact]
        public void FindsBothNodesAndListsThemByFunction()
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartNode(0, "8");
                nodes.StartNode(1, "6 --mac 00124B0000000002");
                UARTComm comm = new UARTComm();
                bool finished = false;
                comm.DiscProcFinished += () => finished = true;
                comm.DiscoverDevices(75);

                ListBox found = new ListBox();
                CommonForms.LoadDevicesFoundLB(found, comm, true);
                Assert.True(finished);
                // The entries come out in port order, matching the order the nodes were started.
                Assert.Equal(new object[] { "Border Router (chan. 0)", "Node (chan. 0)" }, found.Items.Cast<object>());
            }
        }

        [Fact]
        public void PortWithoutNodeIsNotListed()
        {
            using (StandIns nodes = new StandIns())
            {
                // Port 0 never answers and port 1 echoes the request back through cat, so neither
                // may count as a device.
                nodes.StartPty(0, "EXEC:\"sleep 30\"");
                nodes.StartPty(1, "EXEC:cat");
                nodes.StartNode(2, "1");
                UARTComm comm = new UARTComm();
                comm.DiscoverDevices(75);
                Assert.Equal(1, comm.NoOfDevices);
                Assert.Equal(1, comm.GetDeviceFunction(0));
            }
        }

        /// <summary>
        /// The test plays the node on the far pty: it answers discovery, then sends a frame with a
        /// bad CRC and a good frame split over two writes.
        /// </summary>
        [Fact]
        public void BadFrameIsDroppedAndSplitFrameArrivesWhole()
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartPty(0, "PTY,link=/tmp/node-peer,raw,echo=0");
                // StartPty waits only for the /dev/ttyUSB0 link, so this pause gives socat time to
                // create the peer link too.
                Thread.Sleep(200);
                using (SerialPort peer = new SerialPort("/tmp/node-peer", Globals.UARTBAUDRATE))
                {
                    peer.Open();
                    UARTComm comm = new UARTComm();
                    // Started before discovery so the reply is written while DiscoverDevices is
                    // still listening: it reads the 6-byte request and answers with a 7-byte
                    // frame.
                    Thread answer = new Thread(() =>
                    {
                        peer.ReadTimeout = 3000;
                        peer.Read(new byte[6], 0, 6);
                        peer.Write(Frame(0x4B, 8), 0, 7);
                    });
                    answer.Start();
                    comm.DiscoverDevices(500);
                    answer.Join();
                    Assert.Equal(1, comm.NoOfDevices);

                    int frames = 0;
                    UARTComm.UARTErrors error = UARTComm.UARTErrors.NONE;
                    byte[] payload = null;
                    ManualResetEvent got = new ManualResetEvent(false);
                    comm.PackRxEvent += () => { frames++; payload = comm.GetRxPayloadBuffer(); got.Set(); };
                    comm.ComErrRoot += e => error = e;
                    comm.InitPort(0);

                    byte[] bad = Frame(0x4F, 1, 2, 3);
                    // Frame(0x4F, 1, 2, 3) is 9 bytes with the payload at 4..6, so this flips the
                    // middle payload byte after the CRC was added.
                    bad[5] ^= 0xFF;
                    peer.Write(bad, 0, bad.Length);
                    byte[] good = Frame(0x4F, 7, 8, 9);
                    // Only the four header bytes go first; the rest follows 150 ms later.
                    peer.Write(good, 0, 4);
                    Thread.Sleep(150);
                    peer.Write(good, 4, good.Length - 4);

                    Assert.True(got.WaitOne(3000));
                    // Gives any second, wrongly accepted frame time to raise the event before the
                    // count is checked.
                    Thread.Sleep(200);
                    Assert.Equal(1, frames);
                    Assert.Equal(new byte[] { 7, 8, 9, 0 }, payload.Take(4));
                    Assert.Equal(UARTComm.UARTErrors.UART_CRC_ERR, error);
                    comm.InitPort(-1);
                }
            }
        }

        private static byte[] Frame(byte Cmd, params byte[] Payload)
        {
            byte[] frame = new byte[Payload.Length + 6];
            frame[0] = 0x4A;
            frame[1] = 0x43;
            // The length byte counts the whole frame, header and check bytes included: Frame(0x4F,
            // 7, 8, 9) gives 9.
            frame[2] = (byte)frame.Length;
            frame[3] = Cmd;
            Payload.CopyTo(frame, 4);
            CRCCheck.CRCCheckOrAdd(1, frame, frame.Length);
            return frame;
        }
    }
}
