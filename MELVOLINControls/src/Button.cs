/*
 * An owner-drawn push button. OnPaint clears to the parent's back color and calls Draw. Draw
 * paints the face through DrawButtonState, then the image and caption through DrawText.
 * DrawButtonState picks a loaded fill image, a raised face with fading shadow lines, or a pressed
 * face, and stores the offsets iMyOffX, iMyOffY and iShadowOff that DrawText uses to place the
 * caption, so the face must be drawn before the text. The mouse handlers keep mousePressed and
 * bMyMouseIn current and invalidate, so the next paint shows them. Setting SizeToLabel re-runs the
 * text-change path, which widens the button to fit its caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;


namespace MELVOLIN.Controls
{
	[
	ToolboxItem(true),
	Description("MELVOLIN Custom Button"),
	Designer(typeof(RadioButtonDesigner)),
	]
	public class Button : System.Windows.Forms.Button
	{

		protected static int ButtonDefaultWidth = 80;
		protected static int ButtonHeight = 30;

		/// <summary>
		/// When true, every text change resizes the width to the measured caption in OnTextChanged.
		/// </summary>
		protected bool sizeToLabel;
		/// <summary>
		/// Client coordinates of the last left-button press.
		/// </summary>
		protected Point ptMousePosition;
		/// <summary>
		/// Set by a left press and cleared on any button release; it selects the pressed face in
		/// DrawButtonState.
		/// </summary>
		protected bool mousePressed;
		/// <summary>
		/// True between MouseEnter and MouseLeave; it adds a translucent hover tint to the raised
		/// face.
		/// </summary>
		protected bool bMyMouseIn;

		/// <summary>
		/// Filled from embedded resources by LoadImages; a non-null imgFillSelected replaces the
		/// whole drawn face.
		/// </summary>
		protected Image imgFillNormal;
		protected Image imgFillSelected;

		/// <summary>
		/// Caption offset written by DrawButtonState: 0 when raised and 1 when pressed, so the text
		/// moves one pixel with the face.
		/// </summary>
		protected int	iMyOffX;
		protected int	iMyOffY;
	
		/// <summary>
		/// Pixels trimmed from the right and bottom of the caption rectangle: 2 when raised, 1 when
		/// pressed, and 1 until the first face draw.
		/// </summary>
		protected int	iShadowOff = 1;

		public Button()
		{
			InitializeComponent();
			SetStyle(ControlStyles.StandardClick,true);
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
				// Re-runs the text-change path so a resize happens at once when the flag is turned
				// on; it also repaints and raises TextChanged.
				OnTextChanged( new System.EventArgs() );
			}
		}

		[
		Browsable(true),
		Category("Layout"),
		Description("See also: SizeToLabel"),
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

		/////////////////////////////////////////////////////////////
		protected override void OnCreateControl()
		{
			// Gives subclasses a point to prepare graphics once the control is created; the base
			// version does nothing.
			InitializeGraphics();
		}

		/////////////////////////////////////////////////////////////
		protected override void OnTextChanged(System.EventArgs e)
		{
			if( sizeToLabel )
			{
				// Width becomes the caption width plus 2 pixels on each side; e.g. a caption
				// measuring 57.6 is cast down to 57, giving a width of 61. Height is not changed.
				Graphics g = this.CreateGraphics();
				SizeF sizeString = g.MeasureString(Text,Font);
				this.Width = 2+(int)sizeString.Width+2;
				g.Dispose();
			}

			// Invalidate followed by Update forces a synchronous repaint instead of waiting for
			// the message queue.
			Invalidate();
			Update();

			base.OnTextChanged(e);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Clearing to the parent's color makes the two shadow columns and rows that the face
			// leaves uncovered match the surroundings; Parent must be set when painting.
			g.Clear( Parent.BackColor );
			Draw(g);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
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
		}

		protected override void OnMouseUp(MouseEventArgs e) 
		{
			// Any button release clears the pressed state and repaints.
			if(mousePressed)
				mousePressed = false;
			Invalidate();
		}


		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		protected override void OnClick(EventArgs e)
		{
			// ignore right mouse button
			if(e is MouseEventArgs && ((MouseEventArgs)e).Button != MouseButtons.Left) return;
			base.OnClick(e);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void LoadImages(string sPathNormal, string sPathSelected)
		{
			// The Bitmap(Type, string) constructor loads an embedded resource named relative to
			// the type's namespace; GetType() is the runtime type, so a subclass resolves against
			// its own namespace.
			imgFillNormal = new Bitmap(GetType(),sPathNormal);
			imgFillSelected = new Bitmap(GetType(),sPathSelected);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void InitializeGraphics()
		{
		}

		/////////////////////////////////////////////////////////////
		protected virtual void Draw(Graphics g)
		{
			// The order matters: DrawButtonState sets the offsets that DrawText reads.
			DrawButtonState(g);
			DrawText(g);
		}
	
		/////////////////////////////////////////////////////////////
		protected virtual void DrawButton(Graphics g)
		{
			DrawButtonState(g);
		}

		/////////////////////////////////////////////////////////////
		protected virtual void DrawButtonState(Graphics g)
		{
			// image button
			if( imgFillSelected != null )
			{
				// The image covers the face, and the early return leaves the caption offsets at
				// their last values.
				g.DrawImage(imgFillSelected,0,0);
				return;
			}

			// default button rendering
			SolidBrush brushFill;
			if(!mousePressed)
			{
				brushFill = new SolidBrush(this.BackColor);
				// The face stops two pixels short of the right and bottom so the shadow lines
				// drawn next have room.
				g.FillRectangle(brushFill,0,0,Width-2,Height-2);

				// The border is fully opaque ForeColor when focused and half alpha otherwise.
				Pen pen = new Pen(Color.FromArgb(Focused?255:128, ForeColor));
				g.DrawRectangle(pen,0,0,Width-3,Height-3);

				// FromArgb(alpha, color) keeps the RGB and replaces the alpha: an inner shadow at
				// 96, an outer one at 64 shifted a pixel, and a corner pixel at 32 give a shadow
				// that fades outward.
				pen.Color = Color.FromArgb(96, pen.Color);
				g.DrawLine(pen,1,Height-2,Width-2,Height-2);
				g.DrawLine(pen,Width-2,Height-3,Width-2,1);

				pen.Color = Color.FromArgb(64, pen.Color);
				g.DrawLine(pen,3,Height-1,Width-2,Height-1);
				g.DrawLine(pen,Width-1,Height-2,Width-1,3);

				brushFill.Color = Color.FromArgb(32, pen.Color);
				g.FillRectangle(brushFill,Width-1,Height-1,1,1);

				// The hover tint is ForeColor at alpha 32 laid over the face.
				if(bMyMouseIn)
				{
					brushFill.Color = Color.FromArgb(32, ForeColor);
					g.FillRectangle(brushFill,0,0,Width-2,Height-2);
				}

				pen.Dispose();
				brushFill.Dispose();

				iMyOffX = 0; iMyOffY = 0;
				iShadowOff = 2;
			}
			else
			{
				brushFill = new SolidBrush(BackColor);
				// The pressed face is shifted one pixel right and down, with a half-alpha border
				// and no shadow.
				g.FillRectangle(brushFill,1,1,Width-2,Height-2);
				Pen pen = new Pen(Color.FromArgb(128,ForeColor));
				g.DrawRectangle(pen,1,1,Width-3, Height-3);

				pen.Dispose();
				brushFill.Dispose();

				iMyOffX = 1; iMyOffY = 1;
				iShadowOff = 1;
			}
		}

		/////////////////////////////////////////////////////////////
		protected virtual void DrawText(Graphics g)
		{
			// E.g. an 80x30 button gives (0,0,78,28) when raised and (1,1,78,28) when pressed.
			RectangleF rect = new RectangleF(iMyOffX,iMyOffY,
				Width-iMyOffX-iShadowOff,Height-iMyOffY-iShadowOff);

			// custom image
			// image
			if( Image != null )
			{
				// The clip is narrowed to the caption rectangle for the image, then the saved
				// region is put back and disposed.
				Region region = g.Clip;
				g.SetClip(rect);
				// The image is centred in the rectangle; e.g. rect width 78 and image width 16
				// give x = 0 + (78-16)/2 = 31.
				g.DrawImageUnscaled(Image,iMyOffX+((int)rect.Width-Image.Width)/2,
					iMyOffY+((int)rect.Height-Image.Height)/2);
				g.Clip = region;
				region.Dispose();

				// When disabled, a half-alpha BackColor wash greys out the image.
				if(!Enabled)
				{
					SolidBrush brs = new SolidBrush(Color.FromArgb(128,BackColor));
					g.FillRectangle(brs,rect);
					brs.Dispose();
				}
			}

			// With an empty caption only the face and image are drawn.
			if(Text.Length < 1)
				return;

			// text
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			SolidBrush brush = new SolidBrush(this.Enabled?ForeColor:Color.FromArgb(128,ForeColor));

			SizeF sizef = g.MeasureString(Text,Font);

			Font f = Font;
			// The font shrinks by one point until the caption fits the rectangle width or the size
			// reaches 1; e.g. a 10pt caption of 90px in a 78px rectangle is tried again at 9pt,
			// 8pt and so on. Each font made along the way is disposed, never the control's own
			// Font.
			while(sizef.Width > rect.Width && f.Size > 1)
			{
				if(f != Font) f.Dispose();
				f = new Font(Font.FontFamily,f.Size-1,Font.Style);
				sizef = g.MeasureString(Text,f);
			}

			g.DrawString(this.Text, f, brush, rect, format);

			brush.Dispose();
			format.Dispose();

			if(f != Font)
				f.Dispose();
		}

		//---------------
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
