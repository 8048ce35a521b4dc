using System;
using System.Windows.Forms; 
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace MELVOLIN.Controls
{
	/// <summary>
	/// Shares the radio button designer, so the same properties are hidden.
	/// </summary>
	[Designer (typeof(RadioButtonDesigner))]
	[Description("MELVOLIN Custom SpinButton")]
	public class ButtonSpin : System.Windows.Forms.Button		
	{		
		// the width of a default button
		protected static int ButtonDefaultWidth = 80;
		// the height of a default button
		protected static int ButtonHeight = 30;

		#region Members
		protected bool sizeToLabel; // keeps the track whether the button should size itself to its label 
		protected bool bIsDown; // keeps the track whether the button is up or down

		protected Point ptMousePosition;

		protected bool mousePressed = false;
        protected bool bMyMouseIn = false;

		protected Image imgFillNormal;
		protected Image imgFillSelected;

		protected int iMyOffX = 0;
		protected int iMyOffY = 0;

		protected int iShadowOff = 1;

		private Timer cMyTimer;
		/// <summary>
		/// Called once on press and then on every timer tick while held. When null, nothing
		/// happens.
		/// </summary>
		public DelegateDoIncrement pfMyDoIncrementFunc;
		public delegate void DelegateDoIncrement();
		#endregion


		public ButtonSpin()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.StandardClick, true);

			// setup timer
			cMyTimer = new Timer();
			// A Windows Forms timer ticks on the UI thread, so the delegate may touch controls.
			cMyTimer.Tick += new EventHandler(this.TimerEventFunc);		
		}

		private void TimerEventFunc(System.Object sender, EventArgs e)
		{
			if (pfMyDoIncrementFunc != null)
			{
				pfMyDoIncrementFunc.Invoke();
			}

			// reduce timer interval to increment faster as button is held down
			if (cMyTimer.Interval > 50)
			{
				// The interval shrinks by a factor of 1.5 and is truncated: 500, 333, 222, 148,
				// 98, 65, 43. It stays at 43 because 43 is not above 50.
				cMyTimer.Interval = (int)(cMyTimer.Interval / 1.5);
			}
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
				// Calling OnTextChanged reapplies the sizing and repaints even though the text is
				// unchanged.
				OnTextChanged(System.EventArgs.Empty);
			}

		}

		[Category("Layout")]
		[DefaultValue(false)]
		[Description("UpOrDown")]
		public bool DownButton 
		{
			get { return bIsDown; }

			set 
			{ 
				bIsDown = value;
				Invalidate();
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

				// Width is the text width plus 2 pixels on each side. Height is unchanged.
				Width = 2 + (int)textSize.Width + 2;

				g.Dispose();
			}
			Invalidate();
			Update();

			// not to forget raising the event
			base.OnTextChanged (e);
		}
		
		// repaints the button after repaint event from Windows
		protected override void OnPaint(PaintEventArgs e)
		{			
			// take the graphics object to work with
			Graphics g = e.Graphics;			
			
			// Paint needs a parent to take the clear colour from.
			g.Clear(this.Parent.BackColor);
			
			// leave the rest to the drawing routines
			Draw(g);
		}		

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (pfMyDoIncrementFunc != null)
				{
					// The first step happens immediately on press. The timer only supplies the
					// repeats.
					pfMyDoIncrementFunc.Invoke();
				}

				mousePressed		= true;
				ptMousePosition.X	= e.X;
				ptMousePosition.Y	= e.Y;
				Invalidate();

				// setup first tick, then start timer
				cMyTimer.Interval	= 500; // accelerates eventually
				// Each press resets the interval to 500, so the acceleration restarts. The first
				// repeat comes half a second after the press.
				cMyTimer.Start();
			}
			// Base handling runs after the increment and the timer start.
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{			
			base.OnMouseMove (e);
		}

		/// <summary>
		/// Stops the timer on a release of any button, not only the left one.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// stop increment/decrement
			cMyTimer.Stop();	

			// release wait state
			if (mousePressed == true)
			{
				mousePressed	= false;
			}
			Invalidate();
			base.OnMouseUp (e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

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
		protected virtual void DrawButton(Graphics g) 
		{
			// Draw calls DrawButtonState directly, so overriding this method does not change
			// painting.
			DrawButtonState(g);
		}


		// draw the button borders
		protected virtual void DrawButtonState(Graphics g) 
		{
			// A loaded selected image replaces all drawing in every state, and the text offsets
			// keep their last values.
			if (imgFillSelected != null)
			{
				g.DrawImage(imgFillSelected, 0, 0);
				return;
			}

			SolidBrush mySolidBrush;
			Pen	myPen;
			
			if (mousePressed == false)
			{
				#region Background etc.
				mySolidBrush = new SolidBrush(base.BackColor);

				// background
				g.FillRectangle(mySolidBrush, 0, 0, Width-2, Height-2);

				Region origClip = g.Clip;
				// Clips to the inner box so a large icon cannot cover the border. g.Clip returns a
				// copy, which is restored afterwards.
				g.SetClip(new Rectangle(0, 0, Width-3, Height-3));

				Image myIcon		= StaticIcons.GetIcon(bIsDown==true?StaticIcons.EIcons.eArrowDown:StaticIcons.EIcons.eArrowUp, this.ForeColor);
				int iCentX		= myIcon.Width>>1;
				int iCentY		= myIcon.Height>>1;
				// Centres the icon in the inner area. For example, Width 20 and an 8-pixel icon
				// give (18 >> 1) - 4 = 5.
				g.DrawImageUnscaled(myIcon, ((Width-2)>>1)-iCentX, ((Height-2)>>1)-iCentY);

				g.Clip = origClip;
				origClip.Dispose();

				// border
				myPen = new Pen(base.BackColor);
				// An opaque pass in the back colour comes first, so the half-alpha border over it
				// shows the same tint everywhere.
				g.DrawRectangle(myPen, 0, 0, Width-3, Height-3);

				myPen.Color = Color.FromArgb(128, base.ForeColor);
				g.DrawRectangle(myPen, 0, 0, Width-3, Height-3);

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

				// Raised: the text sits at the origin with a 2-pixel margin on the right and
				// bottom.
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

				#region image

				Region origClip = g.Clip;
				g.SetClip(new Rectangle(1, 1, Width-3, Height-3));

				Image myIcon		= StaticIcons.GetIcon(bIsDown==true?StaticIcons.EIcons.eArrowDown:StaticIcons.EIcons.eArrowUp, this.ForeColor);
				int iCentX		= myIcon.Width>>1;
				int iCentY		= myIcon.Height>>1;
				// Pressed: the same centring, shifted 1 pixel right and down.
				g.DrawImageUnscaled(myIcon, 1+((Width-2)>>1)-iCentX, 1+((Height-2)>>1)-iCentY);

				g.Clip = origClip;
				origClip.Dispose();
				#endregion

				// border
				myPen = new Pen(base.BackColor);
				g.DrawRectangle(myPen, 1, 1, Width-3, Height-3);
				myPen.Color = Color.FromArgb(128, base.ForeColor);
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

			SolidBrush solidBrush = new SolidBrush(this.Enabled ? base.ForeColor : Color.FromArgb(128, base.ForeColor));

			// shrink text to fit width through repeated calls until it fits
			SizeF textSize	= g.MeasureString(Text, this.Font);
			Font textFont	= this.Font;
			// Shrinks the font 1 point at a time until the text fits the width or the size reaches
			// 1. For example, a 10 pt font tries 9, then 8, and so on.
			while(textSize.Width>rect.Width && textFont.Size>1)
			{
				// Only fonts created in this loop are disposed. The control's own Font is kept.
				if (textFont!=this.Font)
				{
					textFont.Dispose();
				}

				textFont	= new Font(this.Font.FontFamily, textFont.Size-1, this.Font.Style);
				textSize	= g.MeasureString(Text, textFont);
			}

			// draw text by text brush, then tidy up
			g.DrawString(Text, textFont, solidBrush, rect, format);
			solidBrush.Dispose();
			format.Dispose();
			if (textFont!=this.Font)
			{
				textFont.Dispose();
			}
		}

		protected virtual bool DesignModeDetected()
		{
			// try to get the service that is only available in design mode
			IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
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
	}
}
