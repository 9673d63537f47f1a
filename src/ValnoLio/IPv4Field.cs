/*
 * Four numeric boxes, each 0 to 255, edit an address byte by byte, and a guard flag keeps SetAdr's
 * fills from raising the change event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValnoLio
{
    /// <summary>
    /// A dotted IPv4 address entry. SetAdr shows four bytes; a user's change hands all four on
    /// through AdrChanged.
    /// </summary>
    public class IPv4Field : UserControl
    {
        public delegate void AdrChange(byte[] Adr);
        public event AdrChange AdrChanged;

        private readonly NumericUpDown[] mParts = new NumericUpDown[4];
        private bool mSetting;

        public IPv4Field()
        {
            Size = new Size(196, 22);
            for (int i = 0; i < 4; i++)
            {
                mParts[i] = new NumericUpDown();
                mParts[i].Maximum = 255;
                mParts[i].SetBounds(i * 49, 0, 46, 20);
                mParts[i].ValueChanged += Part_ValueChanged;
                Controls.Add(mParts[i]);
            }
        }

        public void SetAdr(byte[] Adr)
        {
            // While set, Part_ValueChanged stays silent, so filling the boxes raises no
            // AdrChanged; Adr needs at least four bytes.
            mSetting = true;
            for (int i = 0; i < 4; i++)
                mParts[i].Value = Adr[i];
            mSetting = false;
        }

        private void Part_ValueChanged(object sender, EventArgs e)
        {
            // A user edit sends all four current bytes, not only the changed one; with no
            // subscriber nothing is raised.
            if (!mSetting && AdrChanged != null)
                AdrChanged(Array.ConvertAll(mParts, part => (byte)part.Value));
        }
    }
}
