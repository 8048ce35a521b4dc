using System;
using System.Windows.Forms; 
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace MELVOLIN.Controls
{
	/// <summary>
	/// The designer hides AllowDrop, BackgroundImage, ContextMenu and FlatStyle in the property
	/// grid.
	/// </summary>
	[Designer (typeof(RadioButtonDesigner))]
	[Description("MELVOLIN Custom RadioButton")]
	public class RadioButton : System.Windows.Forms.RadioButton		
	{		
		// the width of a default button
		protected static int ButtonDefaultWidth = 80;
		// the height of a default button
		protected static int ButtonHeight = 30;

		#region Members
		protected bool sizeToLabel; // keeps the track whether the button should size itself to its label 
		protected int _borderWidth = 0;

		protected Point ptMousePosition;

		protected bool mousePressed = false;
        protected bool bMyMouseIn = false;

		protected Image imgFillNormal;
		protected Image imgFillSelected;

		protected int iMyOffX = 0;
		protected int iMyOffY = 0;

		protected int iShadowOff = 1;		
		#endregion


		public RadioButton()
		{
			InitializeComponent();

			// Quick repeated clicks are not reported as a double-click.
			this.SetStyle(ControlStyles.StandardClick, false);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
		}

		private void InitializeComponent()
		{
		}

		#region Dynamic Properties

		[Category("Layout")]
		[DefaultValue(false)]
		[Description("Determines whether the button should automatically size to fit the label")]
		public bool SizeToLabel 
		{
			get { return sizeToLabel; }

			set 
			{ 
				sizeToLabel = value;
				// Calling OnTextChanged reapplies the sizing and repaints. It also raises
				// TextChanged even though the text is unchanged.
				OnTextChanged(System.EventArgs.Empty);
			}

		}
		
		[Category("Layout")]
		[Description("See also: SizeToLabel")]
		[Browsable(true)]
		public new int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		[Browsable(true)]
		[Category("Layout")]
		[Description("See also: SizeToLabel")]
		public new int Height 
		{
			get { return base.Height; }
			set { base.Height = value; }
		}
	
		#endregion

		#region Overriden Methods

		// initalizes the button's graphics
		protected override void OnCreateControl() 
		{
			InitializeGraphics();
		}

		// when the text changes, we may need to resize the button if the SizeToLabel
		// flag is on. And we have to repaint
		protected override void OnTextChanged(EventArgs e) 
		{	
			// resize to fit the label
			if (sizeToLabel==true)
			{
				Graphics g = this.CreateGraphics();

				// determine the width needed for the button to fit its label
				SizeF textSize = g.MeasureString(Text, this.Font);

				// Adds 2 pixels on each side of the measured text, truncated. For example, 57.6
				// gives 2 + 57 + 2 = 61. Height is left as it is.
				Width = 2 + (int)textSize.Width + 2;

				g.Dispose();
			}
			Invalidate();
			// Update paints at once rather than waiting for the next paint message.
			Update();

			// not to forget raising the event
			base.OnTextChanged (e);
		}
		
		// repaints the button after repaint event from Windows
		protected override void OnPaint(PaintEventArgs e)
		{			
			// take the graphics object to work with
			Graphics g = e.Graphics;			
			
			// Paint needs a parent, because the parent's back colour fills the pixels the box does
			// not cover.
			g.Clear(this.Parent.BackColor);
			
			// leave the rest to the drawing routines
			Draw(g);
		}		


		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				mousePressed	= true;
				ptMousePosition.X	= e.X;
				ptMousePosition.Y	= e.Y;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{			
			base.OnMouseMove (e);

			if (mousePressed == true && (e.Button & MouseButtons.Left) != 0)
			{
				ptMousePosition.X	= e.X;
				ptMousePosition.Y	= e.Y;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (mousePressed == true)
			{
				mousePressed	= false;
				// Repaints so the raised look returns once the press ends.
				this.Invalidate();
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Escape cancels a press still in progress.
			if (mousePressed == true && e.KeyChar == (char)Keys.Escape)
			{
				// cancel the mouse operation if it is in progress
				mousePressed = false;
			}
		}

		/// <summary>
		/// Mouse clicks count only with the left button. Keyboard clicks arrive as plain EventArgs
		/// and always go through.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{			
			// if it is a mouse action, react when it is a left click only
			if (e is MouseEventArgs)
			{
				MouseEventArgs me = (MouseEventArgs)e;
				if (me.Button != MouseButtons.Left)
				{
					return;
				}

				base.OnClick (e);
			}
			// if not, we will also perform click
			else
			{
				base.OnClick (e);
			}
		}
		#endregion
		



		#region Drawing Methods

		//
		//	Loads a pair of (normal and pressed) button images from the given paths and assigns them to the specified image members.
		// 
		protected virtual void LoadImages(string sPathNormal, string sPathSelected)
		{
			// Loads embedded resources relative to the runtime type, so a subclass looks in its
			// own namespace. A missing resource throws.
			imgFillNormal			= new Bitmap(this.GetType(), sPathNormal);
			imgFillSelected			= new Bitmap(this.GetType(), sPathSelected);
		}

		// initializes the drawing of the button
		// it should load the needed resources, so re-drawing is fast enough
		protected virtual void InitializeGraphics() 
		{

		}

		// does all the drawing of the button, using helper methods below
		protected virtual void Draw(Graphics g)
		{
			// draw the button
			DrawButtonState(g);

			// draw the label
			DrawText(g);
		}


		// draw the button borders
		protected virtual void DrawButtonState(Graphics g) 
		{
			// A loaded image replaces all state drawing, and the text offsets keep their last
			// values.
			if (imgFillNormal != null)
			{
				g.DrawImage(imgFillNormal, 0, 0);
				return;
			}
			
			SolidBrush mySolidBrush;
			Pen	myPen;

			// Raised look: the border is opaque when focused, otherwise half alpha.
			if (mousePressed == false && Checked == false)
			{
				#region Background etc.
				mySolidBrush = new SolidBrush(base.BackColor);

				// background
				g.FillRectangle(mySolidBrush, 0, 0, Width-2, Height-2);

				// border
				myPen = new Pen(Color.FromArgb((this.Focused == true) ? 255 : 128, base.ForeColor));
				g.DrawRectangle(myPen, 0, 0, Width-3, Height-3);

				// FromArgb(alpha, color) replaces the alpha rather than scaling it, so the shadow
				// lines are 96 and then 64 whatever the focus.
				myPen.Color = Color.FromArgb(96, myPen.Color);
				g.DrawLine(myPen, 1,		Height-2,	Width-2,	Height-2);
				g.DrawLine(myPen, Width-2,	Height-3,	Width-2,	1);

				myPen.Color = Color.FromArgb(64, myPen.Color);
				g.DrawLine(myPen, 3,		Height-1,	Width-2,	Height-1);
				g.DrawLine(myPen, Width-1,	Height-2,	Width-1,	3);

				mySolidBrush.Color = Color.FromArgb(32, myPen.Color);
				g.FillRectangle(mySolidBrush, Width-1, Height-1, 1, 1);

				if (bMyMouseIn == true)
				{
					mySolidBrush.Color = Color.FromArgb(32, base.ForeColor);
					g.FillRectangle(mySolidBrush, 0, 0, Width-2, Height-2);
				}
				#endregion

				myPen.Dispose();
				mySolidBrush.Dispose();

				// The text rectangle keeps the same size in both looks and is only shifted. With
				// Width 80 and Height 30, raised gives (0,0,78,28) and pressed gives (1,1,78,28).
				iMyOffX	= 0;
				iMyOffY	= 0;
				iShadowOff = 2;
			}
			else
			{
				#region Background, etc
				
				// background
				mySolidBrush = new SolidBrush(base.BackColor);
				g.FillRectangle(mySolidBrush, 1, 1, Width-2, Height-2);

				// border
				myPen = new Pen(Color.FromArgb(255, base.ForeColor));
				// A border width set through SetBorderWidth shows only on the next paint, because
				// the setter does not invalidate.
				myPen.Width = _borderWidth + 1;
				g.DrawRectangle(myPen, 1, 1, Width-3, Height-3);
				myPen.Dispose();

				mySolidBrush.Dispose();
				#endregion

				iMyOffX	= 1;
				iMyOffY	= 1;
				iShadowOff = 1;
			}
		}

		// draws the label
		protected virtual void DrawText(Graphics g) 
		{
			// write the text centered
			RectangleF rect = new RectangleF(iMyOffX, iMyOffY, Width-iMyOffX-iShadowOff, Height-iMyOffY-iShadowOff);
			StringFormat format = new StringFormat();

			// align the text in the middle of the button
			format.Alignment	= StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			// draw text by text brush, then tidy up
			SolidBrush solidBrush = new SolidBrush(this.Enabled ? base.ForeColor : Color.FromArgb(128, this.ForeColor));
			g.DrawString(Text, this.Font, solidBrush, rect, format);
			solidBrush.Dispose();
			format.Dispose();
		}

		protected virtual bool DesignModeDetected()
		{
			// try to get the service that is only available in design mode
			IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
			// GetService returns null when the control is not sited in a designer.
			if (host == null)
			{
				// not in design mode
				return false; 
			}

			// in design mode, host service available
			return true;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			// This flag adds a 32-alpha tint on the next paint.
			bMyMouseIn = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			bMyMouseIn = false;
			Invalidate();
		}
		#endregion // Drawing Methods


		public void SetBorderWidth(int i)
		{
			_borderWidth = i;
		}
	}
}
