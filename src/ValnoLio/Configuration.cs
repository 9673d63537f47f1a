/*
 * Moves node settings between the serial link, the shared mDeviceConfig and mRunParmas objects,
 * and two sets of form controls: a classic tab and a 6LoWPAN tab, chosen by Is6LOWPAN. GetEPInfo
 * turns one InfoSteps value into a request payload and passes it to SendDataToEP. DispStruct
 * copies mDeviceConfig into both tabs and then passes a summary to the three-node demo through
 * updateDeviceDetails3NodeDemo. SetUpControls loads the XML tables from the config folder into the
 * list controls and sets value limits, and DispStruct depends on those lists and limits being in
 * place. ComDevice_DiscEvent moves device-discovery events onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using System.IO.Ports;
using System.Drawing;  
using ValnoLio.Properties;
using _6LowAN_Demo_Kit;
namespace ValnoLio
{
    public partial class Configuration : Form
    {
        /// <summary>
        /// Builds and sends one serial request to the node for the given step. The payload is built
        /// in a UART-frame-sized buffer, and Adr ends up holding its length.
        /// </summary>
        private void GetEPInfo(InfoSteps InfoStep)
        {
            // Each SimpleDataObjects.Add... call takes the write position and returns the next
            // one, so Adr is both the cursor and the final payload length; after one
            // AddByteToBuffer call from 0, Adr is 1.
            byte[] TxDataBuffer = new byte[TalbeRel.Globals.UARTBUFFERSIZE];
            int Adr = 0;
            switch (InfoStep)
            {
                // Auto-reply is switched by a one-byte payload on the AUTOSEND subcommand: 1 here,
                // 0 in IS_START_READOUT and IS_DISAUTORPLY; AutoSend in mRunParmas records 2 here
                // and 1 at readout start.
                case InfoSteps.IS_ENAUTORPLY:
                    mRunParmas.AutoSend = 2;
                    Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(1, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_AUTOSEND, TxDataBuffer, Adr, "Enable auto-reply");
                    break;

                case InfoSteps.IS_GETWNWDATA:
                     // Adr is still 0 here, so the request goes out with a zero-length payload
                     // even though the buffer is passed.
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_WIREDNWDATA, TxDataBuffer, Adr, "Get wired IP configuration");
                     break;

                case InfoSteps.IS_SERMON:
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_MONSER, TxDataBuffer, Adr, "Get server details");
                    break;

                case InfoSteps.IS_GETCONFIG:
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETCONFIG, null, 0, "Reading protocol settings");
                     break;

                case InfoSteps.IS_SETCONFIG:
                    // On the classic tab the channel lists are rebuilt from the nine up-channel
                    // check boxes and nine down-channel radio buttons before serializing; on
                    // 6LoWPAN the stored values are sent unchanged.
                    if (!Is6LOWPAN)
                    {
                        int i, m;
                        // Every one of the nine up-channel slots is first set to CHAN_INACTIVE, so
                        // slots not refilled by the packing loop below stay inactive.
                        for (i = 0; i < 9; i++)
                            mDeviceConfig.SetUpChanNo(i, TalbeRel.Globals.CHAN_INACTIVE);

                        m = 0;
                        // m packs the ticked up channels into the lowest slots: with boxes 2 and 5
                        // ticked, slot 0 = 2, slot 1 = 5, slots 2–8 stay CHAN_INACTIVE. If no down
                        // radio is checked, DWChanNo keeps its earlier value.
                        for (i = 0; i < 9; i++)
                        {

                            if (DnChanAryRB[i].Checked)
                                mDeviceConfig.DWChanNo = (byte)i;

                            if (UpChanAryCB[i].Checked)
                                mDeviceConfig.SetUpChanNo(m++, (byte)i);
                        }
                    }

                    // SaveDeviceConfig serializes the whole configuration into the buffer passed
                    // by ref and returns its length, which replaces Adr.
                    Adr = mDeviceConfig.SaveDeviceConfig(ref TxDataBuffer);

                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_SETCONFIG, TxDataBuffer, Adr, "Writing protocol settings");
                    break;

                case InfoSteps.IS_GETDESSTR:
                    Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(0, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETSYSSTR, null, 0, "Read short description");
                     break;
                // The description is read from whichever tab matches the current mode, and
                // mRunParmas.DescrStr keeps a copy.
                case InfoSteps.IS_SETDESSTR:

                    // Which is active tab ?
                    if (Is6LOWPAN)
                        mRunParmas.DescrStr = NodeDescriptionTB_6LP.Text;
                    else
                        mRunParmas.DescrStr = NodeDescriptionTB.Text;

                    // Payload is a leading 0 byte followed by the description string; the length
                    // argument is the string's character count.
                    Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(0, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                    Adr = TalbeRel.SimpleDataObjects.AddStringToBuffer(mRunParmas.DescrStr, mRunParmas.DescrStr.Length, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_SETSYSSTR, TxDataBuffer, Adr, "Write short description");
                    break;

                case InfoSteps.IS_GETURL:

                     // GWStrCntr picks which gateway string the node should return; it is the
                     // single payload byte and is also shown in the status text.
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer((byte)mRunParmas.GWStrCntr, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETGWSTRS, TxDataBuffer, Adr, "Read URL " + mRunParmas.GWStrCntr.ToString());
                     break;

               case InfoSteps.IS_SETURL:
                   // Counter 0 sends GWURL_TB and counter 1 sends Res_TB; the counter is
                   // incremented after each send, so repeated IS_SETURL steps write string 0, then
                   // string 1, then send nothing while the counter is 2 or more.
                   if (mRunParmas.GWStrCntr == 0)
                       mRunParmas.URLStr = GWURL_TB.Text;
                   if (mRunParmas.GWStrCntr == 1)
                       mRunParmas.URLStr = Res_TB.Text;
        
                   if (mRunParmas.GWStrCntr < 2)
                   {
                       Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer((byte)mRunParmas.GWStrCntr, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                       Adr = TalbeRel.SimpleDataObjects.AddStringToBuffer(mRunParmas.URLStr, mRunParmas.URLStr.Length, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                       SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_SETGWSTRS, TxDataBuffer, Adr, "FINISHED WRITING");
                       mRunParmas.GWStrCntr++;                    
                    }
                   break;

               case InfoSteps.IS_GETREGS:
                     // The single payload byte is 1 when mTransceiverForm.GetWhichDataSource
                     // returns true and 0 otherwise.
                     byte RegSource = 0;

                     if (mTransceiverForm.GetWhichDataSource() == true)
                         RegSource = 1;

                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(RegSource, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETTRANSREG, TxDataBuffer, Adr, "Get transceiver register info");
                     break;

                case InfoSteps.IS_RST:
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_RST, null, 0, "Reset device");
                     break;

                 case InfoSteps.IS_START_READOUT:
                     // The text boxes are emptied at the start of a readout so fields filled from
                     // the node's replies do not mix with earlier values.
                     mRunParmas.AutoSend = 1;
                     GWURL_TB.Text = "";
                     NodeDescriptionTB.Text = "";
                     NodeDescriptionTB_6LP.Text = "";
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(0, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_AUTOSEND, TxDataBuffer, Adr, "Disable auto-reply");
                     break;

                 case InfoSteps.IS_DISAUTORPLY:
                       Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(0, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                       SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_AUTOSEND, TxDataBuffer, Adr, "Disable auto-reply");
                       break;

                 case InfoSteps.IS_ERASECONFIG:
                       SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_ERASECONFIG, null, 0, "Erasing configuration");
                       break;

               case InfoSteps.IS_FREQ_TEST:
                     // Mode comes from the four TX-mode radio buttons as 0–3; later checks win,
                     // and with none checked it stays 0.
                     byte TestVal;

                     TestVal = 0;
                     if (TXModeRB1.Checked)
                         TestVal = 0;

                     if (TXModeRB2.Checked)
                         TestVal = 1;

                     if (TXModeRB3.Checked)
                         TestVal = 2;

                     if (TXModeRB4.Checked)
                         TestVal = 3;                     


                     // Four-byte payload: 0, level, frequency, mode. The decimal-to-byte casts are
                     // always checked in C#, so an up-down value outside 0–255 throws
                     // OverflowException here.
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(0, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer((byte)TestFreqLevelUD.Value, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer((byte)TestFreqUD.Value, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     Adr = TalbeRel.SimpleDataObjects.AddByteToBuffer(TestVal, TxDataBuffer, Adr, TalbeRel.Globals.UARTBUFFERSIZE);
                     SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_TESTMOD, TxDataBuffer, Adr, "Set TX output");
                     break;
            }
        }
        /// <summary>
        /// Only acts in 6LoWPAN mode: plain, channel-hopping and fixed-channel variants of each
        /// role tick the same radio button; any other function value leaves the radios as they are.
        /// </summary>
        private void checkNodeFunction()
        {
            if (!Is6LOWPAN)
                return;
            switch(mDeviceConfig.DeviceFunction)
            {
                case TalbeRel.Globals.NodeFunction.NF_6LN:
                case TalbeRel.Globals.NodeFunction.NF_FAN_CH_6LN:
                case TalbeRel.Globals.NodeFunction.NF_FAN_FC_6LN:
                    EndPointRB_6LP.Checked = true;
                    break;

                case TalbeRel.Globals.NodeFunction.NF_6LBR:
                case TalbeRel.Globals.NodeFunction.NF_FAN_CH_6LBR:
                case TalbeRel.Globals.NodeFunction.NF_FAN_FC_6LBR:
                    CenterPointRB_6LP.Checked = true;
                    break;

                case TalbeRel.Globals.NodeFunction.NF_6LR:
                case TalbeRel.Globals.NodeFunction.NF_FAN_CH_6LR:
                case TalbeRel.Globals.NodeFunction.NF_FAN_FC_6LR:
                    RouterRB_6LP.Checked = true;
                    break;

                case TalbeRel.Globals.NodeFunction.NF_6LSNIFFER:
                    SnifferRB_6LP.Checked = true;
                    break;

                default:
                    break;
            }
            
        }

        /// <summary>
        /// Passes the received address array to mDeviceConfig's ServerIPAdr property.
        /// </summary>
        private void ServerIPAdr(byte[] AdrAry)
        {
            mDeviceConfig.ServerIPAdr = AdrAry;
        }

        /// <summary>
        /// Passes the received address array to mDeviceConfig's MyIPAdr property.
        /// </summary>
        private void HostIPAdr(byte[] AdrAry)
        {
            mDeviceConfig.MyIPAdr = AdrAry;
        }
        
        private void DispStruct()
        {
            // While controls are being filled, mChangeSource reads US_PARAM for any handler that
            // checks it; the finally block restores the caller's value even after the early return
            // or an exception.
            ChangeSource callerSource = mChangeSource;
            mChangeSource = ChangeSource.US_PARAM;
            try
            {
                // Switch UI as per the device programmed
                if (Is6LOWPAN)
                    SwitchToOtherDevice(TabBS);
                else
                    SwitchToOtherDevice(Tab6LOWPAN);

                // The tab switch above still happens when the configuration is not initialised;
                // only the value display is skipped.
                if (mDeviceConfig.InitComplete == false) return;

                // NumericUpDown throws if Value is outside Minimum..Maximum, so orbits outside the
                // range set in SetUpControls (1–14) are shown as 1.
                if (mDeviceConfig.DispOrbit <= OrbitNud.Maximum && mDeviceConfig.DispOrbit >= OrbitNud.Minimum)
                {
                    OrbitNud.Value = mDeviceConfig.DispOrbit;
                    OrbitNud_6LP.Value = mDeviceConfig.DispOrbit;
                }
                else
                {
                    OrbitNud.Value = 1;
                    OrbitNud_6LP.Value = 1;
                }
                
                // PANID is not range-checked; a value outside ANODE_MIN_PANID..ANODE_MAX_PANID
                // throws, jumps to the catch, and leaves the rest of the display unfilled.
                PANID_NUD.Value = mDeviceConfig.PANID;
                PANID_NUD_6LP.Value = mDeviceConfig.PANID;
                // ISMBand is used directly as a list index, so it is applied to the classic list
                // only when that list has enough items.
                if (DWBandListCB.Items.Count > mDeviceConfig.ISMBand)
                    DWBandListCB.SelectedIndex = mDeviceConfig.ISMBand;

                DWBandListCB_6LP.SelectedIndex = mDeviceConfig.ISMBand;


                // Downlink channel and PHY will be configured on the basis of ISMband selected
                Int32 MaxCh=0;
                if (Is6LOWPAN)
                {
                    // The 6LoWPAN table is re-read on each call; LoadPHYList6LP fills DwPHYlist
                    // for the selected band name (the first item if none is selected) and reports
                    // the channel count in MaxCh, so MaxCh 10 gives a channel maximum of 9.
                    string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetISMChanTable_6LP.xml";
                    // Reading xml list File
                    string xmlString = System.IO.File.ReadAllText(fileName);

                    mRunParmas.NoOfPHYs = TalbeRel.CommonForms.LoadPHYList6LP(xmlString, ref mRunParmas.DwPHYlist, DWBandListCB_6LP.SelectedIndex > -1 ?
                                            DWBandListCB_6LP.SelectedItem.ToString() : DWBandListCB_6LP.Items[0].ToString(), out MaxCh);


                    if (MaxCh > 0)
                        UpDownChanel_6LP.Maximum = MaxCh - 1;
                }

                // The 6LoWPAN down channel falls back to 0 when the stored number is outside the
                // up-down's current range.
                if (mDeviceConfig.DWChanNo_6LP <= UpDownChanel_6LP.Maximum &&
                     mDeviceConfig.DWChanNo_6LP >= UpDownChanel_6LP.Minimum)
                    UpDownChanel_6LP.Value = mDeviceConfig.DWChanNo_6LP;
                 else
                    UpDownChanel_6LP.Value = 0;


                // Limits are set before Value so the stored power is checked against the 6LoWPAN
                // range, not an earlier one.
                NUDTxPower.Maximum = TalbeRel.Globals.MAX_TXREG_PWR_6LP;
                NUDTxPower.Minimum = TalbeRel.Globals.MIN_TXREG_PWR_6LP;
                NUDTxPower.Value = mDeviceConfig.MaxTxPwr_6LP;
                
                // PHY indices are applied only when the bound list is long enough to hold them.
                if (DW_PHY_CB.Items.Count > mDeviceConfig.DWChanPHY) DW_PHY_CB.SelectedIndex = mDeviceConfig.DWChanPHY;
                if (DW_PHY_CB_6LP.Items.Count > mDeviceConfig.DWChanPHY) DW_PHY_CB_6LP.SelectedIndex = mDeviceConfig.DWChanPHY;
                UP_PHY_CB.SelectedIndex = mDeviceConfig.UPChanPHY;
                DisplAdr();
                DisplAESKey();

                TalbeRel.CommonForms.FindDeviceTypeInListBox(DeviceTypeLB, mDeviceConfig.DeviceType);
                // Clear up and down channel selections
                int c;
                // All nine ticks are cleared first so channels dropped from the configuration do
                // not stay checked.
                for (c = 0; c < 9; c++)
                {
                    UpChanAryCB[c].Checked = false;
                    DnChanAryRB[c].Checked = false;
                }
                // Dn default val = 255 i.e. not initialized, Up default val = 255 i.e. not initialized
                int C;
                // This reverses the packing in GetEPInfo: each slot holds a channel number that
                // becomes the check-box index, and slots that are inactive or 9 and above are
                // skipped.
                for (C = 0; C < 9; C++)
                {
                    if (mDeviceConfig.GetUpChanNo(C) != TalbeRel.Globals.CHAN_INACTIVE)
                    {
                        if (mDeviceConfig.GetUpChanNo(C) < 9)
                        UpChanAryCB[mDeviceConfig.GetUpChanNo(C)].Checked = true;
                    }                    
                }
                if (mDeviceConfig.DWChanNo != TalbeRel.Globals.CHAN_INACTIVE)
                {
                    if (mDeviceConfig.DWChanNo < 9)
                    DnChanAryRB[mDeviceConfig.DWChanNo].Checked = true;
                }

                // A sleep time outside the selectors' range throws, and both selectors then show 1
                // instead.
                try
                {
                    SecondsSelector.Value = mDeviceConfig.SleepTime_s;
                    SecondsSelector_6LP.Value = mDeviceConfig.SleepTime_s;
                }
                catch
                {
                    SecondsSelector.Value = 1;
                    SecondsSelector_6LP.Value = 1;
                }

                DispDevicePict(mDeviceConfig.DeviceFunction, false);
                DeviceVerTB.Text = "Firmware version - " + mDeviceConfig.DeviceVersion;
                DeviceVerTB_6LP.Text = "Firmware version - " + mDeviceConfig.DeviceVersion;

                MaxTxPwr.Value = mDeviceConfig.MaxTxPwr;
                GoodCCAQtySB.Value = mDeviceConfig.CCA_GoodTries;
                TotalCCASB.Value = mDeviceConfig.CCA_TotalTries;
                CCALimTB.Value = mDeviceConfig.CCA_Lim;
                RSSLimTB.Value = mDeviceConfig.Min_RSS;
                RepeatSleepLimTB.Value = mDeviceConfig.RepeatLimit;
                LostRepeatLimTB.Value = mDeviceConfig.RepeatsTillLost;

                IPv4ServerField.SetAdr(mDeviceConfig.ServerIPAdr);

                LatitudeTB.Text = mDeviceConfig.Latitude.ToString();
                LongitudeTB.Text = mDeviceConfig.Longitude.ToString();

                // MainOptions bits read here: 1 ReserverCB2, 2 EncryptionCB, 4 AutoTxPwrCB, 8
                // SelfOrgCB, 32 HiPwrCB on both tabs, 128 NoPANID_CB; bits 16 and 64 are not
                // shown. For example, 0x26 ticks encryption, auto TX power and high power and
                // clears the rest.
                byte MainOpt = mDeviceConfig.MainOptions;

                if ((MainOpt & 1) == 1)
                    ReserverCB2.Checked = true;
                else
                    ReserverCB2.Checked = false;

                if ((MainOpt & 2) == 2)
                    EncryptionCB.Checked = true;
                else
                    EncryptionCB.Checked = false;

                if ((MainOpt & 4) == 4)
                    AutoTxPwrCB.Checked = true;
                else
                    AutoTxPwrCB.Checked = false;

                if ((MainOpt & 8) == 8)
                    SelfOrgCB.Checked = true;
                else
                    SelfOrgCB.Checked = false;

                if ((MainOpt & 32) == 32)
                {
                    HiPwrCB.Checked = true;
                    HiPwrCB_6LP.Checked = true;
                }
                else
                {
                    HiPwrCB.Checked = false;
                    HiPwrCB_6LP.Checked = false;
                }
                // SleepyNodeCB always takes the state just given to HiPwrCB.
                SleepyNodeCB.Checked = HiPwrCB.Checked;

                if ((MainOpt & 128) == 128)
                    NoPANID_CB.Checked = true;
                else
                    NoPANID_CB.Checked = false;

                // SecOptions bit 1 drives InternetCB and bit 2 drives UseFixedServerIPCB;
                // InternetCB is enabled for a central point, and other functions leave its Enabled
                // state as it was.
                byte SecOpt = mDeviceConfig.SecOptions;

                if(mDeviceConfig.DeviceFunction == TalbeRel.Globals.NodeFunction.NF_CENTRALPOINT)
                    InternetCB.Enabled = true;

                if ((SecOpt & 1) == 1)
                    InternetCB.Checked = true;
                else
                    InternetCB.Checked = false;

                if ((SecOpt & 2) == 2)
                    UseFixedServerIPCB.Checked = true;
                else
                    UseFixedServerIPCB.Checked = false;

                // deviceInit is set, and the demo view updated, only when every step above
                // completed without throwing.
                this.deviceInit = true;
                updateDeviceDetails3NodeDemo();
            }
            catch (Exception ex)
            {                
                // The whole exception text is logged, and the controls filled before the failure
                // keep their new values.
                StatusTB.AppendText(ex.ToString()+"  Set-up problems\r\n");
            }
            finally
            {
                mChangeSource = callerSource;
            }
        }

        /// <summary>
        /// Fills the DetectedDevices entry keyed by the integer value of the node function.
        /// MacAddress is 16 hex characters from the eight ADR_MY bytes (0x0A, 0x1B, … gives
        /// "0A1B…"). PANID is shown in hex (0x1234 gives "1234"). Up channels are joined with
        /// commas and the last comma is removed, so slots 2 and 5 give "2,5". The Items[...]
        /// lookups throw if a stored index is past the list end; when called from DispStruct, that
        /// is logged there.
        /// </summary>
        private void updateDeviceDetails3NodeDemo()
        {
            DetectedDevices CurrentDevice = obj3NodeDemo.getDetectedDevices((int)mDeviceConfig.DeviceFunction);
            CurrentDevice.DeviceName = mDeviceConfig.DeviceFunction.ToString();

            if (Is6LOWPAN)
            {
                CurrentDevice.ISMBand = DWBandListCB_6LP.Items[mDeviceConfig.ISMBand].ToString();
                CurrentDevice.DownChannelPhy = DW_PHY_CB_6LP.Items[mDeviceConfig.DWChanPHY].ToString();
                CurrentDevice.DownChannel = mDeviceConfig.DWChanNo_6LP.ToString();
                CurrentDevice.PANID = mDeviceConfig.PANID.ToString("X");
                CurrentDevice.MacAddress = String.Empty;
                for (int i = 0; i < 8; i++)
                {
                    CurrentDevice.MacAddress += String.Format("{0:X2}", mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_MY, i));
                }

                if (mDeviceConfig.DispOrbit <= OrbitNud.Maximum && mDeviceConfig.DispOrbit >= OrbitNud.Minimum)
                {
                    CurrentDevice.Orbit = mDeviceConfig.DispOrbit.ToString();
                }
                else
                {
                    CurrentDevice.Orbit = "1";
                }
            }
            else
            {
                CurrentDevice.ISMBand = DWBandListCB.Items[mDeviceConfig.ISMBand].ToString();                
                CurrentDevice.MacAddress = String.Empty;
                for (int i = 0; i < 8; i++)
                {
                    CurrentDevice.MacAddress += String.Format("{0:X2}", mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_MY, i));
                }
                CurrentDevice.UpchannelPhy = UP_PHY_CB.Items[mDeviceConfig.UPChanPHY].ToString();
                CurrentDevice.Upchannel = String.Empty;
                for (int i = 0; i < 9; i++)
                {
                    if (mDeviceConfig.GetUpChanNo(i) != TalbeRel.Globals.CHAN_INACTIVE)
                    {
                        if (mDeviceConfig.GetUpChanNo(i) < 9)
                        {
                            CurrentDevice.Upchannel += mDeviceConfig.GetUpChanNo(i).ToString();
                            CurrentDevice.Upchannel += ",";
                        }
                    }
                }

                if (CurrentDevice.Upchannel.Length > 0)
                    CurrentDevice.Upchannel = CurrentDevice.Upchannel.Remove(CurrentDevice.Upchannel.Length - 1);

                CurrentDevice.DownChannel = mDeviceConfig.DWChanNo.ToString();
                CurrentDevice.DownChannelPhy = DW_PHY_CB.Items[mDeviceConfig.DWChanPHY].ToString();
            }

            // call wrapper method(update)
            if (ISOnlyGet3Node)
                obj3NodeDemo.RefreshDeviceListForMultipleNodes(CurrentDevice.MacAddress);
            else
                obj3NodeDemo.loadDeviceDescription(CurrentDevice);
        }
        /// <summary>
        /// Every column of each grid is blanked first and then the first eight are filled with hex
        /// bytes; on the classic tab DeviceAdrDV gets ADR_MY and BindAdrDV gets ADR_BIND, and on
        /// the 6LoWPAN tab IPv6Prefix_6LP shows the ADR_BIND bytes. Each grid needs at least one
        /// row and eight columns.
        /// </summary>
        private void DisplAdr()
        {
            int i = 0;
            // Clear items in Datagridview
            for (; i < DeviceAdrDV.ColumnCount; i++)
            {
                BindAdrDV.Rows[0].Cells[i].Value = "";
                DeviceAdrDV.Rows[0].Cells[i].Value = "";
            }

            for (i = 0; i < 8; i++)
            {
                // Update Bind number in Datagridview
                DeviceAdrDV.Rows[0].Cells[i].Value = (String.Format("{0:X2}", (mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_MY, i))));
                BindAdrDV.Rows[0].Cells[i].Value = (String.Format("{0:X2}", (mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_BIND, i))));
            }

            for (i = 0; i < DeviceAdrDV_6LP.ColumnCount; i++)
            {
                // Clear items in Datagridview
                DeviceAdrDV_6LP.Rows[0].Cells[i].Value = "";
            }
            
            for (i = 0; i < IPv6Prefix_6LP.ColumnCount; i++)
            {
                // Clear items in Datagridview
                IPv6Prefix_6LP.Rows[0].Cells[i].Value = "";
            }

            for (i = 0; i < 8; i++)
            {
                // Update Bind number in Datagridview
                DeviceAdrDV_6LP.Rows[0].Cells[i].Value = (String.Format("{0:X2}", (mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_MY, i))));
                IPv6Prefix_6LP.Rows[0].Cells[i].Value = (String.Format("{0:X2}", (mDeviceConfig.GetAdrByte(TalbeRel.Globals.ADRTYPE.ADR_BIND, i))));
            }
        }

        /// <summary>
        /// Same clear-then-fill pattern for the key grid, writing AES128KEYLENGTH_IN_BYTES bytes as
        /// two hex digits each; columns past that count stay blank.
        /// </summary>
        private void DisplAESKey()
        {
            int i = 0;
            // Clear items in Datagridview
            for (; i < AESKeyDG.ColumnCount; i++)
            {
                AESKeyDG.Rows[0].Cells[i].Value = "";
            }

            for (i = 0; i < TalbeRel.Globals.AES128KEYLENGTH_IN_BYTES; i++)
            {
                // Update AES key in Datagridview
                AESKeyDG.Rows[0].Cells[i].Value = (String.Format("{0:X2}", (mDeviceConfig.GetAESByte(i))));
            }
        }


        /// <summary>
        /// The first eight characters of the selected entry are parsed by xtoi and stored as the
        /// 32-bit DeviceType; then its description is looked up in the device-types XML. Any
        /// failure, including no selection (index -1), an entry shorter than eight characters or a
        /// missing file, is swallowed. DeviceType may already be updated when only the file read
        /// fails.
        /// </summary>
        private void DeviceTypeTB_SelectedIndexChanged(object sender, EventArgs e)
        {
            string id  = string.Empty;
            try
            {
                id = DeviceTypeLB.Items[DeviceTypeLB.SelectedIndex].ToString().Substring(0, 8);
                ulong uid = TalbeRel.UtilFunctions.xtoi(id);
                mDeviceConfig.DeviceType = (UInt32)uid;

                // Reading xml Device Types File
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetDevicetypes.xml";
                // Reading xml Device Types File
                string xmlString = System.IO.File.ReadAllText(fileName);

                DeviceTypeDescTB.Text = TalbeRel.CommonForms.GetDeviceTypeDescription(xmlString, uid);
            }
            catch
            {}
        }

        /// <summary>
        /// The inner catch handles missing or unreadable XML tables by showing the unconfigured
        /// picture, logging and disabling FndDevBtn; the outer catch is reached only if that
        /// handling itself throws.
        /// </summary>
        private void SetUpControls()
        {

           try   
          {
            try
            {            
                // Reading xml Device Types File
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetDevicetypes.xml";
                // Reading xml Device Types File
                string xmlString = System.IO.File.ReadAllText(fileName);

                // The list box is bound to the loaded types first, so FindDeviceTypeInListBox has
                // items to search for the default type.
                TalbeRel.CommonForms.LoadDeviceType(xmlString, ref mRunParmas.DeviceTypeList);
                DeviceTypeLB.DataSource = mRunParmas.DeviceTypeList;
                // The default device type is selected, and its description is shown further down.
                TalbeRel.CommonForms.FindDeviceTypeInListBox(DeviceTypeLB, TalbeRel.Globals.ANODE_DEFAULT_DEVICE_TYPE);

                // Reading xml list File
                string xmlFileName = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetISMChanTable.xml";
                string xmlFileString = System.IO.File.ReadAllText(xmlFileName);

                DeviceTypeDescTB.Text = TalbeRel.CommonForms.GetDeviceTypeDescription(xmlString, TalbeRel.Globals.ANODE_DEFAULT_DEVICE_TYPE);

                mRunParmas.NoOfBands = TalbeRel.CommonForms.LoadISMBandTypes(xmlFileString, ref mRunParmas.Bandlist);               
                DWBandListCB.DataSource = mRunParmas.Bandlist;
                
                string xmlFileName6LP = AppDomain.CurrentDomain.BaseDirectory + "\\config\\ADRadioNetISMChanTable_6LP.xml";


                string xmlFileString6LP = System.IO.File.ReadAllText(xmlFileName6LP);
                // The band list is reloaded from the 6LoWPAN table and bound to the 6LoWPAN combo,
                // whose selection then picks the PHY list below.
                mRunParmas.NoOfBands = TalbeRel.CommonForms.LoadISMBandTypes(xmlFileString6LP, ref mRunParmas.Bandlist);
                DWBandListCB_6LP.DataSource = mRunParmas.Bandlist;

                // Setup limits and defaults

                MaxTxPwr.Value = TalbeRel.Globals.MAX_TXREG_PWR;
                CCALimTB.Value = TalbeRel.Globals.ANODE_DEF_CCA_LIM_DBM;
                RSSLimTB.Value = TalbeRel.Globals.ANODE_DEF_RSS_LIM_DBM;
                GoodCCAQtySB.Value = TalbeRel.Globals.ANODE_DEF_CCA_GOODTRIES;
                TotalCCASB.Value = TalbeRel.Globals.ANODE_DEF_CCA_TOTAL;
                RepeatSleepLimTB.Value = TalbeRel.Globals.ANODE_DEF_REPEAT_LIM;
                LostRepeatLimTB.Value = TalbeRel.Globals.ANODE_DEF_LOST_REPEAT_LIM;

                // Up-channel PHYs always come from the classic table; the down-channel PHY list
                // depends on the mode.
                mRunParmas.NoOfBands = TalbeRel.CommonForms.LoadPHYList(xmlFileString, ref mRunParmas.UpPHYlist);

                Int32 MaxCh=0;
                if (Is6LOWPAN)
                {
                    mRunParmas.NoOfPHYs = TalbeRel.CommonForms.LoadPHYList6LP(xmlFileString6LP, ref mRunParmas.DwPHYlist, DWBandListCB_6LP.SelectedIndex > -1 ? 
                        DWBandListCB_6LP.SelectedItem.ToString() : DWBandListCB_6LP.Items[0].ToString(), out MaxCh);
                    UpDownChanel_6LP.Maximum = MaxCh - 1;
                }
                else
                    mRunParmas.NoOfPHYs = TalbeRel.CommonForms.LoadPHYList(xmlFileString, ref mRunParmas.DwPHYlist);

                // These orbit limits are the range DispStruct checks before assigning a stored
                // orbit.
                OrbitNud.Minimum = 1;
                OrbitNud.Maximum = 14;
                OrbitNud_6LP.Minimum = 1;
                OrbitNud_6LP.Maximum = 14;
                PANID_NUD.Minimum = TalbeRel.Globals.ANODE_MIN_PANID;
                PANID_NUD.Maximum = TalbeRel.Globals.ANODE_MAX_PANID;
                PANID_NUD_6LP.Minimum = TalbeRel.Globals.ANODE_MIN_PANID;
                PANID_NUD_6LP.Maximum = TalbeRel.Globals.ANODE_MAX_PANID;
                UP_PHY_CB.DataSource = mRunParmas.UpPHYlist;
                DW_PHY_CB.DataSource = mRunParmas.DwPHYlist;

                if (Is6LOWPAN)
                {
                    DW_PHY_CB_6LP.DataSource = mRunParmas.DwPHYlist;
                }
                else
                {
                    // Just for loading data... not to be used
                    List<string> templist = new List<string>();
                    // This call also sets MaxCh, so the channel maximum below is set in both
                    // modes.
                    TalbeRel.CommonForms.LoadPHYList6LP(xmlFileString6LP, ref templist, DWBandListCB_6LP.SelectedIndex > -1 ?
                        DWBandListCB_6LP.SelectedItem.ToString() : DWBandListCB_6LP.Items[0].ToString(), out MaxCh);

                    // Just for loading data... not to be used
                    DW_PHY_CB_6LP.DataSource = templist;
                }

                // MaxCh is a channel count, so the highest selectable channel is MaxCh - 1.
                UpDownChanel_6LP.Maximum = MaxCh - 1;

                LatitudeTB.Text = "0";
                LongitudeTB.Text = "0";
                
                DispDevicePict(TalbeRel.Globals.NodeFunction.NF_UNCONFIGURED, false);
            }
            catch
            {
                DispDevicePict(TalbeRel.Globals.NodeFunction.NF_UNCONFIGURED, false);
                StatusTB.AppendText("ADRadioNetISMChanTable.xml not found or corrupted\r\n");
                FndDevBtn.Enabled = false;
            }
          }
           catch
           {
                DispDevicePict(TalbeRel.Globals.NodeFunction.NF_UNCONFIGURED, false);
                StatusTB.AppendText("Progeram initialisation failed\r\n");
                FndDevBtn.Enabled = false;
            }   
        }                        

        /// <summary>
        /// Defaults are loaded for whichever classic role radio button is checked; RouterCB is
        /// ticked only for the router role, and with no role checked mDeviceConfig keeps its
        /// contents. DispStruct then shows the result, and any exception is ignored.
        /// </summary>
        private void LoadStructAndDispWithDefaults()
        {
            try
            {
                RouterCB.Checked = false;
                if (EndPointRB.Checked)
                {
                    mDeviceConfig.LoadDefaults(TalbeRel.Globals.NodeFunction.NF_ENDPOINT);
                }
                if (RouterRB.Checked)
                {
                    mDeviceConfig.LoadDefaults(TalbeRel.Globals.NodeFunction.NF_ROUTER);
                    RouterCB.Checked = true;
                }
                if (CenterPointRB.Checked)
                {
                    mDeviceConfig.LoadDefaults(TalbeRel.Globals.NodeFunction.NF_CENTRALPOINT);
                }

                GWURL_TB.Text = NodeDescriptionTB.Text = "ANode device ";
                NodeDescriptionTB_6LP.Text = "ANode device ";
                GWURL_TB.Text = "sr.gateway.example";
                HiPwrCB.Checked = false;
                HiPwrCB_6LP.Checked = false;
                SleepyNodeCB.Checked = HiPwrCB.Checked;
                AutoTxPwrCB.Checked = true;
                DispStruct();
            }
            catch
            {
            }
        }

                        
        /// <summary>
        /// The lock stops discovery events from different threads from interleaving. Once
        /// FrmClosing is nonzero the handler returns before touching the UI. Invoke runs
        /// CommDescDelegate on the UI thread and waits for it while the lock is held, and DoEvents
        /// runs only after the lock is released.
        /// </summary>
        private void ComDevice_DiscEvent()
        {
            lock (objlockingCOMDisc)
            {
                mRunParmas.NoOfDevices = ComDevice.NoOfDevices;
                mRunParmas.NoOfDevices = ComDevice.GetTotalPorts;
                if (mRunParmas.FrmClosing != 0) return;
                if (this.InvokeRequired)
                {
                    this.Invoke(CommDescDelegate);
                }
                else
                {
                    this.Invoke(CommDescDelegate);
                }
            }
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Re-enables device search, menu options and the demo's validate button; zero devices
        /// empties the list, and otherwise DoEvents lets the new picture paint before
        /// LoadDevicesFoundLB fills the list from ComDevice.
        /// </summary>
        private void CommDescHandler()
        {
            FndDevBtn.Enabled = true;
            objWSNDemoMain.EnableMenuOptions(true);
            obj3NodeDemo.EnableValidateButton(true);
            if (mRunParmas.NoOfDevices == 0)
            {                
                AvailableDevicesLB.Items.Clear(); 
            }
            else
            {
                DeviceFndPB.Image = Resources.Pick_a_device; 
                Application.DoEvents();
                LoadDevicesFoundLB(AvailableDevicesLB, ComDevice, true);
            }
        }

    }
}
