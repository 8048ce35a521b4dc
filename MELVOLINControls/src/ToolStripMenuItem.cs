/*
 * Paints a menu item itself: colors swap while selected, then label, shortcut text, submenu arrow
 * and check mark are drawn over a full fill of the background.
 */
namespace MELVOLIN.Controls {
using System;
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

////////////////////////////////
////////////////////////////////
[ToolboxItem(true),
Description("MELVOLIN Custom TooStripMenuItem")]
public class ToolStripMenuItem : System.Windows.Forms.ToolStripMenuItem {        
    private char[] caTrim	= new char[]{'&'};
    public ToolStripMenuItem () {        
    }

    protected override void OnPaint (PaintEventArgs e) {        
        Color crFgCol       = Selected ? BackColor : ForeColor;
        Color crBgCol       = Selected ? ForeColor : BackColor;
        SolidBrush crBrush      = new SolidBrush(crBgCol);
        e.Graphics.FillRectangle(crBrush, 0, 0, Width, Height);
        
        int iXOff           = 4;
        // Items outside a MenuStrip get 20 more pixels, leaving room for the 16-pixel check mark
        // drawn at x 4.
        if(!(Parent is MenuStrip)) {
            iXOff           += 20;
        }
        StringFormat cStrF  = new StringFormat();
        cStrF.Alignment     = StringAlignment.Near;
        cStrF.LineAlignment = StringAlignment.Center;

        //Draw Text
        crBrush.Color       = Enabled ? crFgCol : Color.FromArgb(164, crFgCol);        
        // Only leading ampersands go: "&File" shows as "File", while "Save &As" keeps its
        // ampersand.
        string sText        = Text.TrimStart(caTrim);
        e.Graphics.DrawString(sText, Font, crBrush, iXOff, Height/2, cStrF);
        //Draw shortcut        
        if(ShortcutKeyDisplayString != null) {
            cStrF.Alignment = StringAlignment.Far;
            // Far alignment ends the shortcut text 16 pixels before the right edge.
            e.Graphics.DrawString(ShortcutKeyDisplayString, Font, crBrush, Width - 16, Height/2, cStrF);
        }
        //Symbols (submenu arrow, check mark)
        if(HasDropDownItems && !(Parent is MenuStrip)) {
            ControlPaint.DrawMenuGlyph(e.Graphics, Width - 10, Height/2 - 5, 10, 10, MenuGlyph.Arrow, crFgCol, crBgCol);
        }
        if(Checked) {
            ControlPaint.DrawMenuGlyph(e.Graphics, 4, Height/2 - 8, 16, 16, MenuGlyph.Checkmark, crFgCol, crBgCol);
        }
        crBrush.Dispose();
        cStrF.Dispose();
    }	
}
}
