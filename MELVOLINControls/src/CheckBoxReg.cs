/*
 * A CheckBox subclass that lets the base control paint first and then paints over it. Draw
 * repaints the check glyph in a flat style only when the box is disabled. It always erases the
 * caption area from x 14 rightward with BackColor and draws the text left-aligned and centred
 * vertically, half alpha when disabled. The mouse and key handlers call the base first, then
 * update mousePressed, ptMousePosition and bMyMouseIn; Escape cancels a press. SizeToLabel resizes
 * the width to the glyph plus the caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom CheckBox")]
	public class CheckBoxReg : System.Windows.Forms.CheckBox
	{

		protected static int ButtonDefaultWidth = 80;
		protected static int ButtonHeight = 30;

		protected bool sizeToLabel;
		protected Point ptMousePosition;
		protected bool mousePressed;
		protected bool bMyMouseIn;

		protected Image imgFillNormal;
		protected Image imgFillSelected;

		protected int	iMyOffX;
		protected int	iMyOffY;
	
		protected int	iShadowOff = 1;

		public CheckBoxReg() : base()
		{
			SetStyle(ControlStyles.StandardClick,false);
		}

		[
		Category("Layout"),
		Description("Determines whether the button should automatically size to fit the label"),
		DefaultValue(false),
		]
		public bool SizeToLabel
		{
			get
			{
				return sizeToLabel;
			}
			set
			{
				sizeToLabel = value;
				// Re-runs the text-change path so a resize happens at once; it also repaints and
				// raises TextChanged.
				OnTextChanged( new System.EventArgs() );
			}
		}

		[
		Category("Layout"),
		Description("See also: SizeToLabel"),
		Browsable(true),
		]
		public  new int Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		[
		Category("Layout"),
		Description("See also: SizeToLabel"),
		Browsable(true),
		]
		public new int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		/////////////////////////////////////////////////////////////
		protected override void OnTextChanged(System.EventArgs e)
		{
			if( sizeToLabel )
			{
				Graphics g = this.CreateGraphics();
				SizeF sizeString = g.MeasureString(Text,Font);
				// The caption is drawn from x 14, right of the glyph.
				this.Width = 14+(int)sizeString.Width+2;
				g.Dispose();
			}

			Invalidate();
			Update();

			base.OnTextChanged(e);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paints the stock check box and caption; Draw then draws over them.
			base.OnPaint(e);

			Graphics g = e.Graphics;
			Draw(g);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Only a left press sets the pressed state; the base has already handled the event.
			if( e.Button == MouseButtons.Left )
			{
				mousePressed = true;
				ptMousePosition.X = e.X;
				ptMousePosition.Y = e.Y;

				Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// While the left button is held after a press, the pointer position keeps being
			// tracked.
			if( mousePressed && (e.Button & MouseButtons.Left) != 0 )
			{
				ptMousePosition.X = e.X;
				ptMousePosition.Y = e.Y;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) 
		{
			base.OnMouseUp(e);

			// A repaint happens only when a press was in progress.
			if(mousePressed)
			{
				mousePressed = false;
				Invalidate();
			}
		}


		protected override void OnClick(EventArgs e)
		{
			// ignore right mouse button
			if(e is MouseEventArgs && ((MouseEventArgs)e).Button != MouseButtons.Left) return;
			base.OnClick(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Escape during a press clears the pressed state, without a repaint.
			if(mousePressed && e.KeyChar == (char)Keys.Escape)
				mousePressed = false;
		}

		/////////////////////////////////////////////////////////////
		protected virtual void LoadImages(string sPathNormal, string sPathSelected)
		{
			// Loads embedded resources named relative to the runtime type's namespace.
			imgFillNormal = new Bitmap(GetType(),sPathNormal);
			imgFillSelected = new Bitmap(GetType(),sPathSelected);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void Draw(Graphics g)
		{
			// When enabled, the glyph from the base paint is kept; when disabled it is redrawn
			// flat and inactive. The caption is always drawn over.
			if( !Enabled )
				DrawButtonState(g);
			DrawText(g);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void DrawButtonState(Graphics g)
		{
			// Checked or Normal, with Inactive added when disabled, then combined with Flat for
			// the draw.
			ButtonState state = ( Checked ) ? ButtonState.Checked : ButtonState.Normal;
			if(!Enabled) state |= ButtonState.Inactive;

			// A 13x13 glyph at x -1, y 2 ends at x 12, short of the caption area that starts at
			// 14.
			ControlPaint.DrawCheckBox(g,0-1,2,13,13,ButtonState.Flat | state);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void DrawText(Graphics g)
		{
			// draw text
			iMyOffX = 14;

			// The rectangle keeps the full Width and Height and so runs past the control's edge,
			// where drawing is clipped.
			RectangleF rect = new RectangleF(iMyOffX,iMyOffY,Width,Height);

			// Filling with BackColor erases the caption the base drew, so the two captions do not
			// overlap.
			SolidBrush brush = new SolidBrush(BackColor);
			g.FillRectangle(brush,rect);

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;


			Color col;
			if(Enabled)
				col = ForeColor;
			else
				col = Color.FromArgb(128,ForeColor);

			brush.Color = col;

			g.DrawString(this.Text, this.Font, brush, rect, format);
			brush.Dispose();
			format.Dispose();
		}

		protected virtual bool DesignModeDetected()
		{
			// A non-null IDesignerHost service means the control is sited in a designer.
			IDesignerHost host = ((IDesignerHost)(GetService(typeof(IDesignerHost))));
			return host!=null;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			bMyMouseIn = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			bMyMouseIn = false;
			Invalidate();
		}
	}
}
