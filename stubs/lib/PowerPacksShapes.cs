// Stand-in for the Visual Basic PowerPacks shapes, which are not on this machine: the
// Configuration form's status lamps are plain controls that show their BackColor, as a
// rectangle or as an oval.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class RectangleShape : Control
    {
    }

    public class OvalShape : Control
    {
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            using (Brush lamp = new SolidBrush(BackColor))
                e.Graphics.FillEllipse(lamp, 0, 0, Width - 1, Height - 1);
        }
    }
}
