/*
 * Paints a separator as a back-color fill plus a one-pixel foreground line at alpha 0x60: vertical
 * at the left edge when taller than wide, else horizontal along the top, inset two pixels each
 * side.
 */
namespace MELVOLIN.Controls {
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

////////////////////////////////
////////////////////////////////
[Description("MELVOLIN Custom ToolStripSeparator")]
public class ToolStripSeparator : System.Windows.Forms.ToolStripSeparator {
	protected override void OnPaint (PaintEventArgs e) {
		SolidBrush crBrush			= new SolidBrush(this.BackColor);
		e.Graphics.FillRectangle(crBrush, 0, 0, Width, Height);
		crBrush.Color				= Color.FromArgb(0x60, ForeColor);
		if(Width < Height) {
			e.Graphics.FillRectangle(crBrush, 0, 1, 1, Height-2);
		}
		else {
			e.Graphics.FillRectangle(crBrush, 2, 0, Width-4, 1);
		}
		crBrush.Dispose();
	}
}
}
