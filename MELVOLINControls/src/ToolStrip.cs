/*
 * A tool strip that, after the normal painting, covers its bottom three pixel rows with the back
 * color and draws a half-transparent fore-color line along its top and bottom edges.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom TooStrip")]
	public class ToolStrip	: System.Windows.Forms.ToolStrip
	{
		public ToolStrip()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			SolidBrush myBackBrush = new SolidBrush(BackColor);
			e.Graphics.FillRectangle(myBackBrush, 0, Height-3, Width, 3);

			Pen myBorderPen = new Pen(Color.FromArgb(128, ForeColor));
			e.Graphics.DrawLine(myBorderPen, 0, 0, Width, 0);
			e.Graphics.DrawLine(myBorderPen, 0, Height-1, Width, Height-1);

			myBorderPen.Dispose();
			myBackBrush.Dispose();
			
		}
	}
}
