/*
 * Shows one register dump from the radio in a read-only address, register and value grid with a
 * decoded text pane beside it, and reports the radio's firmware version and state.
 * CommonForms.UpdateBBRAMTable fills both panes, and the check box tells the caller, through
 * GetWhichDataSource, which register set to request.
 */
using System.Windows.Forms;
using TalbeRel;

namespace ValnoLio
{
    /// <summary>
    /// Shows the radio's register block that a non-6LoWPAN node sends in its 0x42 reply, with the
    /// settings decoded from it.
    /// </summary>
    public class TransceiverForm : Form
    {
        /// <summary>
        /// Row labels, one per line, for the registers that CommonForms.UpdateBBRAMTextBox decodes.
        /// </summary>
        private const string RegisterNames = "Interrupt mask 0\nInterrupt mask 1\n\n\n\n\n\n\n\n"
            + "Channel frequency, low\nChannel frequency, middle\nChannel frequency, high\nData rate, low\n"
            + "Data rate high, deviation high\nFrequency deviation, low\n\nPost demodulator bandwidth\n\n\n"
            + "AGC mode\nPA configuration\nIF bandwidth\n\n\n\n\nMode control\n\nPacket options\n"
            + "Preamble length\n\n\n\nSync word 1\nSync word 2\nSync word 3\n\n\n\n\n\nAddress offset";

        private readonly CheckBox LiveRegistersCB = new CheckBox();
        private readonly Label VersionLbl = new Label();
        /// <summary>
        /// Not readonly, because UpdateBBRAMTable takes the grid and text box by ref and C# lets a
        /// readonly field go by ref only inside a constructor.
        /// </summary>
        private DataGridView RegistersDG = new DataGridView();
        private TextBox RegisterValuesTB = new TextBox();

        public TransceiverForm()
        {
            Text = "Transceiver registers";
            ClientSize = new System.Drawing.Size(640, 470);
            LiveRegistersCB.Name = "LiveRegistersCB";
            LiveRegistersCB.Text = "Read the radio's live registers (not the stored ones)";
            LiveRegistersCB.SetBounds(10, 8, 400, 22);
            VersionLbl.Name = "VersionLbl";
            VersionLbl.SetBounds(10, 32, 620, 20);
            RegistersDG.Name = "RegistersDG";
            RegistersDG.SetBounds(10, 55, 330, 405);
            RegistersDG.ColumnCount = 3;
            RegistersDG.Columns[0].HeaderText = "Address";
            RegistersDG.Columns[1].HeaderText = "Register";
            RegistersDG.Columns[2].HeaderText = "Value";
            RegistersDG.AllowUserToAddRows = false;
            RegistersDG.ReadOnly = true;
            RegistersDG.RowHeadersVisible = false;
            RegisterValuesTB.Name = "RegisterValuesTB";
            RegisterValuesTB.Multiline = true;
            RegisterValuesTB.ReadOnly = true;
            RegisterValuesTB.SetBounds(350, 55, 280, 405);
            Controls.AddRange(new Control[] { LiveRegistersCB, VersionLbl, RegistersDG, RegisterValuesTB });
            // Closing only hides the form, so the same instance and its check box setting last and
            // DispDataStrFromDevice can show it again.
            FormClosing += (sender, e) =>
            {
                e.Cancel = true;
                Hide();
            };
        }

        public bool GetWhichDataSource()
        {
            // True asks for the live registers, false for the stored ones.
            return LiveRegistersCB.Checked;
        }

        public void DispDataStrFromDevice(byte[] Registers, int Len)
        {
            // Len is passed on unchanged, and the form is shown only after both panes are filled.
            CommonForms.UpdateBBRAMTable(Registers, Len, ref RegistersDG, ref RegisterValuesTB, RegisterNames);
            Show();
        }

        public void DispVerData(byte[] Version, byte State)
        {
            // Version needs at least three bytes, shown as three dotted decimals; State is shown
            // as a plain number.
            VersionLbl.Text = string.Format("Radio firmware {0}.{1}.{2}, state {3}", Version[0], Version[1], Version[2], State);
        }
    }
}
