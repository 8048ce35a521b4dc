/*
 * A text box that keeps the native control's own drawing (UserPaint off) and draws over it from
 * WndProc. After the base handles WM_PAINT or WM_NC_PAINT, a Graphics from CreateGraphics draws
 * one of two things. While mousePressed is set, it draws a solid ForeColor contour. Otherwise it
 * draws the border through DrawButtonState and the disabled-state text through DrawText2. Mouse
 * down and key presses set mousePressed, and leaving or losing focus clears it. SizeToLabel widens
 * the box to fit its text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom TextBox")]
	[Designer(typeof(MELVOLIN.Controls.RadioButtonDesigner))]
	public class TextBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// Win32 message identifiers; WndProc handles WM_PAINT and WM_NC_PAINT and passes every
		/// other message to the base.
		/// </summary>
		public const int WM_MOUSEMOVE = 0x0200;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONUP = 0x0202;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_MOUSELEAVE = 0x02A3;
		public const int WM_NC_PAINT = 0x0085;
		public const int WM_PAINT = 0x000f;
		public const int WM_ERASEBKGND = 0x0014;
		public const int WM_PRINT = 0x0317;
		public const int WM_PRINTCLIENT = 0x0318;
		public const int WM_HSCROLL = 0x0114;
		public const int WM_VSCROLL = 0x0115;

		protected static int ButtonDefaultWidth = 80;
		protected static int ButtonHeight = 30;

		protected bool sizeToLabel;
		protected Point ptMousePosition;
		protected bool mousePressed;

		protected Image imgFillNormal;
		protected Image imgFillSelected;


		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hwnd,int wMsg,IntPtr wParam,IntPtr lParam);
		[DllImport("user32")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);
		[DllImport("user32")]
		public static extern int ReleaseDC(IntPtr hWnd,IntPtr hDC);
		[DllImport("user32")]
		public static extern int DefWindowProc(IntPtr hwnd,int iMsg,IntPtr wParam,object lParam);

		public TextBox()
		{
			InitializeComponent();
			SetStyle(ControlStyles.StandardClick,true);
			// With UserPaint off, the native edit control paints itself, so the custom drawing is
			// hooked in WndProc.
			SetStyle(ControlStyles.UserPaint,false);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);

			BorderStyle = BorderStyle.FixedSingle;

			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
		}

		private void InitializeComponent()
		{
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
		Browsable(true),
		Category("Layout"),
		Description("See also: SizeToLabel"),
		]
		public new int Width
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
		Browsable(true),
		Category("Layout"),
		Description("See also: SizeToLabel"),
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

		public new Size Size
		{
			// Built from the hidden Width and Height, and set through the base ones.
			get { return new Size(this.Width,this.Height); }
			set
			{ 
				base.Width = value.Width;
				base.Height = value.Height;
			}
		}

		/////////////////////////////////////////////////////////////
		protected override void OnCreateControl()
		{
			InitializeGraphics();
		}

		/////////////////////////////////////////////////////////////
		protected override void OnTextChanged(System.EventArgs e)
		{
			if( sizeToLabel )
			{
				Graphics g = this.CreateGraphics();
				SizeF sizeString = g.MeasureString(Text,Font);
				// Width becomes the text width plus 2 pixels on each side; e.g. 57.6 becomes 57,
				// giving 61.
				this.Width = 2+(int)sizeString.Width+2;
				g.Dispose();
			}

			Invalidate();
			Update();

			base.OnTextChanged(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			// Leaving the control drops the contour state and repaints.
			mousePressed = false;
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			mousePressed = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Any mouse button sets the pressed state, not just the left one.
			mousePressed = true;
			ptMousePosition.X = e.X;
			ptMousePosition.Y = e.Y;

			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e) 
		{
			base.OnMouseUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Each key press switches to the contour drawing.
			mousePressed = true;
			Invalidate();
		}


		/////////////////////////////////////////////////////////////
		protected virtual void LoadImages(string sPathNormal, string sPathSelected)
		{
			imgFillNormal = new Bitmap(this.GetType(),sPathNormal);
			imgFillSelected = new Bitmap(this.GetType(),sPathSelected);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void InitializeGraphics()
		{
		}

		/////////////////////////////////////////////////////////////
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case WM_PAINT:
				{
					// The base must paint first so the overlay drawn next ends up on top.
					base.WndProc (ref m);
					Graphics g = this.CreateGraphics();
					if(mousePressed)
						DrawContour( g );
					else
						Draw( g );
					// Each overlay gets its own Graphics, which is disposed here.
					g.Dispose();
				}
				break;
				case WM_NC_PAINT:
				{
					// Non-client painting gets the same overlay after the base handles the
					// message.
					base.WndProc (ref m);
					Graphics g = this.CreateGraphics();
					if(mousePressed)
						DrawContour( g );
					else
						Draw( g );
					g.Dispose();
					break;
				}
				default:
					base.WndProc (ref m);
					break;
			}
		}

		protected virtual void Draw(Graphics g)
		{
			DrawButtonState(g);
			DrawText2(g);
		}
	
		protected virtual void DrawButton(Graphics g)
		{
			DrawButtonState(g);
		}

		protected virtual void DrawButtonState(Graphics g)
		{
			Pen pen = new Pen(this.BackColor);

			// When disabled, the whole control is filled with BackColor, hiding the native text,
			// which DrawText2 then redraws.
			if(!Enabled)
			{
				SolidBrush brs = new SolidBrush(BackColor);
				g.FillRectangle(brs,0,0,Width,Height);
				brs.Dispose();
			}
			else
				g.DrawRectangle(pen,0,0,Width-1,Height-1);
  
			// The final border is fully opaque ForeColor when focused and half alpha otherwise.
			pen.Color = Color.FromArgb(this.Focused?255:128,ForeColor);
			g.DrawRectangle(pen,0,0,Width-1,Height-1);

			pen.Dispose();

		}

		
		protected virtual void DrawContour(Graphics g)
		{
			Pen pen = new Pen(ForeColor);
			
			g.DrawRectangle(pen,0,0,Width-1,Height-1);

			pen.Dispose();
		}

		protected virtual void DrawText(Graphics g)
		{
			// Returns at once while enabled, so only the disabled text is drawn here.
			if(Enabled) return;
			RectangleF rect;
			StringFormat format = new StringFormat();
			SizeF sizef = g.MeasureString(Text,Font);
			// The left-aligned rectangle starts at Width+2 and grows to the text width plus 2 if
			// that is larger.
			int width = Width+2;
			if( sizef.Width+2 > width )
				width = (int)sizef.Width+2;

			switch(this.TextAlign)
			{
				case HorizontalAlignment.Center:
					rect = new RectangleF(0,0,Width,Height-2);
					format.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					rect = new RectangleF(0,0,Width-1,Height-2);
					format.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Left:
				default:
					rect = new RectangleF(0,0,width,Height-2);
					format.Alignment = StringAlignment.Near;
					break;
			}

			// With no border, the two pixels left for it are given back to the rectangle.
			if( this.BorderStyle == BorderStyle.None )
				rect.Height += 2;

			format.LineAlignment = StringAlignment.Center;

			SolidBrush brush;
			if(Enabled)
				brush = new SolidBrush(ForeColor);
			else
				brush = new SolidBrush(Color.FromArgb(100,ForeColor));

			g.DrawString(this.Text, this.Font, brush, rect, format);

			brush.Dispose();
			format.Dispose();
		}

		protected virtual void DrawText2(Graphics g)
		{
			if(Enabled) return;
			RectangleF rect;
			StringFormat format = new StringFormat();
			SizeF sizef = g.MeasureString(Text,Font);
			// The measured width is rounded and then 1 is added; e.g. 57.4 gives floor(57.9)+1 =
			// 58.
			int strlen = (int)Math.Floor(sizef.Width+0.5)+1;
			int width = Width+2;
			bool bClip = false;

			// E.g. Width 50 gives width 52; strlen 58 makes 59 exceed it, so clipping is turned on
			// and width becomes 59.
			if( strlen+1 > width )
			{
				bClip = true;
				width = strlen+1;
			}

			switch(this.TextAlign)
			{
				case HorizontalAlignment.Center:
					rect = new RectangleF(0,0,Width,Height-2);
					format.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					{
						int wid = Width - 1;
						// Right-aligned text that does not fit is drawn left-aligned and clipped,
						// so its start stays visible.
						if( wid < strlen )
						{
							rect = new RectangleF(0,0,width,Height-2);
							format.Alignment = StringAlignment.Near;
							bClip = true;
						}
						else
						{
							rect = new RectangleF(0,0,wid,Height-2);
							format.Alignment = StringAlignment.Far;
							bClip = false;
						}
					}
					break;
				case HorizontalAlignment.Left:
				default:
					rect = new RectangleF(0,0,width,Height-2);
					format.Alignment = StringAlignment.Near;
					break;
			}

			if( this.BorderStyle == BorderStyle.None )
				rect.Height += 2;

			format.LineAlignment = StringAlignment.Center;

			SolidBrush brush;
			if(Enabled)
				brush = new SolidBrush(ForeColor);
			else
				brush = new SolidBrush(Color.FromArgb(128,ForeColor));

			Region oldRegion=null;
			if( bClip )
			{
				oldRegion = g.Clip;
				// The clip is the area inside the one-pixel border.
				Region newRegion = new Region(new Rectangle(1,1,Width-2,Height-2));
				g.Clip = newRegion;
				newRegion.Dispose();
			}

			g.DrawString(this.Text, this.Font, brush, rect, format);

			if( bClip )
			{
				// The saved clip is put back and disposed.
				g.Clip = oldRegion;
				oldRegion.Dispose();
			}

			brush.Dispose();
			format.Dispose();
		}

		protected virtual bool DesignModeDetected()
		{
			// A non-null IDesignerHost service means the control is sited in a designer.
			IDesignerHost host = ((IDesignerHost)(GetService(typeof(IDesignerHost))));
			return host!=null;
		}
	}
}
