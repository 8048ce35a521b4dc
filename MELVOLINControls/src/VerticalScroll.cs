/*
 * Draws a vertical scrollbar with a square button at each end and a bar between them, and reports
 * the content offset through the SetClientPosition delegate. The host passes container and content
 * heights to SetClientDimensions. ComputePositions derives button size, bar height and bar
 * position from those and the control size, then UpdateClientPosition maps the bar back to a pixel
 * offset. Dragging the bar or clicking an end button moves iMyBarPos directly and reports again;
 * hover flags only steer painting.
 */
namespace MELVOLIN.Controls {
using System;
using System.Windows.Forms;
using System.Drawing;

public class VerticalScroll : Control {
	/// <summary>
	/// Receives the content offset in pixels, 0 or negative: how far the content's top sits above
	/// the container's. The field may be left unset.
	/// </summary>
	public delegate void DelegateSetClientPosition(int iPixels);
	#region Engine
	public DelegateSetClientPosition SetClientPosition;
	#endregion
	#region Member
		////////////
		// Size   //
		////////////
		private int iMyWid;
		private int iMyButHei;		
		private int iMyHei;

		private int iMyBarHei;
		private int iMyBarSpaceHei;
		
		private int iMyContainerHei;
		private int iMyContentHei, iMyContentPos;

		private int iMyBarPos;
		//////////////
		// State    //
		//////////////
		private bool bMyMouseOverTop;
		private bool bMyMouseOverBot;
		private bool bMyMouseOverBar;

		private bool bMyMousePressedTop;
		private bool bMyMousePressedBot;
		private bool bMyMousePressedBar;
		private int iMyMoveStart;

		/// <summary>
		/// Pixels the bar moves per end-button click.
		/// </summary>
		private int iMyDeltaShift;
		#endregion	
	
	public VerticalScroll() {
		iMyWid			= 9;
		iMyHei			= 50;
		
		iMyContainerHei = iMyHei;
		iMyContentHei	= 0;
		iMyContentPos	= 0;

		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

		iMyDeltaShift	= 1;
	}

	public void SetClientDimensions(int iContainerHei, int iContentHei) {
		iMyContainerHei = iContainerHei;
		iMyContentHei	= iContentHei;
		iMyContentPos	= 0;		
		ComputePositions();
		Invalidate();
	}

	public void ComputePositions() {
		// Both heights are kept at least 1 so the bar-height division never divides by zero.
		iMyContainerHei			= (iMyContainerHei < 1) ? 1 : iMyContainerHei;
		iMyContentHei			= (iMyContentHei < 1) ? 1 : iMyContentHei;		
		
		iMyButHei				= iMyWid;
		// Buttons are square to the control width but at most half its height, so they never
		// overlap.
		if(iMyButHei > iMyHei/2) {
			iMyButHei			= iMyHei/2;
		}

		//Buttonheights+barheights				
		iMyBarSpaceHei			= iMyHei - 2 * iMyButHei;
		iMyBarSpaceHei			= (iMyBarSpaceHei < 0) ? 0 : iMyBarSpaceHei;

		//Barheight				
		iMyBarHei				= iMyBarSpaceHei * iMyContainerHei / iMyContentHei;
		iMyBarHei				= (iMyBarHei < 4) ? 4 : iMyBarHei;
		iMyBarHei				= (iMyBarHei > iMyBarSpaceHei) ? iMyBarSpaceHei : iMyBarHei;
		
		//Barpos				
		if(iMyContentHei == iMyContainerHei) {
			iMyBarPos			= iMyButHei;
		}
		else {
			iMyBarPos			= iMyButHei + (-iMyContentPos) * (iMyBarSpaceHei - iMyBarHei) / (iMyContentHei - iMyContainerHei);		
		}		

		UpdateClientPosition();
	}

	#region Methods
	#region Overridden  
	protected override void OnResize(EventArgs e) {
		base.OnResize(e);
		iMyWid					= Width;		
		iMyHei					= Height;
		
		ComputePositions();

		Invalidate();
	}


	protected override void OnPaint(PaintEventArgs e) {		
		Graphics g				= e.Graphics;				
		
		SolidBrush crBrush		= new SolidBrush(BackColor);

		g.FillRectangle(crBrush, 0, 0, Width, Height);
		
		Color cFgCol			= Color.FromArgb(128, ForeColor);
		Pen crPen				= new Pen(cFgCol);		

		/////////////////
		// Top Button  //
		/////////////////
		if(bMyMouseOverTop) {
			crBrush.Color		= cFgCol;
			g.FillRectangle(crBrush, 0, 0, Width, iMyButHei);
		}

		g.DrawRectangle(crPen, 0, 0, Width-1, iMyButHei-1);

		///////////////////
		// Bottom Button //
		///////////////////
		if(bMyMouseOverBot) {
			crBrush.Color		= cFgCol;
			g.FillRectangle(crBrush, 0, Height - iMyButHei, Width, iMyButHei);
		}

		g.DrawRectangle(crPen, 0, Height - iMyButHei, Width-1, iMyButHei-1);
		
		//////////
		// Bar  //
		//////////
		int iHW					= Width >> 1;
		g.DrawLine(crPen, iHW-1, iMyButHei, iHW-1, Height - iMyButHei);
		g.DrawLine(crPen, iHW+1, iMyButHei, iHW+1, Height - iMyButHei);

		if(bMyMouseOverBar) {			
			crBrush.Color		= cFgCol;
		}
		else {
			crBrush.Color		= BackColor;
		}
		// Filling with the back color when not hovered hides the two rails under the bar.
		g.FillRectangle(crBrush, 0, iMyBarPos, Width, iMyBarHei);			
		g.DrawRectangle(crPen, 0, iMyBarPos, Width-1, iMyBarHei);					

		//////////////////
		// Dispose Data //
		//////////////////
		crPen.Dispose();
		crBrush.Dispose();
	}
	#endregion
		
	#region Mouse-Events
	protected override void OnMouseMove(MouseEventArgs e) {		
		base.OnMouseMove(e);
		if(bMyMousePressedBar) {
			// Dragging moves by the change since the last event, then moves the start by as much as
			// the bar moved, so a clamped bar stays under the point where it was grabbed.
			int iPos			= iMyBarPos + (e.Y - iMyMoveStart);			
			// Keeps the bar between the top button and the bottom button's top less the bar
			// height.
			iPos				= (iPos < iMyButHei) ? iMyButHei : iPos;
			iPos				= (iPos >= Height - iMyButHei - iMyBarHei) ? Height - iMyButHei - iMyBarHei : iPos;
			if(iPos != iMyBarPos) {
				iMyMoveStart	+= iPos - iMyBarPos;
				iMyBarPos		= iPos;				
				UpdateClientPosition();
				Invalidate();
			}
		}
		else {	
			// Zones are checked top button, bottom button, then bar; the bar test is strict, so
			// its edge rows count as track.
			if(e.Y < iMyButHei) {
				if(!bMyMouseOverTop) {
					bMyMouseOverTop		= true;
					bMyMouseOverBot		= false;
					bMyMouseOverBar		= false;
					Invalidate();
				}
			}
			else if(e.Y > Height - iMyButHei) {
				if(!bMyMouseOverBot) {
					bMyMouseOverTop		= false;
					bMyMouseOverBot		= true;
					bMyMouseOverBar		= false;
					Invalidate();
				}				
			}
			else if(e.Y > iMyBarPos && e.Y < iMyBarPos + iMyBarHei) {
				if(!bMyMouseOverBar) {
					bMyMouseOverTop		= false;
					bMyMouseOverBot		= false;
					bMyMouseOverBar		= true;
					Invalidate();
				}
			}
			else if(bMyMouseOverBar || bMyMouseOverBot || bMyMouseOverTop) {
				bMyMouseOverTop		= false;
				bMyMouseOverBot		= false;
				bMyMouseOverBar		= false;
				Invalidate();
			}
		}
	}

	protected override void OnMouseDown(MouseEventArgs e) {
		base.OnMouseDown(e);
		// The press point is both the drag anchor and, on release, the test of whether the press
		// began on an end button.
		iMyMoveStart		= e.Y;
		//Pressed on bar
		if(e.Y > iMyBarPos && e.Y < iMyBarPos + iMyBarHei) {
			bMyMousePressedTop		= false;
			bMyMousePressedBar		= true;
			bMyMousePressedBot		= false;
			Invalidate();
		}
	}

	protected override void OnMouseUp(MouseEventArgs e) {
		base.OnMouseUp(e);
		bMyMousePressedBar		= false;				
		//Pressed/Released on top
		if(iMyMoveStart < iMyButHei && e.Y < iMyButHei) {			
			int iPos		= iMyBarPos - iMyDeltaShift;			
			iPos			= (iPos < iMyButHei) ? iMyButHei : iPos;
			iPos			= (iPos >= Height - iMyButHei - iMyBarHei) ? Height - iMyButHei - iMyBarHei : iPos;
			if(iPos != iMyBarPos) {
				iMyBarPos	= iPos;				
				
				UpdateClientPosition();
			}
		}
		//Pressed/Released on bot
		if(iMyMoveStart >= Height - iMyButHei && e.Y >= Height - iMyButHei) {			
			int iPos		= iMyBarPos + iMyDeltaShift;				
			iPos			= (iPos < iMyButHei) ? iMyButHei : iPos;
			iPos			= (iPos >= Height - iMyButHei - iMyBarHei) ? Height - iMyButHei - iMyBarHei : iPos;
			if(iPos != iMyBarPos) {
				iMyBarPos	= iPos;				
									
				UpdateClientPosition();
			}			
		}

		Invalidate();
	}	

	
	/// <summary>
	/// Leaving the control clears hover and ends any drag.
	/// </summary>
	protected override void OnMouseLeave(EventArgs e) {		
		base.OnMouseLeave(e);
		bMyMouseOverBar			= false;
		bMyMouseOverBot			= false;
		bMyMouseOverTop			= false;

		bMyMousePressedBar		= false;

		Invalidate();
	}	
	#endregion
	#region Private
	private void UpdateClientPosition() {		
		// A bar that fills the track means the content fits, so the offset is pinned at 0.
		if(iMyBarSpaceHei <= iMyBarHei) {			
			iMyContentPos	= 0;
			if(SetClientPosition != null) {
				SetClientPosition(0);
			}
			return;
		}

		int iPos		= iMyBarPos-iMyButHei;
		// Inverse of the mapping in ComputePositions: bar at 40 with button 10, track 80, bar 20
		// and excess 600 gives -30*600/60 = -300; integer division truncates toward zero.
		iPos			= ((-iPos)*(iMyContentHei - iMyContainerHei)) / (iMyBarSpaceHei - iMyBarHei);
		iPos			= (iPos > 0) ? 0 : iPos;
		iMyContentPos	= iPos;
		if(SetClientPosition != null) {
			SetClientPosition(iPos);
		}
	}
	#endregion
	#endregion
}
}
