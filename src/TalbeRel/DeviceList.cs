/*
 * A window that lists device addresses and descriptions in a grid and lets the user pick one to
 * bind to a target address. The constructor fixes the row count, and AddDeviceDataAndShow fills
 * one row and brings the window up. Clicking an address copies it into BindAdrTB unless it equals
 * the target shown in TargetDeviceAdrTB. The button then raises AdrSelected with that text. A
 * user's close only hides the window, so the same instance can be refilled and shown again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Management;

namespace TalbeRel
{
    /// <summary>
    /// Form listing known devices and their descriptions.
    /// </summary>
    public class DeviceList : Form
    {
        /// <summary>
        /// Binded device address
        /// </summary>
        /// <param name="BindAdrStr"></param>
        public delegate void BindAdrSelected(String BindAdrStr);

        /// <summary>
        /// notify DetailMsgBox functions for selected bind address string
        /// </summary>
        public event BindAdrSelected AdrSelected;

        /// <summary>
        /// Holds designer components; released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridView DeviceListDGV;
        private TextBox TargetDeviceAdrTB;
        private Label label1;
        private DataGridViewTextBoxColumn Adress;
        private DataGridViewTextBoxColumn DeviceDescription;
        private TextBox BindAdrTB;
        private Label label2;
        private Button BindBtn;

        /// <summary>
        /// Constructor for device list window.
        /// </summary>
        /// <param name="DeviceNo">Number of devices</param>
        public DeviceList(uint DeviceNo)
        {
            InitializeComponent();

            // Row count is fixed here, so every RowNo passed to AddDeviceDataAndShow must be below
            // DeviceNo or the Rows indexer throws.
            DeviceListDGV.RowCount = (int)DeviceNo;
        }

        /// <summary>
        /// Adding target device address string to TargetDeviceAdrTB
        /// </summary>
        /// <param name="TargetDevAdrStr">MAC address</param>
        public void AddTargetDeviceAdr(String TargetDevAdrStr)
        {
            // Any exception from assigning the text leaves the placeholder message in the box
            // instead.
            try
            {
                TargetDeviceAdrTB.Text = TargetDevAdrStr;
            }
            catch
            {
                TargetDeviceAdrTB.Text = "No device address selected";
            }
        }

        /// <summary>
        /// Show Device address and description in DeviceListDGV Data Grid View
        /// </summary>
        /// <param name="AdrStr">Device address</param>
        /// <param name="DeviceDes">Device description</param>
        /// <param name="RowNo">DGV row</param>
        public void AddDeviceDataAndShow(String AdrStr, String DeviceDes, uint RowNo)
        {
            // Column 0 holds the address, which the click handler reads back; column 1 holds the
            // description.
            DeviceListDGV.Rows[(int)RowNo].Cells[0].Value = AdrStr;
            DeviceListDGV.Rows[(int)RowNo].Cells[1].Value = DeviceDes;

            // Showing after each row means the window appears as soon as the first row is filled.
            Show();
            BringToFront();
        }

        public void ClearDeviceList()
        {
            for (int i = 0; i < DeviceListDGV.RowCount; i++)
            {
                // Cells become empty strings rather than null, so a later click on a cleared row
                // copies "" instead of being swallowed by the null check in the click handler.
                DeviceListDGV.Rows[i].Cells[0].Value = "";
                DeviceListDGV.Rows[i].Cells[1].Value = "";
            }
        }

        /// <summary>
        /// Disable closing on x button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling a user's close keeps the form undisposed, so AddDeviceDataAndShow can
            // show it again later; an application exit or shutdown closes it.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
        }

        /// <summary>
        /// Update bind address
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceListDGV_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header click gives RowIndex -1 and an unfilled cell has a null Value; either
                // throws here and the empty catch ignores the click. Picking the target's own
                // address leaves BindAdrTB unchanged.
                if (DeviceListDGV.Rows[e.RowIndex].Cells[0].Value.ToString() == TargetDeviceAdrTB.Text)
                {
                    return;
                }

                BindAdrTB.Text = DeviceListDGV.Rows[e.RowIndex].Cells[0].Value.ToString();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Convert string address to byte
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        private byte[] parseMac(String mac)
        {
            String properHex = "";

            // Keep only the hex digits of the MAC address
            foreach (char ch in mac)
            {
                // The ranges keep exactly 0-9, A-F and a-f, so "00:1A" becomes "001A".
                if (((ch > '/') && (ch < ':')) || ((ch > '@') && (ch < 'G')) || ((ch > '`') && (ch < 'g')))
                    properHex += String.Format("{0}", ch);
            }

            // Convert the hex string to a byte array
            long addr = Int64.Parse(properHex, System.Globalization.NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat);
            // Gives eight bytes in the platform's byte order; on a little-endian machine "0102"
            // (258) yields 02 01 00 00 00 00 00 00. An input with no hex digits leaves properHex
            // empty and Int64.Parse throws.
            byte[] bytes = BitConverter.GetBytes(addr);
            return bytes;
        }

        /// <summary>
        /// Notify listeners of the selected bind address.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindBtn_Click(object sender, EventArgs e)
        {
            // Listeners get the current BindAdrTB text, which stays empty until a grid address has
            // been clicked.
            AdrSelected(BindAdrTB.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-column grid with read-only 70-pixel rows, both read-only address boxes
        /// and the button. It also wires the cell-click, button-click and closing handlers used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DeviceListDGV = new System.Windows.Forms.DataGridView();
            this.TargetDeviceAdrTB = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Adress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BindAdrTB = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.BindBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceListDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // DeviceListDGV
            // 
            this.DeviceListDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DeviceListDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Adress,
            this.DeviceDescription});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceListDGV.DefaultCellStyle = dataGridViewCellStyle1;
            this.DeviceListDGV.Location = new System.Drawing.Point(0, 97);
            this.DeviceListDGV.Name = "DeviceListDGV";
            this.DeviceListDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DeviceListDGV.RowHeadersVisible = false;
            this.DeviceListDGV.RowTemplate.Height = 70;
            this.DeviceListDGV.RowTemplate.ReadOnly = true;
            this.DeviceListDGV.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DeviceListDGV.Size = new System.Drawing.Size(415, 531);
            this.DeviceListDGV.TabIndex = 0;
            this.DeviceListDGV.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DeviceListDGV_CellContentClick);
            // 
            // TargetDeviceAdrTB
            // 
            this.TargetDeviceAdrTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TargetDeviceAdrTB.Location = new System.Drawing.Point(88, 12);
            this.TargetDeviceAdrTB.Name = "TargetDeviceAdrTB";
            this.TargetDeviceAdrTB.ReadOnly = true;
            this.TargetDeviceAdrTB.Size = new System.Drawing.Size(135, 20);
            this.TargetDeviceAdrTB.TabIndex = 1;
            this.TargetDeviceAdrTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(5, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Bind address";
            // 
            // Adress
            // 
            this.Adress.HeaderText = "MAC address";
            this.Adress.Name = "Adress";
            this.Adress.Width = 135;
            // 
            // DeviceDescription
            // 
            this.DeviceDescription.HeaderText = "Description";
            this.DeviceDescription.Name = "DeviceDescription";
            this.DeviceDescription.Width = 265;
            // 
            // BindAdrTB
            // 
            this.BindAdrTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BindAdrTB.Location = new System.Drawing.Point(254, 13);
            this.BindAdrTB.Name = "BindAdrTB";
            this.BindAdrTB.ReadOnly = true;
            this.BindAdrTB.Size = new System.Drawing.Size(135, 20);
            this.BindAdrTB.TabIndex = 4;
            this.BindAdrTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(229, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "to";
            // 
            // BindBtn
            // 
            this.BindBtn.Location = new System.Drawing.Point(254, 50);
            this.BindBtn.Name = "BindBtn";
            this.BindBtn.Size = new System.Drawing.Size(135, 29);
            this.BindBtn.TabIndex = 6;
            this.BindBtn.Text = "Create command string";
            this.BindBtn.UseVisualStyleBackColor = true;
            this.BindBtn.Click += new System.EventHandler(this.BindBtn_Click);
            // 
            // DeviceList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 629);
            this.Controls.Add(this.BindBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BindAdrTB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TargetDeviceAdrTB);
            this.Controls.Add(this.DeviceListDGV);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceList";
            this.Text = "Device list";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceList_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceListDGV)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
