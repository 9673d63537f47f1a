/*
 * Manages the device side of the configuration form. It subscribes the form's handlers to a
 * UARTComm port's receive, discovery-finished and error events, rebuilds the device list from each
 * port's function code, and turns received UART sub-commands into UI updates. Each handled reply
 * usually requests the next InfoSteps step through GetEPInfo, so reading and writing a node
 * proceed as a chain of request and reply pairs. USB arrival and removal messages in WndProc
 * invoke mUSBConnected and mUSBRemoved, and USBDetected, USBRemoved and FindDevices disable the
 * UI, clear fields and call DiscoverDevices(75). State shared across these paths lives in
 * mRunParmas (PortStatus, FrmClosing, NextStr, GWStrCntr) and in the Is6LOWPAN, IsFANMAC,
 * USBAutoDetected and USBAutoRemoved flags.
 */
using TalbeRel;
using ValnoLio;
using ValnoLio.Properties;
using PSLib;
using _6LowAN_Demo_Kit;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Net.Sockets;

namespace ValnoLio
{
	public partial class Configuration
	{
        //Add the COM port object
		public UARTComm setCOMObject(UARTComm objComDevice)
		{

			// The three += subscriptions come after this call. C# events let the same handler be
			// added more than once, and each copy runs on every event, so calling setCOMObject
			// again on the same object depends on this call to keep one subscription per handler.
			cEventHelper.RemoveAllEventHandlers(objComDevice);
			objComDevice.PackRxEvent += new UARTComm.Pack(ComDevice_Rxe);
			objComDevice.DiscProcFinished += new UARTComm.Disc(ComDevice_DiscEvent);
			objComDevice.ComErrRoot += new UARTComm.ComErr(ComDevice_ComErrRoot);
            // Returns the same object it was given, now wired to this form, so a caller can assign
            // it in one statement.
            return objComDevice;
		}

        //This function loads the device name listbox with the node functions
		public void LoadDevicesFoundLB(ListBox DeviceLB, UARTComm CommPort, bool IncEPs)
        {
            // k takes the low four bits of a port's function value (0–15) and j takes bits 4–7.
            // For example, 0x52 gives k = 2 and j = 5, and 0x37 gives k = 7 and j = 3.
            int j, k;
            int Index = -1;
            string SelItem = string.Empty;

            // The selected text and index are saved before Items.Clear() wipes the selection, so
            // the selection can be restored once the list has been rebuilt.
            if(DeviceLB.SelectedIndex >= 0)
            {
                SelItem = DeviceLB.SelectedItem.ToString();
                Index = DeviceLB.SelectedIndex;
            }
			DeviceLB.Items.Clear();
			ListDeviceCOMPortsList.Clear();
			// When IncEPs is false, ports with k = 0, 1 or 6 add no entry, so list positions no
			// longer match port indexes i.
			for (int i = 0; i < CommPort.GetTotalPorts; i++)
			{
				k = CommPort.GetDeviceFunction(i) & 15;

                // The mode is set once per port, so the last port whose k falls into one of the
                // three groups decides the header, erase button and demo name. A port with k = 5
                // matches no group and leaves the previous mode in place. Without objWSNDemoMain
                // the mode flags are not touched.
                if (objWSNDemoMain != null)
                {
                    if ((k == 8) || (k == 6) || (k == 7) || (k == 9))
                    {
                        Is6LOWPAN = true;
                        IsFANMAC = false;
                        objWSNDemoMain.lblHeader.Text = "WSN AD6LoWPAN Demo";
                        EraseBtn.Text = "Factory Default";
                        EraseBtn.Font = new Font("Microsoft Sans Serif", 8, FontStyle.Regular); 
                        obj3NodeDemo.setDemoName(true);
                    }
                    else if ((k == 15) || (k == 13) || (k == 14) || (k == 12) || (k == 10)|| (k == 11))
                    {
                        Is6LOWPAN = true;
                        IsFANMAC = true;
                        objWSNDemoMain.lblHeader.Text = "WSN FAN MAC Demo";
                        EraseBtn.Text = "ERASE";
                        EraseBtn.Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold); 
                        obj3NodeDemo.setDemoName(true);
                    }
                    else if ((k == 3) || (k == 1) || (k == 2) || (k == 4) || (k == 0))
                    {
                        Is6LOWPAN = false;
                        IsFANMAC = false;
                        objWSNDemoMain.lblHeader.Text = "WSN ADRadioNet Demo";
                        EraseBtn.Text = "ERASE";
                        EraseBtn.Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold); 
                        obj3NodeDemo.setDemoName(false);
                    }
                }
                // Runs for every port, after that port may have changed Is6LOWPAN and IsFANMAC.
                UpdateXmlsoptions(false);
                // Function 5 is always listed, without a channel suffix, whatever IncEPs is.
                if (k == 5)
				{
                        DeviceLB.Items.Add(Globals.DeviceFunctions(k));                        
				}
				else if ((k == 1) || (k == 0) || (k == 6))//1 End point, 0 undefined, 6 end point
				{
					if (IncEPs)
					{
						if (k == 6)
						{
							j = CommPort.GetDeviceFunction(i) >> 4 & 15;
							DeviceLB.Items.Add(Globals.DeviceFunctions(k));
						}
						else
						{
							DeviceLB.Items.Add(Globals.DeviceFunctions(k));
						}
					}
				}
				else
				{
					// This branch covers k = 2, 3, 4 and 7–15. Codes 7–15 are listed by name
					// alone, and 2, 3 and 4 get the upper nibble as a channel. For example, value
					// 0x52 becomes DeviceFunctions(2) + " (chan. 5)".
					j = CommPort.GetDeviceFunction(i) >> 4 & 15;
                    if ((k == 8) || (k == 6) || (k == 7) || (k == 9)
                        || (k == 15) || (k == 13) || (k == 14) || (k == 12) || (k == 10) || (k == 11))
                    {
                        DeviceLB.Items.Add(Globals.DeviceFunctions(k));
                    }
                    else
                    {                        
                        DeviceLB.Items.Add(Globals.DeviceFunctions(k) + " (chan. " + j + ")");
                    }                        
				}
			}

            // The notification names the last discovered device, index NoOfDevices - 1. Each flag
            // is cleared when it is consumed, so only the first rebuild after USBDetected or
            // USBRemoved shows a notice.
            if (CommPort.NoOfDevices > 0)
			{
                DeviceLB.Enabled = true;

                if (USBAutoRemoved)
                {
                    USBAutoRemoved = false;
                    NotifyiconDetails(Globals.DeviceFunctions(CommPort.GetDeviceFunction(CommPort.NoOfDevices - 1) & 15), CommPort.NoOfDevices - 1, true);
                }
                if (USBAutoDetected)
                {
                    USBAutoDetected = false;
                    NotifyiconDetails(Globals.DeviceFunctions(CommPort.GetDeviceFunction(CommPort.NoOfDevices - 1) & 15), CommPort.NoOfDevices - 1, false);
                }
            }
			else if (CommPort.GetTotalPorts <= 0)
			{
				// The placeholder appears only when no ports exist at all. When ports exist but
				// NoOfDevices is 0, the list keeps the entries added above.
				DeviceLB.Items.Add("No devices found");
				DeviceLB.Enabled = false;
			}
			
			// This enables the list whenever any port exists, even if NoOfDevices is 0.
			if (CommPort.GetTotalPorts > 0)
				DeviceLB.Enabled = true;

            // The selection is restored by its old index only when that entry still holds the
            // old text; when the list shrank or changed there, nothing is selected.
            if (SelItem != string.Empty && Index < DeviceLB.Items.Count && DeviceLB.Items[Index].ToString() == SelItem)
            {
                DeviceLB.SelectedIndex = Index;
            }

            // IsFrom3NodeDemo is set by FindDevices, so the copy to the three-node demo happens
            // only for searches that demo started.
            if (IsFrom3NodeDemo)
            {
                obj3NodeDemo.loadlstDevices(DeviceLB);
            }

            // The tab passed depends on the mode left by the loop above: TabBS when Is6LOWPAN is
            // true, Tab6LOWPAN otherwise.
            if (Is6LOWPAN)
            {
                SwitchToOtherDevice(TabBS);
            }
			else
				SwitchToOtherDevice(Tab6LOWPAN);
		}
		
		//This event is called when information is received from the wired TX COM port.
		//The FRM_CLOSING is the mechanism to close down gracefully without closing down the form, which is important

		private void ComDevice_Rxe()
		{
            // This can run on whichever thread the port raises PackRxEvent on. The objlockingCOMRx
            // lock lets only one packet be handled at a time, and because Control.Invoke waits for
            // the UI thread to finish, the lock is held until the whole reply step is done. The
            // ref flag makes sure the finally block releases only a lock that was actually taken,
            // including after the early return while FrmClosing is non-zero. The outer empty catch
            // drops any exception, so a reply step that throws simply ends its chain.
            try
            {
                bool lockWasTaken = false;

                try
                {
                    //GET MANAGED LOCK
                    Monitor.Enter(objlockingCOMRx, ref lockWasTaken);

                    //DON'T PROCESS EVENTS WHEN THE FORM IS CLOSING
                    if (mRunParmas.FrmClosing != 0)
                        return;

                    //CALLBACK TO THE UI
                    if (this.InvokeRequired)
                        this.Invoke(this.CommDelegate);
                    else
                        this.CommRxHandler();
                }
                finally
                {
                    //RELEASE LOCK
                    if (lockWasTaken)
                        Monitor.Exit(objlockingCOMRx);
                }
                // Pumps pending window messages only after the lock has been released.
                Application.DoEvents();
            }
            catch
            {
            }
		}

        //This function is the callback function for the COM RX events
        private void CommRxHandler()
        {
			// Dispatches on the main command of the last received packet. Commands without a case
			// are ignored. Payload fields are read with SimpleDataObjects getters from
			// UART_PAYLOAD_START, bounded by the packet length.
			switch (ComDevice.GetMainCmd())
			{
				//CHANGE NODE DESCRIPTION
				case (byte)Globals.STANDARDCMDS.UART_SUBCMD_GETINITBLK:
                    {
                        // Bit 0 of Result separates a string reply from a save acknowledgement.
                        // For example, Result = 0x80 (bit 0 clear, bit 7 set) puts the string into
                        // GWURL_TB, Result = 0x00 fills both node description boxes and requests
                        // IS_GETDESSTR, and Result = 0x01 takes the save branch. An empty string
                        // changes nothing.
                        byte Result = SimpleDataObjects.GetByteFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                        if ((Result & (1 << 0)) == 0)
                        {
                            string tempstr = SimpleDataObjects.GetStringFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                            if (tempstr != string.Empty)
                            {
                                if ((Result & (1 << 7)) == (1 << 7))
                                {
                                    GWURL_TB.Text = tempstr;
                                }
                                else
                                {
                                    NodeDescriptionTB.Text = tempstr;
                                    NodeDescriptionTB_6LP.Text = tempstr;
                                    GetEPInfo(InfoSteps.IS_GETDESSTR);
                                }
                            }
                        }
                        else
                        {
                            // These two tests act as an if/else on NextStr: false logs the save,
                            // true continues with IS_SETLOC. NextStr is then reset, so the
                            // continuation happens once per setting.
                            if (mRunParmas.NextStr == false)
                                StatusTB.AppendText("Configuration data saved...\r\n");
                            if (mRunParmas.NextStr == true)
                                GetEPInfo(InfoSteps.IS_SETLOC);
                            mRunParmas.NextStr = false;
                        }
                        break;
                    }
				//GET 6 times the rx buffer from RF 
				case (byte)Globals.STANDARDCMDS.UART_SUBCMD_GETTRANSREG:
					{
                        // totalbytes is the length of the whole receive buffer rather than the
                        // packet length, and it serves as the read limit for all three getters
                        // here.
                        byte[] RxEvnt = ComDevice.GetRxBuffer();                        
						int totalbytes = RxEvnt.Count();
						int LenRcvd = SimpleDataObjects.GetIntFromBuffer(0, RxEvnt, Globals.UART_PAYLOAD_START, totalbytes);
                        mTransceiverForm.DispDataStrFromDevice(SimpleDataObjects.GetByteAryFromBuffer(0, RxEvnt, Globals.UART_PAYLOAD_START, totalbytes), LenRcvd);
						// Any failure while showing version data is ignored, so the chain still
						// moves on to IS_GETCONFIG below.
						try
						{
							mTransceiverForm.DispVerData(SimpleDataObjects.GetByteAryFromBuffer(1, RxEvnt, Globals.UART_PAYLOAD_START, totalbytes), SimpleDataObjects.GetByteFromBuffer(0, RxEvnt, Globals.UART_PAYLOAD_START, totalbytes));							
						}
						catch { }
						GetEPInfo(InfoSteps.IS_GETCONFIG);
						break;
					}
					//GET COMMON CONFIG
				case (byte)Globals.STANDARDCMDS.UART_SUBCMD_GETCONFIG:
                    try
                    {
                        // The config is parsed using the PHY and band counts held in mRunParmas.
                        // On success the node function buttons are loaded from it, the chain goes
                        // on to IS_GETDESSTR, and the device list is enabled. Any exception logs
                        // "Config wrong" and stops the chain, but steps that ran before the throw
                        // keep their effect.
                        mDeviceConfig.LoadDeviceConfig(ComDevice.GetRxPayloadBuffer(), mRunParmas.NoOfPHYs, mRunParmas.NoOfBands);
                        NodeFunctionMangt(false);
                        GetEPInfo(InfoSteps.IS_GETDESSTR);
                        AvailableDevicesLB.Enabled = true;
                    }
                    catch
                    {
                        StatusTB.AppendText("Config wrong\r\n");
                    }
					break;
                //Get Node Description
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_GETSYSSTR:
                    // An empty string keeps the current description text. GWStrCntr is reset
                    // before IS_GETURL, so the GETGWSTRS case below reads two gateway strings. In
                    // 6LoWPAN mode the chain stops here.
                    string tempstr2 = SimpleDataObjects.GetStringFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                    if (tempstr2 != string.Empty)
                    {
                        NodeDescriptionTB.Text = tempstr2;
                        NodeDescriptionTB_6LP.Text = tempstr2;
                    }
                    mRunParmas.GWStrCntr = 0;
                    if (!Is6LOWPAN)
                    {
                        GetEPInfo(InfoSteps.IS_GETURL);
                    }
                    break;
                //SET NODE DESCRIPTION
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_SETSYSSTR:
                    {
                        // After the description is written, the chain goes on to the gateway
                        // strings (IS_SETURL), except in 6LoWPAN mode, where it ends.
                        mRunParmas.GWStrCntr = 0;
                        if (!Is6LOWPAN)
                        {
                            GetEPInfo(InfoSteps.IS_SETURL);
                        }
                        break;
                    }
                //READ GW URL                
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_GETGWSTRS:
                    {
                        // A type byte of 0 fills GWURL_TB, 1 fills Res_TB, and any other value is
                        // ignored. With GWStrCntr at 0, the first reply raises it to 1 and asks
                        // again; the second reply then moves on to IS_GETWNWDATA. That gives two
                        // URL requests per reset of the counter.
                        byte tmpTyp = SimpleDataObjects.GetByteFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                        string tempstr3 = SimpleDataObjects.GetStringFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                        if (tempstr3 != string.Empty)
                        {
                            if (tmpTyp == 0)
                            {
                                GWURL_TB.Text = tempstr3;
                            }
                            else if (tmpTyp == 1)
                            {
                                Res_TB.Text = tempstr3;
                            }
                            
                        }
                        if (mRunParmas.GWStrCntr < 1)
                        {
                            mRunParmas.GWStrCntr++;
                            GetEPInfo(InfoSteps.IS_GETURL);
                        }
                        else
                        {
                            GetEPInfo(InfoSteps.IS_GETWNWDATA);
                        }
                        
                        break;
                    }
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_SETGWSTRS:
                    {
                        // Like the SETSYSSTR reply, this requests IS_SETURL again outside 6LoWPAN
                        // mode.
                        if (!Is6LOWPAN)
                        {
                            GetEPInfo(InfoSteps.IS_SETURL);
                        }
                            
                        break;
                    }
                //SET COMMON CONFIG
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_SETCONFIG:
                    {
                        // A write goes through config, then description string, then URLs: this
                        // reply starts IS_SETDESSTR, and the SETSYSSTR reply above continues with
                        // IS_SETURL.
                        GetEPInfo(InfoSteps.IS_SETDESSTR);
                        break;
                    }

                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_AUTOSEND:
					{
                        //Send Wireshark capture message to automated program
                        if (mRunParmas.AutoSend == 1)
                        {
                            if (Is6LOWPAN)
                                GetEPInfo(InfoSteps.IS_GETCONFIG);
                            else
                                GetEPInfo(InfoSteps.IS_GETREGS);
                        }
                        else if (AutoSendWireShark)
                        {
                            WiresharkLaunch();
                        }
                        break;
					}
				//Wired TX device only
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_WIREDNWDATA:
                    {
                        // A reply shorter than 4 bytes removes the IP tab. A longer one is copied
                        // into mWiredData, and its device and server addresses are shown.
                        if (ComDevice.GetRxPacketLen() < 4)
                        {
                            DestAdrDV.TabPages.Remove(TabIP);
                        }
                        else
                        {
                            mWiredData.ToStruct(ComDevice.GetRxPayloadBuffer(), 0);
                            iPv4Host.SetAdr(mWiredData.DeviceIPAdr);
                            iPv4Server.SetAdr(mWiredData.ServerIPAdr);
                        }
                        break;
                    }
                case (byte)Globals.STANDARDCMDS.UART_SUBCMD_MONSER:
                    {
                        // Same length rule as the wired data reply. The connection byte turns
                        // ServerConnRect green when it is non-zero. Bits 0, 1 and 2 of val drive
                        // the response, account and database indicators. For example, val = 5
                        // (bits 0 and 2) makes ServerRespRect and DBOkayCir green and
                        // AccStatusRect red.
                        if (ComDevice.GetRxPacketLen() < 4)
                        {
                            DestAdrDV.TabPages.Remove(TabIP);
                        }
                        else
                        {
                            byte val = SimpleDataObjects.GetByteFromBuffer(1, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                            byte con = SimpleDataObjects.GetByteFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen());
                            if (con > 0)
                                ServerConnRect.BackColor = Color.LightGreen;
                            else
                                ServerConnRect.BackColor = Color.Red;
                            if ((val & (1 << 0)) == (1 << 0))
                                ServerRespRect.BackColor = Color.LightGreen;
                            else
                                ServerRespRect.BackColor = Color.Red;
                            if ((val & (1 << 1)) == (1 << 1))
                                AccStatusRect.BackColor = Color.LightGreen;
                            else
                                AccStatusRect.BackColor = Color.Red;
                            if ((val & (1 << 2)) == (1 << 2))
                                DBOkayCir.BackColor = Color.LightGreen;
                            else
                                DBOkayCir.BackColor = Color.Red;
                            // The response time comes from the int getter and gets an "ms" suffix.
                            // The total and bad message counts come from the long getter at
                            // indexes 0 and 1.
                            RespTimeTB.Text = SimpleDataObjects.GetIntFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen()).ToString() + "ms";
                            TotalMsgsTB.Text = SimpleDataObjects.GetLongFromBuffer(0, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen()).ToString();
                            BadMsgsTB.Text = SimpleDataObjects.GetLongFromBuffer(1, ComDevice.GetRxBuffer(), Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen()).ToString();
                        }
                        break;
                    }
            }
        }
		
		//This event is called when there is a COM error using the class. It is meant as a catch-all with this UI
        private void ComDevice_ComErrRoot(UARTComm.UARTErrors UARTErr)
		{
            // Uses its own lock, objlockingCOMErr, so error reports do not wait behind packet
            // handling. Every error is stored in mRunParmas.UARTErr, including NONE, but only a
            // real error is passed to the UI through Invoke. Unlike the receive path, there is no
            // FrmClosing check. Exceptions are swallowed.
            try
            {
                bool lockWasTaken = false;

                try
                {
                    //GET MANAGED LOCK
                    Monitor.Enter(objlockingCOMErr, ref lockWasTaken);

                    //SAVE ERROR TYPE
                    mRunParmas.UARTErr = UARTErr;
                    //CALLBACK TO THE UI
                    if (UARTErr != UARTComm.UARTErrors.NONE)
                        this.Invoke(this.CommDescDelegate);
                }
                finally
                {
                    //RELEASE LOCK
                    if (lockWasTaken)
                        Monitor.Exit(objlockingCOMErr);
                }
                Application.DoEvents();
            }
            catch
            {
            }
		}

        //This function clears the device list
        public void ClearDeviceList()
        {
            // Resets the device picture and empties the list, and disables the four node action
            // buttons. FndDevBtn keeps its state.
            DispDevicePict(Globals.NodeFunction.NF_UNKNOWN, false);
            this.AvailableDevicesLB.Items.Clear();
            this.DeviceFndPB.Image = Resources.No_device;
            this.ReadNodeBtn.Enabled = false;
            this.RstBtn.Enabled = false;
            this.UpdateEPParamBtn.Enabled = false;
            this.EraseBtn.Enabled = false;
        }

        #region //Other device programming section

        public void HideNotifyIcon(bool hide = true)
        {
            // The default argument hides the notify icon; passing false shows it.
            if (hide)
            {
                this.USBDetectNotify.Visible = false;
            }
            else
            {
                this.USBDetectNotify.Visible = true;
            }
        }

        public void ConfigureFrom3NodeDemo(int intSelectedIndex, bool Is6LoPan3)
        {
            // Setting the index to -1 first makes sure the ListBox raises SelectedIndexChanged
            // even when the same index is picked again. If the index is out of range, nothing is
            // selected, but the tab switch and ShowForm still run. Any exception is swallowed, and
            // ShowForm is then skipped.
            try
            {
                if (AvailableDevicesLB.Items.Count > intSelectedIndex)
                {
                    AvailableDevicesLB.SelectedIndex = -1;
                    mRunParmas.PortStatus = true;
                    AvailableDevicesLB.SelectedIndex = intSelectedIndex;                    

                    // Only the four non-6LoWPAN radio buttons are cleared here; the 6LoWPAN ones
                    // below are only ever set.
                    EndPointRB.Checked = false;
                    CenterPointRB.Checked = false;
                    RouterRB.Checked = false;
                    SnifferRB.Checked = false;
                    if (Is6LoPan3)
                    {
                        // The text is matched in lower case. An entry containing both "router" and
                        // "border" selects the centre point button, which is why "router" is
                        // tested first. An entry matching none of the words leaves every button
                        // unchecked.
                        if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("router"))
                        {
                            if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("border"))
                                CenterPointRB_6LP.Checked = true;
                            else
                                RouterRB_6LP.Checked = true;
                        }
                        else if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("node"))
                        {
                            EndPointRB_6LP.Checked = true;
                        }                        
                        else if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("sniffer"))
                        {
                            SnifferRB_6LP.Checked = true;
                        }
                    }
                    else
                    {
                        // "center" is tested before "router", so an entry containing both selects
                        // the centre point.
                        if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("center"))
                        {
                            CenterPointRB.Checked = true;
                        }
                        else if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("router"))
                        {
                            RouterRB.Checked = true;
                        }
                        else if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("end"))
                        {
                            EndPointRB.Checked = true;
                        }                        
                        else if (AvailableDevicesLB.SelectedItem.ToString().ToLower().Contains("sniffer"))
                        {
                            SnifferRB.Checked = true;
                        }
                    }
                }
                if (Is6LoPan3)
                {
                    SwitchToOtherDevice(TabBS);
                }
                System.Threading.Thread.Sleep(10);
                objWSNDemoMain.ShowForm();
            }
            catch (Exception)
            {
            }
        }

        public void GetConfiguration(int SelectedIndex, bool IsOnlyGet = false)
        {
            // The order matters: ComDevice.InitPort(SelectedIndex) opens the chosen port before
            // GetEPInfo starts the readout, whose replies are handled in CommRxHandler. With no
            // devices the method returns before the buttons are enabled. ISOnlyGet3Node records
            // whether the three-node demo only wants to read.
            mRunParmas.PortStatus = true;
            this.ISOnlyGet3Node = IsOnlyGet;
            mTransceiverForm.Hide();
            DeviceVerTB.Text = "";
            DeviceVerTB_6LP.Text = "";

            if (!mRunParmas.PortStatus)
                return;

            if (mRunParmas.NoOfDevices == 0)
                return;

            ReadNodeBtn.Enabled = true;
            RstBtn.Enabled = true;
            UpdateEPParamBtn.Enabled = true;
            EraseBtn.Enabled = true;
            ComDevice.InitPort(SelectedIndex);
            GetEPInfo(InfoSteps.IS_START_READOUT);            
        }

        public void USBDetected()
        {
            try
            {
                // FndDevBtn is disabled here and is not re-enabled anywhere in this file.
                FndDevBtn.Enabled = false;
                DeviceFndPB.Show();

                string lastSelectedItem = string.Empty;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                }

                // PortStatus stays false after discovery in this overload;
                // AvailableDevicesCB_MouseClick or GetConfiguration sets it back to true.
                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                obj3NodeDemo.EnableValidateButton(false);

                // This flag tells the next LoadDevicesFoundLB call to show an arrival notice for
                // the last device found.
                USBAutoDetected = true;
                AvailableDevicesLB.Items.Add("Searching...");

                DeviceVerTB.Text = "";
                DeviceVerTB_6LP.Text = "";
                NodeDescriptionTB.Text = "";
                NodeDescriptionTB_6LP.Text = "";
                GWURL_TB.Text = "";

                // Lets the form repaint "Searching..." and the cleared fields before
                // DiscoverDevices(75) runs.
                System.Windows.Forms.Application.DoEvents();
                ComDevice.DiscoverDevices(75);
                mTransceiverForm.Hide();                                

                // The old selection is restored only if an entry with exactly the same text exists
                // after discovery.
                if (lastSelectedItem != string.Empty && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedItem = lastSelectedItem;
                }

                System.Windows.Forms.Application.DoEvents();
            }
            catch(Exception)
            {
            }
        }

        public void USBDetected(bool IsSwitched)
        {
            string lastSelectedItem = string.Empty;
            try
            {
                FndDevBtn.Enabled = false;
                DeviceFndPB.Show();

                
                lastSelectedItem = string.Empty;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                }

                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                obj3NodeDemo.EnableValidateButton(false);
                

                // A switched call clears the notice flag and adds no "Searching..." entry, so no
                // arrival notification follows. Otherwise it behaves like USBDetected().
                if (IsSwitched)
                {
                    USBAutoDetected = false;
                }
                else
                {
                    USBAutoDetected = true;
                    AvailableDevicesLB.Items.Add("Searching...");
                }

                DeviceVerTB.Text = "";
                DeviceVerTB_6LP.Text = "";
                NodeDescriptionTB.Text = "";
                NodeDescriptionTB_6LP.Text = "";
                GWURL_TB.Text = "";

                System.Windows.Forms.Application.DoEvents();
                ComDevice.DiscoverDevices(75);
                mTransceiverForm.Hide();
                if (lastSelectedItem != string.Empty && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedItem = lastSelectedItem;
                }

                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }

        public void USBRemoved()
        {
            try
            {
                DeviceFndPB.Show();

                string lastSelectedItem = string.Empty;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                }

                // This flag makes the next LoadDevicesFoundLB show a removal notice for the last
                // remaining device.
                USBAutoRemoved = true;
                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                obj3NodeDemo.EnableValidateButton(false);

                DeviceVerTB.Text = "";
                DeviceVerTB_6LP.Text = "";
                NodeDescriptionTB.Text = "";
                NodeDescriptionTB_6LP.Text = "";
                GWURL_TB.Text = "";

                System.Windows.Forms.Application.DoEvents();
                ComDevice.DiscoverDevices(75);

                // With no devices left, both this list and the three-node demo list are emptied
                // and the unconfigured picture is shown.
                if (mRunParmas.NoOfDevices == 0)
                {
                    AvailableDevicesLB.Items.Clear();
                    obj3NodeDemo.clearDeviceList();
                    DispDevicePict(Globals.NodeFunction.NF_UNCONFIGURED, false);
                }

                mTransceiverForm.Hide();                
                // Unlike the USBDetected overloads, this sets PortStatus back to true as soon as
                // discovery returns.
                mRunParmas.PortStatus = true;

                if (lastSelectedItem != string.Empty && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedItem = lastSelectedItem;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }

        public void USBRemoved(bool IsSwitched)
        {
            try
            {
                DeviceFndPB.Show();
                string lastSelectedItem = string.Empty;
                int lastSelectedIndex = -1;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                    lastSelectedIndex = AvailableDevicesLB.SelectedIndex;
                }

                // A switched call clears the removal flag, so no notification is shown. This
                // overload also disables FndDevBtn and restores the selection by its saved index
                // rather than by text.
                if (IsSwitched)
                {
                    USBAutoRemoved = false;
                }
                else
                {
                    USBAutoRemoved = true;
                }
                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                FndDevBtn.Enabled = false;
                obj3NodeDemo.EnableValidateButton(false);

                DeviceVerTB.Text = "";
                DeviceVerTB_6LP.Text = "";
                NodeDescriptionTB.Text = "";
                NodeDescriptionTB_6LP.Text = "";
                GWURL_TB.Text = "";

                System.Windows.Forms.Application.DoEvents();
                ComDevice.DiscoverDevices(75);
                if (mRunParmas.NoOfDevices == 0)
                {
                    AvailableDevicesLB.Items.Clear();
                    DeviceFndPB.Image = Resources.No_device;
                }

                mTransceiverForm.Hide();

                mRunParmas.PortStatus = true;
                if (lastSelectedItem != string.Empty && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedIndex = lastSelectedIndex;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region From other files but will remove

        //Device change event: this is the callback to processing windows messages that turn out to be useful
        
        protected override void WndProc(ref Message message)
        {
            // Base processing runs first. Only device arrival and remove-complete reach the
            // delegates, and they run synchronously on the form's thread. wParam 7 is accepted but
            // does nothing, and all other values are ignored.
            base.WndProc(ref message);

            // If this is WM_DEVICECHANGE, see if a device is added/removed
            if (message.Msg == WM_DEVICECHANGE)
            {
                if (message.WParam.ToInt32() == DBT_DEVICEARRIVAL ||
                    message.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE ||
                    message.WParam.ToInt32() == 7)
                {
                    switch (message.WParam.ToInt32())
                    {
                        case DBT_DEVICEARRIVAL:
                            //Connect USB component for Gateway
                            mUSBConnected.Invoke();
                            break;

                        case DBT_DEVICEREMOVECOMPLETE:
                            mUSBRemoved.Invoke();                            
                            break;

                        case 7: //Any device change
                            break;
                    }
                }
                 
            }
        }

        //This method selects the COM port in the COM port list based on that device being selected in the available devices list
        private void AvailableDevicesCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of device cancels a pending Wireshark launch for AUTOSEND replies before
            // OnDeviceSelection handles the new choice.
            AutoSendWireShark = false;
            OnDeviceSelection();
        }

        //This method closes down the form when the COM port is released
        private void Configuration_FormClosing(object sender, FormClosingEventArgs e)
		{
                // The first close request is cancelled and FrmClosing is marked as waiting. The
                // form closes only when a later request finds FRM_CLOSING_COM_DONE. While
                // FrmClosing is non-zero, ComDevice_Rxe drops incoming packets.
                if (mRunParmas.FrmClosing == (int)Globals.FRMCLOSING.FRM_CLOSING_COM_DONE)
                {
                    e.Cancel = false;
                    return;
                }
                mRunParmas.FrmClosing = (int)Globals.FRMCLOSING.FRM_CLOSING_WAITING_FOR_COMPLETE;
                e.Cancel = true;
		}
		#endregion

        #region //This section is to send configuration data to the gateway/wired transceiver

        //This method pushes the byte array into the COM port object for transmit
        private void SendDataToEP(Globals.STANDARDCMDS SubCmd, byte[] Buffer, int Len, string Msg)
        {
            // Writes first, then logs the message; an empty Msg logs nothing.
            ComDevice.WriteData((byte)SubCmd, Buffer, Len);
            if (Msg != string.Empty)
                StatusTB.AppendText(Msg + "\r\n");
        }

        //This method is called to update the configuration data in the flash of the transceiver
        private void UpdateEPParamBtn_Click(object sender, EventArgs e)
        {
            // In 6LoWPAN mode the 6LoWPAN channel is copied into DWChanNo before the check, so the
            // write uses it. Equal CCA counts pass: good 3 of total 3 is accepted, 4 of 3 is
            // rejected and nothing is written.
            if (Is6LOWPAN)
                mDeviceConfig.DWChanNo = mDeviceConfig.DWChanNo_6LP;
            if (mDeviceConfig.CCA_GoodTries > mDeviceConfig.CCA_TotalTries)
            {
                MessageBox.Show("Good CCA attempts must be less than total");
                return;
            }
            GetEPInfo(InfoSteps.IS_SETCONFIG);
        }

        //This method resets the transceiver
        private void RstBtn_Click(object sender, EventArgs e)
        {
            // Starts the reset step; its reply, if any, goes through CommRxHandler.
            GetEPInfo(InfoSteps.IS_RST);
        }

        #endregion

        #region This section enables re-opening a COM port after the software is reconfigured.

        //Handle the mouse down event on the device list. This enables the COM ports when we've done something
        //that shuts them down, thus allowing the user to re-open a port for communication
        private void AvailableDevicesCB_MouseClick(object sender, MouseEventArgs e)
        {
            // Any click on the list sets PortStatus back to true, which USBDetected, FindDevices
            // and the USBRemoved overloads clear.
            mRunParmas.PortStatus = true;
        }

        #endregion

        #region //These sections are for RF parameter settings, readouts and instructions

        //This erases EEPROM content of an EP. The erase must be confirmed
        private void EraseBtn_Click(object sender, EventArgs e)
        {
            if (Is6LOWPAN)
            {
                // The 6LoWPAN band table is reloaded before the question is asked, so it is
                // reloaded even when the user answers No. If the file is missing, ReadAllText
                // throws out of this handler and no question is shown.
                string filename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetISMChanTable_6LP.xml";
                string xmlString = File.ReadAllText(filename);
                mRunParmas.NoOfBands = CommonForms.LoadISMBandTypes(xmlString, ref mRunParmas.Bandlist);
            }

            if (MessageBox.Show("Do you want to erase the configuration?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                GetEPInfo(InfoSteps.IS_ERASECONFIG);

        }

		private void ReadNodeBtn_Click(object sender, EventArgs e)
		{
			// Restarts the full readout chain for the port that is already open.
			GetEPInfo(InfoSteps.IS_START_READOUT);
		}
        #endregion
        
        #region //All node function click events go here

        //This method sets the node function in the device configuration class and any node function related parte
        //of the UI or configuration.
        private void NodeFunction_CheckedChanged(object sender, EventArgs e)
		{
            // Any radio button change copies the UI choice into mDeviceConfig (UI to config
            // direction).
            NodeFunctionMangt(true);
		}
        #endregion

        #region //This is the method to load the available devices before

		private void FndDevBtn_Click(object sender, EventArgs e)
        {            
            // A search started from this button passes false, so the three-node demo list is not
            // refreshed.
            FindDevices();
        }

        public void FindDevices(bool blnFrom3NodeDemo = false)
        {
            // IsFrom3NodeDemo is read later by LoadDevicesFoundLB. NoOfDevices is zeroed and every
            // action button is disabled, so nothing can act on the old device while discovery
            // runs.
            this.IsFrom3NodeDemo = blnFrom3NodeDemo;
            this.StatusTB.Clear();
            AvailableDevicesLB.Enabled = false;
            AvailableDevicesLB.Items.Clear();
            AvailableDevicesLB.Items.Add("Searching...");
            mRunParmas.NoOfDevices = 0;
            DeviceFndPB.Show();
            DispDevicePict(Globals.NodeFunction.NF_UNCONFIGURED, false);
            ReadNodeBtn.Enabled = false;
            RstBtn.Enabled = false;
            UpdateEPParamBtn.Enabled = false;
            EraseBtn.Enabled = false;
            FndDevBtn.Enabled = false;
            mRunParmas.PortStatus = false;
            objWSNDemoMain.EnableMenuOptions(false);
            obj3NodeDemo.EnableValidateButton(false);
            DeviceFndPB.Image = Resources.No_device;
            DeviceVerTB.Text = "";
            DeviceVerTB_6LP.Text = "";
            NodeDescriptionTB.Text = "";
            NodeDescriptionTB_6LP.Text = "";
            GWURL_TB.Text = "";
            // Discovery runs after all fields are cleared, so values from the previous device
            // cannot remain next to new results.
            ComDevice.DiscoverDevices(75);
            mTransceiverForm.Hide();
        }

        //This tranlates the node function data structure from a tree to radio buttons on the UI
        private void NodeFunctionMangt(bool UIChange)
        {
            // With UIChange false, the radio buttons are set from mDeviceConfig.DeviceFunction;
            // with UIChange true, DeviceFunction is set from the buttons. RouterCB is cleared
            // first and checked again only for a router.
            RouterCB.Checked = false;
            if (!UIChange)
            {
                CenterPointRB.Checked = RouterRB.Checked = EndPointRB.Checked = SnifferRB.Checked = false;
                if (mDeviceConfig.DeviceFunction == Globals.NodeFunction.NF_SNIFFER)
                    SnifferRB.Checked = true;
                if (mDeviceConfig.DeviceFunction == Globals.NodeFunction.NF_CENTRALPOINT)
                    CenterPointRB.Checked = true;
                if (mDeviceConfig.DeviceFunction == Globals.NodeFunction.NF_ROUTER)
                {
                    RouterRB.Checked = true;
                    RouterCB.Checked = true;
                }
                if (mDeviceConfig.DeviceFunction == Globals.NodeFunction.NF_ENDPOINT)
                    EndPointRB.Checked = true;
            }
            else
            {
                // The tests run in a fixed order, so if several buttons are checked the last one
                // wins: end point over router over centre point over sniffer. If none is checked,
                // DeviceFunction keeps its old value.
                if (SnifferRB.Checked)
                    mDeviceConfig.DeviceFunction = Globals.NodeFunction.NF_SNIFFER;
                if (CenterPointRB.Checked)
				{					
                    mDeviceConfig.DeviceFunction = Globals.NodeFunction.NF_CENTRALPOINT;					
				}
                if (RouterRB.Checked)
                {
                    mDeviceConfig.DeviceFunction = Globals.NodeFunction.NF_ROUTER;
                    RouterCB.Checked = true;
                }
                if (EndPointRB.Checked)
                    mDeviceConfig.DeviceFunction = Globals.NodeFunction.NF_ENDPOINT;
            }
            // Both directions finish with checkNodeFunction and DispStruct.
            checkNodeFunction();
            DispStruct();
        }
        #endregion
    }
}
