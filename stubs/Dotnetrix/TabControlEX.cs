// Stand-in for the third-party Dotnetrix.Controls.TabControlEX, which no registry here serves:
// a WinForms TabControl with the three colours CColorScheme sets, kept and used to paint.
using System.Drawing;
using System.Windows.Forms;

namespace Dotnetrix.Controls
{
	public class TabControlEX : TabControl
	{
		private Color xFlatBorderColor = SystemColors.ControlDark;
		private Color xSelectedTabColor = SystemColors.Window;
		private Color xTabColor = SystemColors.Control;

		public TabControlEX()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public Color FlatBorderColor { get { return xFlatBorderColor; } set { xFlatBorderColor = value; Invalidate(); } }
		public Color SelectedTabColor { get { return xSelectedTabColor; } set { xSelectedTabColor = value; Invalidate(); } }
		public Color TabColor { get { return xTabColor; } set { xTabColor = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Parent != null ? Parent.BackColor : BackColor);
			Pen pen = new Pen(xFlatBorderColor);
			SolidBrush brush = new SolidBrush(xTabColor);
			for (int i = 0; i < TabCount; i++)
			{
				Rectangle rect = GetTabRect(i);
				brush.Color = (i == SelectedIndex) ? xSelectedTabColor : xTabColor;
				g.FillRectangle(brush, rect);
				g.DrawRectangle(pen, rect);
				TextRenderer.DrawText(g, TabPages[i].Text, Font, rect, ForeColor);
			}
			Rectangle page = DisplayRectangle;
			page.Inflate(1, 1);
			g.DrawRectangle(pen, page);
			pen.Dispose();
			brush.Dispose();
		}
	}
}
