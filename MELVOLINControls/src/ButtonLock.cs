/*
 * Paints a button as a lock picture, locked or unlocked according to a flag changed through
 * SetLocked. OnPaint clears to the parent's back color and goes through Draw to DrawButtonState.
 * That method draws a raised face with a fading shadow while no left press is active, and a face
 * shifted one pixel down and right while one is. Mouse down, up, enter and leave set the pressed
 * and hover flags and invalidate, so the next paint shows each change. DrawButtonState also leaves
 * the offsets that DrawText uses to place the label inside the current face.
 */
namespace MELVOLIN.Controls {
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
[Designer(typeof(RadioButtonDesigner)),
ToolboxItem(true),
Description("MELVOLIN Custom SpinButton")]
public class ButtonLock : Button {
	#region Members
	protected static int ButtonDefaultWidth				= 80;
	protected static int ButtonHeight					= 30;
	/// <summary>
	/// Pixels trimmed from the right and bottom of the text rectangle in DrawText; DrawButtonState
	/// sets 2 for the raised face and 1 for the pressed one.
	/// </summary>
	protected int iShadowOff							= 1;
	protected bool sizeToLabel							= false;
	protected bool bIsDown								= false;
	protected Point ptMousePosition						= new Point();
	protected bool mousePressed							= false;
	protected bool bMyMouseIn							= false;
	protected Image imgFillLocked;	
	protected Image imgFillUnlocked;	
	/// <summary>
	/// Text origin for DrawText: 0,0 on the raised face and 1,1 on the pressed one.
	/// </summary>
	protected int iMyOffX, iMyOffY;
	protected bool bMyLocked							= false;
	#endregion

	#region Constructors
	public ButtonLock() : base () {
		// Both lock images must be loaded before any paint, since DrawButtonState reads whichever
		// one bMyLocked selects.
		InitializeComponent();
		SetStyle(ControlStyles.StandardClick, true);
	}
	#endregion

	private void InitializeComponent() {
		imgFillLocked						= Resource1.iconlocked;
		imgFillUnlocked						= Resource1.iconunlocked;
	}

	#region Properties
	[Category("Layout"),
	DefaultValue(false),
	Description("Determines whether the button should automatically size to fit the label")]
	public bool SizeToLabel {
		get {
			return sizeToLabel;
		}
		set {
			sizeToLabel = value;
			// Going through the text-changed path makes the width fit the label at once when the
			// flag is turned on.
			OnTextChanged(EventArgs.Empty);
		}
	}

	[Description("See also: SizeToLabel")]
	[Category("Layout"), 
	Browsable(true)]
	public new int Width {
		get {
			return base.Width;
		}
		set {
			base.Width = value;
		}
	}		

	[Category("Layout"),
	Browsable(true),
	Description("See also: SizeToLabel")]
	public new int Height {
		get {
			return base.Height;
		}
		set {
			base.Height = value;
		}
	}		
	#endregion

	#region Overridden Methods
	protected override void OnCreateControl() {
		InitializeGraphics();
	}

	protected override void OnTextChanged(EventArgs e)	{
		if(sizeToLabel) {		
			Graphics cGfx			= this.CreateGraphics();
			SizeF cStrSize			= cGfx.MeasureString(this.Text, this.Font);
			
			// Width becomes the measured label width plus two pixels each side, e.g. a label
			// measuring 40.6 pixels gives 44; height is left as is.
			this.Width				= 2 + (int)cStrSize.Width + 2;
			cGfx.Dispose();
		}
		
		Invalidate();
		// Update after Invalidate repaints at once instead of waiting for a later paint.
		Update();
		base.OnTextChanged(e);
	}

	protected override void OnPaint(PaintEventArgs e) {			
		Graphics g				= e.Graphics;
		g.Clear(Parent.BackColor);

		Draw(g);
	}


	protected override void OnMouseDown(MouseEventArgs e) {		
		if(e.Button == MouseButtons.Left) {		
			mousePressed				= true;
			ptMousePosition.X			= e.X;
			ptMousePosition.Y			= e.Y;
			Invalidate();
		}
	}

	protected override void OnMouseMove(MouseEventArgs e) {
		base.OnMouseMove(e);		
	}

	protected override void OnMouseUp(MouseEventArgs e) {
		if(mousePressed) {
			mousePressed				= false;
		}
		// Any release clears the pressed look and repaints the raised face.
		Invalidate();
	}

	protected override void OnKeyPress(KeyPressEventArgs e) {
		base.OnKeyPress (e);
	}

	protected override void OnClick(EventArgs e) {
		// Mouse clicks pass on only for the left button; event args of any other type pass
		// unchanged.
		if(e is MouseEventArgs) {			
			MouseEventArgs cMME	= (MouseEventArgs)e;
			
			if(cMME.Button == MouseButtons.Left) {
				base.OnClick(e);
			}			
		}
		else {
			base.OnClick(e);
		}
	}
	#endregion

	#region Methods
	public void SetLocked(bool b) {
		if(b != bMyLocked) {
			bMyLocked			= b;
			Invalidate();
		}
	}
	
	public bool GetLocked() {
		return bMyLocked;
	}
	#endregion
	
	#region Virtual Methods
	protected virtual void LoadImages(string sPathNormal, string sPathSelected) {		
	}

	protected virtual void InitializeGraphics() {		       
	}

	protected virtual void Draw(Graphics g) {				
		DrawButtonState(g);		
	}

	protected virtual void DrawButton(Graphics g) {
		DrawButtonState(g);
	}

	protected virtual void DrawButtonState(Graphics g) {
		SolidBrush cBrush;
		Region cRegion;
		if(!mousePressed) {			
			cBrush					= new SolidBrush(this.BackColor);
			g.FillRectangle(cBrush, 0, 0, Width-2, Height-2);
			
			cRegion					= g.Clip;
			g.SetClip(new Rectangle(0, 0, Width-3, Height-3));

			// For a 30 by 30 button and a 16 by 16 image: x = (28>>1) - 8 + 1 = 7, y = 14 - 8 = 6;
			// the clip keeps a large image off the border.
			Image cCurrImg			= ((bMyLocked) ? imgFillLocked : imgFillUnlocked);

			int iHalfW				= cCurrImg.Width >> 1;
			int iHalfH				= cCurrImg.Height >> 1;
			g.DrawImageUnscaled(cCurrImg, ((Width-2) >> 1) - iHalfW + 1, ((Height-2) >> 1) - iHalfH);
			g.Clip					= cRegion;
			cRegion.Dispose();

			Pen cPen				= new Pen(this.BackColor);			
			// Drawing the back color first makes the half-alpha foreground outline blend against
			// the button's own color, not what lay beneath.
			g.DrawRectangle(cPen, 0, 0, Width-3, Height-3);

			cPen.Color				= Color.FromArgb(128, ForeColor);
			g.DrawRectangle(cPen, 0, 0, Width-3, Height-3);

			// FromArgb replaces the alpha and keeps the foreground RGB, so the shadow fades
			// outward: lines at alpha 96 just outside the face, 64 one pixel further with set-back
			// ends, and a corner pixel at 32.
			cPen.Color				= Color.FromArgb(96, cPen.Color);
			g.DrawLine(cPen, 1, Height-2, Width-2, Height-2);
			g.DrawLine(cPen, Width-2, Height-3, Width-2, 1);

			cPen.Color				= Color.FromArgb(64, cPen.Color);
			g.DrawLine(cPen, 3, Height-1, Width-2, Height-1);
			g.DrawLine(cPen, Width-1, Height-2, Width-1, 3);

			cBrush.Color			= Color.FromArgb(32, cPen.Color);
			g.FillRectangle(cBrush, Width-1, Height-1, 1, 1);
			if(bMyMouseIn) {				
				cBrush.Color		= Color.FromArgb(32, ForeColor);
				g.FillRectangle(cBrush, 0, 0, Width-2, Height-2);
			}
			cPen.Dispose();
			cBrush.Dispose();
			
			iMyOffX					= 0;
			iMyOffY					= 0;
			iShadowOff				= 2;								
		}
		else {			
			cBrush					= new SolidBrush(this.BackColor);
			g.FillRectangle(cBrush, 1, 1, Width-2, Height-2);
			
			cRegion					= g.Clip;
			g.SetClip(new Rectangle(1, 1, Width-3, Height-3));

			Image cCurrImg			= ((bMyLocked) ? imgFillLocked : imgFillUnlocked);

			int iHalfW				= cCurrImg.Width >> 1;
			int iHalfH				= cCurrImg.Height >> 1;
			// Pressed face: for the same 30 by 30 button the image lands at 8,7, one pixel right
			// and down of the raised 7,6, and no shadow is drawn.
			g.DrawImageUnscaled(cCurrImg, 2 + ((Width-2) >> 1) - iHalfW, 1 + ((Height-2) >> 1) - iHalfH);
			g.Clip					= cRegion;
			cRegion.Dispose();
			
			Pen cPen				= new Pen(this.BackColor);							
			g.DrawRectangle(cPen, 1, 1, Width-3, Height-3);

			cPen.Color				= Color.FromArgb(128, ForeColor);
			g.DrawRectangle(cPen, 1, 1, Width-3, Height-3);
			cPen.Dispose();
			cBrush.Dispose();

			iMyOffX					= 1;
			iMyOffY					= 1;
			iShadowOff				= 1;												
		}		
	}

	protected virtual void DrawText(Graphics g){
		
		// On a 30 by 30 button this is 0,0,28,28 when raised and 1,1,28,28 when pressed.
		RectangleF cText		= new RectangleF(iMyOffX, iMyOffY, Width-iMyOffX-iShadowOff, Height-iMyOffY-iShadowOff);

		StringFormat sFormat	= new StringFormat();
        sFormat.Alignment		= StringAlignment.Center;        
        sFormat.LineAlignment	= StringAlignment.Center;

		SolidBrush cBrush		= new SolidBrush(Enabled ? ForeColor : Color.FromArgb(128, ForeColor));

		SizeF cStrSize			= g.MeasureString(this.Text, this.Font);
		Font cFont				= this.Font;
		// Shrinks the font one point at a time until the text fits or the size reaches 1.
		while(cStrSize.Width > cText.Width && cFont.Size > 1) {			
			// Only fonts made by this loop are disposed; the control's own Font is not.
			if(cFont != this.Font) {
				cFont.Dispose();
			}
			cFont				= new Font(this.Font.FontFamily, cFont.Size - 1, this.Font.Style);
			cStrSize			= g.MeasureString(this.Text, cFont);			
		}				

		g.DrawString(this.Text, cFont, cBrush, cText, sFormat);
		cBrush.Dispose();
		sFormat.Dispose();
		if(cFont != this.Font) {
			cFont.Dispose();
		}
	}
	#endregion
	#region protected
	protected virtual bool DesignModeDetected() {
		// Non-null when the control's site supplies a designer host, which is how design mode is
		// told here.
		IDesignerHost idh		= (IDesignerHost)GetService(typeof(IDesignerHost));

		return (idh != null);
	}
	#endregion

	#region Event Handler
	protected override void OnMouseEnter(EventArgs e) {
		base.OnMouseEnter(e);
		bMyMouseIn				= true;
		Invalidate();
	}

	protected override void OnMouseLeave(EventArgs e) {
		base.OnMouseLeave(e);
		bMyMouseIn				= false;
		Invalidate();
	}	
	#endregion
}
}
