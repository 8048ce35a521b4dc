/*
 * An owner-painted group box that can collapse to its caption strip. OnPaint clears to BackColor
 * and draws a half-alpha frame, then a tinted caption band. DrawText stores the measured caption
 * height plus 2 in iMyCollapsedSize, which the click handler and Collapse read. When Collapsable
 * is set, a click in that strip toggles Collapse, which saves the expanded height before shrinking
 * and restores it when expanding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;


namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom GroupBox")]
	public class GroupBox : System.Windows.Forms.GroupBox
	{
		private bool	bMyCollapsed;
		private bool	bMyCollapsable;
		/// <summary>
		/// The height saved on collapse and restored on expand; it only holds a real value after
		/// the first collapse.
		/// </summary>
		private int		iMyOrigSize;
		/// <summary>
		/// Starts at the font height plus 2 and is refreshed from the measured caption on every
		/// paint.
		/// </summary>
		private int		iMyCollapsedSize;

		public GroupBox()
		{
			// UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, with no
			// separate background erase.
			SetStyle(ControlStyles.StandardClick,true);
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);

			// An estimate used until the first paint; e.g. a font height of 13 gives 15.
			iMyCollapsedSize = Font.Height+2;
		}

		///////////////////////////////////////////////////////
		[DefaultValue(false),Category("Layout"),Description("Determines whether the group box can be collapsed")]
		public bool Collapsable
		{
			set    { bMyCollapsable = value; }
			get { return bMyCollapsable; }
		}

		public override Color BackColor
		{
			set    { base.BackColor = value; }
			get { return base.BackColor; }
		}

		/////////////////////////////////////////////////////////////
		protected override CreateParams CreateParams
		{
			get
			{
				return base.CreateParams;
			}
		}

		/////////////////////////////////////////////////////////////
		protected override void OnCreateControl()
		{
			// Gives subclasses a point to prepare graphics once the control is created; the base
			// version does nothing.
			InitializeGraphics();
		}

		/////////////////////////////////////////////////////////////
		protected override void OnTextChanged(EventArgs e)
		{
			// Repaints at once so the new caption shows before TextChanged is raised.
			Invalidate();
			Update();

			base.OnTextChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paints first and raises Paint; the whole control is then cleared to
			// BackColor before the frame and caption are drawn.
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Draw(g);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void LoadImages(string sPathNormal, string sPathSelected)
		{
		}

		/////////////////////////////////////////////////////////////
		protected virtual void InitializeGraphics()
		{
		}

		/////////////////////////////////////////////////////////////
		protected virtual void Draw(Graphics g)
		{
			DrawFrame(g);
			DrawText(g);
		}
	
		/////////////////////////////////////////////////////////////
		protected virtual void DrawFrame(Graphics g)
		{
			Pen pen = new Pen(Color.FromArgb(128,ForeColor));
			// The size is one less than the control because DrawRectangle's outline reaches one
			// pixel past the given width and height.
			g.DrawRectangle(pen,0,0,Width-1,Height-1);
			pen.Dispose();
		}

		/////////////////////////////////////////////////////////////
		protected virtual void DrawText(Graphics g)
		{
			// draw text
			SizeF sizef = g.MeasureString(Text,Font);
			// E.g. a caption 15.6 pixels tall gives a collapsed height of 17.
			iMyCollapsedSize = (int)sizef.Height+2;

			RectangleF rect = new RectangleF(1,1,Width-2,sizef.Height);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Near;

			// The band is filled with ForeColor at alpha 64, then the caption is drawn over it in
			// full ForeColor.
			SolidBrush brush = new SolidBrush(Color.FromArgb(64,ForeColor));
			g.FillRectangle(brush,rect);

			brush.Color = ForeColor;
			g.DrawString(this.Text, this.Font, brush, rect, format);
			brush.Dispose();
			format.Dispose();
		}


		/////////////////////////////////////////////////////////////
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			// Clicks below the caption strip, or on a box that is not collapsible, do nothing; any
			// mouse button counts.
			if( !bMyCollapsable || e.Y > iMyCollapsedSize ) return;

			Collapse(!bMyCollapsed);
		}

		/////////////////////////////////////////////////////////////
		public bool IsCollapsed()
		{
			return bMyCollapsed;
		}

		/////////////////////////////////////////////////////////////
		public void Collapse(bool b)
		{
			// Returns early when the box is not collapsible or is already in the requested state,
			// so repeated calls cannot overwrite the saved height.
			if( !bMyCollapsable || b==bMyCollapsed) return;

			// collapse
			if( bMyCollapsed )
			{
				bMyCollapsed = false;
				Height = iMyOrigSize;
			}
			else
			{
				bMyCollapsed = true;
				// The height is saved before shrinking; e.g. 120 tall with a 17-pixel strip
				// collapses to 17, then expands back to 120.
				iMyOrigSize = Height;
				Height = iMyCollapsedSize;
			}

			Invalidate();
		}


		/////////////////////////////////////////////////////////////
		protected virtual bool DesignModeDetected()
		{
			// A non-null IDesignerHost service means the control is sited in a designer.
			IDesignerHost host = ((IDesignerHost)(GetService(typeof(IDesignerHost))));
			return host!=null;
		}
	}
}
