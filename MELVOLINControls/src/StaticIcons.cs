/*
 * Builds tinted copies of resource images by drawing them through a ColorMatrix that scales each
 * channel by a requested color, and caches them in static fields. GetIcon keeps a single pair of
 * arrow bitmaps and redraws them in place when the color differs from the last, so an image
 * returned earlier changes with later calls. GetOverlayImg keeps one bitmap per distinct color.
 * GetGBFill keeps one gradient strip for the last height and color.
 */
namespace MELVOLIN.Controls {
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public static class StaticIcons {
	///////////////////
	// Static Images //
	///////////////////
	public enum EIcons {
		eArrowDown		= 0,
		eArrowDownInactive,
		eArrowUp,
	};
	
	public const int		ITRALEVEL		= 32;
	private static List<CColorImg> clColorImg;
	private static int iListCount;

	private static Color xFgCol;
	private static Image cImgArrowDown;
	private static Image cImgArrowUp;
	private static Image cImgArrowDownBlank;
	private static Image cImgArrowUpBlank;
	private static int iWid, iHei;

	private static ImageAttributes cStaticImgAtt;
	
	private static int iGBFillHei;
	private static Color xGBFillCol;
	private static Image cGBFillImg;
	

	public static Image GetIcon(EIcons eIcon, Color xFg) {
		ComputeIcons(xFg);
		switch(eIcon) {
		case EIcons.eArrowDown:
			return cImgArrowDown;
		case EIcons.eArrowUp:
			return cImgArrowUp;
		}
		// Any other value, such as eArrowDownInactive, returns null, though the arrows are still
		// recolored.
		return null;
	}

	private class CColorImg {
		public Color xFgCol;
		public Image cImg;
	};
	private static void ComputeIcons(Color xFg) {
		if(cImgArrowDownBlank == null) {
			cImgArrowDownBlank	= Resource1.down;
			cImgArrowUpBlank	= Resource1.up;
			iWid				= cImgArrowDownBlank.Width;
			iHei				= cImgArrowDownBlank.Height;
		}
		// The null test forces the first draw even when the color equals the field's default.
		if(!xFg.Equals(xFgCol) || cImgArrowUp == null) {
			if(cImgArrowUp == null) {
				cImgArrowUp			= new Bitmap(iWid, iHei);
				cImgArrowDown		= new Bitmap(iWid, iHei);
			}
			ColorMatrix cm			= new ColorMatrix();
			// Each channel is scaled by the color's share of 255, so a white source pixel takes
			// the color itself; e.g. R 128 turns source 255 into about 128.
			cm.Matrix33				= xFg.A/255.0f;
			cm.Matrix00				= xFg.R/255.0f;
			cm.Matrix11				= xFg.G/255.0f;
			cm.Matrix22				= xFg.B/255.0f;
			ImageAttributes att		= new ImageAttributes();						
			att.SetColorMatrix(cm);
			Rectangle destRect		= new Rectangle(0, 0, iWid, iHei);							
			Graphics g			= Graphics.FromImage(cImgArrowDown);
			g.DrawImage(cImgArrowDownBlank, destRect, 0, 0, iWid, iHei, GraphicsUnit.Pixel, att);
			g.Dispose();
			g						= Graphics.FromImage(cImgArrowUp);
			g.DrawImage(cImgArrowUpBlank, destRect, 0, 0, iWid, iHei, GraphicsUnit.Pixel, att);
			g.Dispose();
			
			//
			// Remember the current foreground color (xFgCol)
			//
			xFgCol					= xFg;
		}
	}

	public static Image GetOverlayImg(Color xFg) {
		if(clColorImg == null) {
			clColorImg		= new List<CColorImg>();
			iListCount		= 0;
		}
		// Matches on all four channels; entries are only added, so each new color adds one bitmap.
		for(int i=0;i<iListCount;i++) {
			CColorImg ci		= clColorImg[i];
			if(ci.xFgCol.Equals(xFg)) {
				return ci.cImg;
			}
		}

		Image img			= Resource1.tra;
		int wid				= img.Width;
		int hei				= img.Height;

		Image newImg		= new Bitmap(wid, hei);
		ColorMatrix cm		= new ColorMatrix();
		cm.Matrix33			= xFg.A/255.0f;
		cm.Matrix00			= xFg.R/255.0f;
		cm.Matrix11			= xFg.G/255.0f;
		cm.Matrix22			= xFg.B/255.0f;
		ImageAttributes att	= new ImageAttributes();						
		att.SetColorMatrix(cm);
		Rectangle destRect	= new Rectangle(0, 0, wid, hei);							
		Graphics gr			= Graphics.FromImage(newImg);
		gr.DrawImage(img, destRect, 0, 0, wid, hei, GraphicsUnit.Pixel, att);
		gr.Dispose();
		
		//Store color
		CColorImg add		= new CColorImg();
		add.cImg			= newImg;
		add.xFgCol			= xFg;
		clColorImg.Add(add);
		iListCount++;

		return newImg;
	}

	public static ImageAttributes GetStaticImgAtt() {
		if(cStaticImgAtt == null) {
			cStaticImgAtt		= new ImageAttributes();
			// One shared attributes object, made on first use, tiles images drawn past their edge.
			cStaticImgAtt.SetWrapMode(WrapMode.Tile);
		}
		return cStaticImgAtt;
	}

	public static Image GetGBFill(int iHei, Color xCol) {
		// The bitmap is reallocated only when the height changes; the next test redraws it when
		// height or color changed.
		if(cGBFillImg == null || cGBFillImg.Height != iHei) {
			cGBFillImg			= new Bitmap(1, iHei);			
		}
		if(iHei != iGBFillHei || !xCol.Equals(xGBFillCol)) {
			Graphics g			= Graphics.FromImage(cGBFillImg);
			// Clearing to transparent first keeps the translucent gradient from blending over the
			// previous one.
			g.Clear(Color.FromArgb(0));
			Rectangle crRect	= new Rectangle(0,0,1,iHei);
			// Alpha runs from 48 at the top to 4 at the bottom in the given color.
			LinearGradientBrush cBrush	= new LinearGradientBrush(crRect, Color.FromArgb(48, xCol), Color.FromArgb(4, xCol), LinearGradientMode.Vertical);
			g.FillRectangle(cBrush, crRect);
			cBrush.Dispose();	
			g.Dispose();
			iGBFillHei			= iHei;
			xGBFillCol			= xCol;
		}
		return cGBFillImg;
	}
}
}
