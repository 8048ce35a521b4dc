/*
 * Builds the color palettes for graphs and the window chrome, and applies them to WinForms
 * controls. CColorTable holds graph curve colors: main, overlay pairs, other colors and NC line
 * colors. SetColorsForScheme fills them from a CColorScheme.EColorSchemes value. CColorScheme
 * holds background, text, selection, grid and curve colors, chosen in SetScheme, and it remembers
 * the active scheme. Its ApplyRegTo walks a control tree and paints each control. The Apply
 * methods read the fields that are current when they run, so SetScheme must come first. Controls
 * styled earlier keep their old colors until an Apply method runs again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace STColors
{
    /// <summary>
    /// An instance of this class holds the default colors used in various graphs throughout ARTA.
    /// </summary>
    public class CColorTable
    {
        /// <summary>
        /// A struct field, so SetColorsForScheme writes its members in place. Until that method
        /// runs, every member is the default Color.Empty. Copying the field out gives a snapshot
        /// that does not follow later scheme changes.
        /// </summary>
        public XMainColors xMainColors;
        /// <summary>
        /// The elements are structs, and writes like xaOverlayColors[i].colorMain change the array
        /// element directly. That works because array indexing yields a variable; through a
        /// List&lt;XOverlayColors&gt; indexer the same assignment would not compile.
        /// </summary>
        public XOverlayColors[] xaOverlayColors;

        /// <summary>
        /// The length of xaOverlayColors (the number of colors available for overlay curves) is nColors.
        /// </summary>
        public int nColors;

        /// <summary>
        /// Other colors.
        /// </summary>
        public Color[] xaOtherColors;

        /// <summary>
        /// the length of xaNCColors (the number of line colors available for the NC feature) is nColorsNC.
        /// </summary>
        public int nColorsNC;
        /// <summary>
        /// Holds a graded ramp of line colors that SetColorsForScheme fills at indices 0 to 7.
        /// </summary>
        public Color[] xaNCColors;

        /// <summary>
        /// Sizes every array before SetColorsForScheme can run. That method writes indices 0 to 7
        /// without checking lengths, so lowering nColors or nColorsNC below 8 makes it throw
        /// IndexOutOfRangeException.
        /// </summary>
        public CColorTable()
        {
            nColors = 8;
            xaOverlayColors = new XOverlayColors[nColors];
            // Sized by nColors, not by a count of its own. Only indices 0 to 2 are ever assigned,
            // so 3 to 7 stay Color.Empty.
            xaOtherColors = new Color[nColors];
            nColorsNC = 8;
            xaNCColors = new Color[nColorsNC];
        }

        /// <summary>
        /// Picks one of two palettes. eWhiteOnBlack gets bright colors meant for a black
        /// background, and every other value, including eBlackOnWhite and eDullGrey, falls to the
        /// darker default palette. Each branch writes the same set of fields, so switching schemes
        /// repeatedly leaves nothing from the previous palette behind.
        /// </summary>
        public void SetColorsForScheme(STColors.CColorScheme.EColorSchemes eScheme)
        {
            switch (eScheme)
            {
                case CColorScheme.EColorSchemes.eWhiteOnBlack:

                    // The three-argument FromArgb takes red, green and blue and sets alpha to 255,
                    // so every color here is opaque.
                    xMainColors.colorSignal = Color.FromArgb(0xFF, 0xFF, 0x00);
                    xMainColors.colorReference = Color.FromArgb(0xFF, 0x00, 0x00);
                    // Color is a struct, so these lines copy the value at this moment rather than
                    // linking to it. colorSignal and colorReference must be assigned above the
                    // aliases. Otherwise the aliases would pick up the previous palette, or
                    // Color.Empty on the first call.
                    xMainColors.colorSpectrum = xMainColors.colorSignal;
                    xMainColors.colorSpecReference = xMainColors.colorReference;
                    xMainColors.colorIR = Color.FromArgb(0xFF, 0xFF, 0x00);
                    xMainColors.colorETC = xMainColors.colorIR;
                    xMainColors.colorSchroeder = xMainColors.colorReference;
                    xMainColors.colorTFMag = xMainColors.colorSignal;
                    xMainColors.colorTFPhase = xMainColors.colorSignal;
                    xMainColors.colorRT = xMainColors.colorSignal;
                    xMainColors.colorSTI = xMainColors.colorSignal;
                    // colorSpecReference was copied from colorReference just above, so MTI ends up
                    // with the reference color.
                    xMainColors.colorMTI = xMainColors.colorSpecReference;
                    xMainColors.colorCoherence = Color.FromArgb(0x00, 0xFF, 0xFF);
                    xMainColors.colorIRStab = Color.FromArgb(0xFF, 0x00, 0xFF);
                    xMainColors.colorNC = xMainColors.colorSignal;
                    xMainColors.colorNCRefCurve = Color.FromArgb(0xFF, 0x00, 0xFF);
                    xMainColors.colorIRWindow = Color.FromArgb(0x8F, 0x8F, 0xFF);

                    // Each pair's secondary color is a lighter shade of its main color; for
                    // example, index 0 goes from 0x00,0xFF,0x00 to 0x88,0xFF,0x88.
                    xaOverlayColors[0].colorMain = Color.FromArgb(0x00, 0xFF, 0x00);
                    xaOverlayColors[0].colorSec = Color.FromArgb(0x88, 0xFF, 0x88);
                    xaOverlayColors[1].colorMain = Color.FromArgb(0xFF, 0x00, 0xFF);
                    xaOverlayColors[1].colorSec = Color.FromArgb(0xFF, 0x88, 0xFF);
                    xaOverlayColors[2].colorMain = Color.FromArgb(0x00, 0xFF, 0xFF);
                    xaOverlayColors[2].colorSec = Color.FromArgb(0xAA, 0xFF, 0xFF);
                    xaOverlayColors[3].colorMain = Color.FromArgb(0xFF, 0x88, 0x00);
                    xaOverlayColors[3].colorSec = Color.FromArgb(0xFF, 0xAA, 0x44);
                    xaOverlayColors[4].colorMain = Color.FromArgb(0x00, 0x88, 0xFF);
                    xaOverlayColors[4].colorSec = Color.FromArgb(0x66, 0xBB, 0xFF);
                    xaOverlayColors[5].colorMain = Color.FromArgb(0xAA, 0x44, 0xFF);
                    xaOverlayColors[5].colorSec = Color.FromArgb(0xCC, 0x88, 0xFF);
                    xaOverlayColors[6].colorMain = Color.FromArgb(0xDD, 0x00, 0x44);
                    xaOverlayColors[6].colorSec = Color.FromArgb(0xEE, 0x88, 0x44);
                    xaOverlayColors[7].colorMain = Color.FromArgb(0x88, 0xDD, 0x00);
                    xaOverlayColors[7].colorSec = Color.FromArgb(0xBB, 0xEE, 0x88);

                    // These three values are identical in both branches, so the scheme does not
                    // change them.
                    xaOtherColors[0] = Color.FromArgb(0xFF, 0x8F, 0x8F);
                    xaOtherColors[1] = Color.FromArgb(0x8F, 0x8F, 0xFF);
                    xaOtherColors[2] = Color.FromArgb(0x8F, 0xFF, 0x8F);

                    // Red and blue stay at 0xFF while green rises from 0x00 to 0xEE. Index 0 is
                    // full magenta, and each higher index is paler, nearing white at index 7.
                    xaNCColors[0] = Color.FromArgb(0xFF, 0x00, 0xFF);
                    xaNCColors[1] = Color.FromArgb(0xFF, 0x44, 0xFF);
                    xaNCColors[2] = Color.FromArgb(0xFF, 0x88, 0xFF);
                    xaNCColors[3] = Color.FromArgb(0xFF, 0xAA, 0xFF);
                    xaNCColors[4] = Color.FromArgb(0xFF, 0xBB, 0xFF);
                    xaNCColors[5] = Color.FromArgb(0xFF, 0xCC, 0xFF);
                    xaNCColors[6] = Color.FromArgb(0xFF, 0xDD, 0xFF);
                    xaNCColors[7] = Color.FromArgb(0xFF, 0xEE, 0xFF);
                    break;
                // Handles eBlackOnWhite, eDullGrey and any other enum value with the same darker
                // palette, since no other case is listed.
                default:
                    xMainColors.colorSignal = Color.FromArgb(0xFF, 0x00, 0x00);
                    xMainColors.colorReference = Color.FromArgb(0x00, 0x00, 0xFF);
                    xMainColors.colorSpectrum = xMainColors.colorSignal;
                    xMainColors.colorSpecReference = xMainColors.colorReference;
                    xMainColors.colorIR = Color.FromArgb(0xFF, 0x00, 0x00);
                    xMainColors.colorETC = xMainColors.colorIR;
                    xMainColors.colorSchroeder = xMainColors.colorReference;
                    xMainColors.colorTFMag = xMainColors.colorSignal;
                    xMainColors.colorTFPhase = xMainColors.colorSignal;
                    xMainColors.colorRT = xMainColors.colorSignal;
                    xMainColors.colorSTI = xMainColors.colorSignal;
                    xMainColors.colorMTI = xMainColors.colorSpecReference;
                    xMainColors.colorCoherence = Color.FromArgb(0x00, 0x77, 0x77);
                    xMainColors.colorIRStab = Color.FromArgb(0x77, 0x00, 0x77);
                    xMainColors.colorNC = xMainColors.colorSignal;
                    xMainColors.colorNCRefCurve = Color.FromArgb(0xFF, 0x00, 0xFF);
                    xMainColors.colorIRWindow = Color.FromArgb(0x6F, 0x6F, 0xFF);

                    // The same lighter-secondary rule holds here; for example, index 0 goes from
                    // 0x00,0x88,0x00 to 0x00,0xBB,0x00.
                    xaOverlayColors[0].colorMain = Color.FromArgb(0x00, 0x88, 0x00);
                    xaOverlayColors[0].colorSec = Color.FromArgb(0x00, 0xBB, 0x00);
                    xaOverlayColors[1].colorMain = Color.FromArgb(0x44, 0x44, 0x44);
                    xaOverlayColors[1].colorSec = Color.FromArgb(0x77, 0x77, 0x77);
                    xaOverlayColors[2].colorMain = Color.FromArgb(0x00, 0xAA, 0xAA);
                    xaOverlayColors[2].colorSec = Color.FromArgb(0x00, 0xDD, 0xDD);
                    xaOverlayColors[3].colorMain = Color.FromArgb(0x88, 0x00, 0x88);
                    xaOverlayColors[3].colorSec = Color.FromArgb(0xBB, 0x00, 0xBB);
                    xaOverlayColors[4].colorMain = Color.FromArgb(0x88, 0x88, 0x00);
                    xaOverlayColors[4].colorSec = Color.FromArgb(0xBB, 0xBB, 0x00);
                    xaOverlayColors[5].colorMain = Color.FromArgb(0x88, 0x00, 0x00);
                    xaOverlayColors[5].colorSec = Color.FromArgb(0xBB, 0x00, 0x00);
                    xaOverlayColors[6].colorMain = Color.FromArgb(0x00, 0x00, 0x88);
                    xaOverlayColors[6].colorSec = Color.FromArgb(0x00, 0x00, 0xBB);
                    xaOverlayColors[7].colorMain = Color.FromArgb(0xFF, 0x44, 0x00);
                    xaOverlayColors[7].colorSec = Color.FromArgb(0xFF, 0x77, 0x00);

                    xaOtherColors[0] = Color.FromArgb(0xFF, 0x8F, 0x8F);
                    xaOtherColors[1] = Color.FromArgb(0x8F, 0x8F, 0xFF);
                    xaOtherColors[2] = Color.FromArgb(0x8F, 0xFF, 0x8F);

                    // The same ramp idea on a lighter background: red and blue are fixed at 0xDD,
                    // and green rises from 0x00 to 0xBB.
                    xaNCColors[0] = Color.FromArgb(0xDD, 0x00, 0xDD);
                    xaNCColors[1] = Color.FromArgb(0xDD, 0x22, 0xDD);
                    xaNCColors[2] = Color.FromArgb(0xDD, 0x44, 0xDD);
                    xaNCColors[3] = Color.FromArgb(0xDD, 0x66, 0xDD);
                    xaNCColors[4] = Color.FromArgb(0xDD, 0x88, 0xDD);
                    xaNCColors[5] = Color.FromArgb(0xDD, 0x99, 0xDD);
                    xaNCColors[6] = Color.FromArgb(0xDD, 0xAA, 0xDD);
                    xaNCColors[7] = Color.FromArgb(0xDD, 0xBB, 0xDD);
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the window and graph colors for one of three schemes. It tracks which scheme is active
    /// and pushes the regular or selected colors onto controls.
    /// </summary>
    public class CColorScheme
    {
        /// <summary>
        /// Set only by SetScheme, which the constructor calls, so they hold the eBlackOnWhite
        /// values until another scheme is chosen.
        /// </summary>
        public Color xColorBg,
            xColorGraphBg,
            xColorText,
            xColorBgSel,
            xColorTextSel,
            xColorCurve0,
            xColorCurve1,
            xColorMainGrid,
            xColorSecGrid,
            xColorAxisLabels,
            xColorAxisLabelsAlt,
            xColorMainGridAlt;

        /// <summary>
        /// Has 32 slots, but a scheme fills only 0 to 6 or 0 to 8, and the rest stay Color.Empty.
        /// Slots a scheme does not write keep earlier values. For example, after eWhiteOnBlack then
        /// eDullGrey, index 7 is still Crimson and index 8 is still Cyan.
        /// </summary>
        public Color[] xColorsCurves;

        public enum EColorSchemes { eBlackOnWhite, eWhiteOnBlack, eDullGrey };
        /// <summary>
        /// Read by GetScheme, and by ApplyRegTo to give input controls special treatment under
        /// eDullGrey.
        /// </summary>
        private EColorSchemes eMyColorScheme;

        /// <summary>
        /// Construct default color scheme.
        /// </summary>
        public CColorScheme()
        {
            // Must be allocated before SetScheme, which writes into it by index.
            xColorsCurves = new Color[32];
            SetScheme(EColorSchemes.eBlackOnWhite);
        }

        /// <summary>
        /// Returns the current color scheme.
        /// </summary>
        public EColorSchemes GetScheme()
        {
            return eMyColorScheme;
        }

        /// <summary>
        /// Sets up the color scheme
        /// </summary>
        /// <param name="eScheme">EColorSchemes.eBlackOnWhite, EColorSchemes.eWhiteOnBlack or EColorSchemes.eDullGrey</param>
        public void SetScheme(EColorSchemes eScheme)
        {
            // Recorded before the switch. An enum value matching no case would be stored while
            // every color keeps its previous value.
            eMyColorScheme = eScheme;

            switch (eScheme)
            {
                // The graphs get the light palette of eDullGrey, on the white background.
                case EColorSchemes.eBlackOnWhite:
                    xColorBg = Color.White;
                    xColorGraphBg = xColorBg;
                    xColorText = Color.Black;
                    xColorBgSel = Color.Black;
                    xColorTextSel = Color.White;
                    // xColorCurve0 is written only in this case. After any other scheme it keeps
                    // whatever value it had before.
                    xColorCurve0 = Color.Red;

                    xColorsCurves[0] = Color.Red;
                    xColorsCurves[1] = Color.Blue;
                    xColorsCurves[2] = Color.Green;
                    xColorsCurves[3] = Color.Orange;
                    xColorsCurves[4] = Color.Purple;
                    xColorsCurves[5] = Color.Turquoise;
                    xColorsCurves[6] = Color.RosyBrown;

                    xColorMainGrid = Color.DarkGray;
                    xColorSecGrid = Color.LightGray;
                    xColorAxisLabels = Color.Black;
                    xColorAxisLabelsAlt = xColorAxisLabels;
                    // Alpha 128 out of 255 makes the alternate main grid about half transparent
                    // over the graph background.
                    xColorMainGridAlt = Color.FromArgb(128, xColorMainGrid);
                    break;
                case EColorSchemes.eWhiteOnBlack:
                    // Alpha 0xFF with zero red, green and blue is opaque black.
                    xColorBg = Color.FromArgb(0xFF, 0, 0, 0);
                    xColorGraphBg = xColorBg;
                    xColorText = Color.White;
                    xColorBgSel = Color.FromArgb(0xFF, 170, 0, 0);
                    xColorTextSel = Color.White;

                    xColorsCurves[0] = Color.Yellow;
                    xColorsCurves[1] = Color.Red;
                    xColorsCurves[2] = Color.Green;
                    xColorsCurves[3] = Color.Blue;
                    xColorsCurves[4] = Color.Orange;
                    xColorsCurves[5] = Color.Turquoise;
                    xColorsCurves[6] = Color.Purple;
                    xColorsCurves[7] = Color.Crimson;
                    xColorsCurves[8] = Color.Cyan;

                    xColorMainGrid = Color.LightGray;
                    xColorSecGrid = Color.Gray;
                    xColorAxisLabels = Color.White;
                    xColorAxisLabelsAlt = xColorAxisLabels;
                    xColorMainGridAlt = Color.FromArgb(128, xColorMainGrid);
                    break;
                case EColorSchemes.eDullGrey:
                    // SystemColors follow the Windows theme, so the chrome matches the system
                    // while the graph area stays plain white.
                    xColorBg = SystemColors.Control;
                    xColorGraphBg = Color.White;
                    xColorText = SystemColors.ControlText;
                    xColorBgSel = SystemColors.ControlText;
                    xColorTextSel = SystemColors.Control;

                    xColorsCurves[0] = Color.Red;
                    xColorsCurves[1] = Color.Blue;
                    xColorsCurves[2] = Color.Green;
                    xColorsCurves[3] = Color.Orange;
                    xColorsCurves[4] = Color.Purple;
                    xColorsCurves[5] = Color.Turquoise;
                    xColorsCurves[6] = Color.RosyBrown;

                    xColorMainGrid = Color.DarkGray;
                    xColorSecGrid = Color.LightGray;
                    xColorAxisLabels = Color.Black;
                    xColorAxisLabelsAlt = xColorAxisLabels;
                    xColorMainGridAlt = Color.FromArgb(128, xColorMainGrid);
                    break;
            }
        }

        /// <summary>
        /// Applies the "regular" color scheme to a Control's GUI appearance (background and foreground)
        /// </summary>
        public void ApplyRegTo(Control c)
        {
            // Under eDullGrey, combo, text and list boxes get white fields with black text, unless
            // a FlatComboBox hides its frame. They then return at once, skipping the flat-style
            // changes and the walk into child controls. All other controls take xColorBg and
            // xColorText and continue to the type-specific steps. A Dotnetrix TabControlEX then
            // gets its foreground at alpha 128, 64 and 42: border, selected tab and plain tabs,
            // from most to least opaque.
            if ((c is ComboBox || c is TextBox || c is ListBox) && eMyColorScheme == EColorSchemes.eDullGrey)
            {
                if (c is MELVOLIN.Controls.FlatComboBox)
                {
                    MELVOLIN.Controls.FlatComboBox comboBox = (MELVOLIN.Controls.FlatComboBox)c;
                    // A FlatComboBox with no frame takes the panel background so it blends in.
                    if (comboBox.HideFrame)
                        c.BackColor = xColorBg;
                    else
                        c.BackColor = Color.White;
                }
                else
                    c.BackColor = Color.White;
                c.ForeColor = Color.Black;
                return;
            }
            else
            {
                c.BackColor = xColorBg;
                c.ForeColor = xColorText;
            }
            // ToolStrip items are not in the Controls collection, so they are colored here.
            // MenuStrip derives from ToolStrip, so this block also runs for menu strips before the
            // menu-specific branch below.
            if (c is ToolStrip)
            {
                ToolStrip toolStrip = (ToolStrip)c;
                foreach (ToolStripItem ctrl in toolStrip.Items)
                {
                    ctrl.BackColor = c.BackColor;
                    ctrl.ForeColor = c.ForeColor;
                }
            }
            if (c is MenuStrip)
            {
                MenuStrip menuStrip = (MenuStrip)c;
                // Each top-level menu item is recolored along with its whole drop-down tree.
                foreach (ToolStripMenuItem item in menuStrip.Items)
                {
                    ApplyRegToToolStripMenuItem(item);
                }
                // Returns without visiting child controls; the same is true of the ToolStrip
                // branch below.
                return;
            }
            else if (c is ToolStrip)
            {
                ToolStrip toolStrip = (ToolStrip)c;
                foreach (ToolStripItem ctrl in toolStrip.Items)
                {
                    ctrl.BackColor = c.BackColor;
                    ctrl.ForeColor = c.ForeColor;
                }
                return;
            }
            else if (c is CheckBox)
            {
                // Only box-and-checkmark checkboxes are restyled; button-look checkboxes keep
                // their style. Making the checked, pressed and hover backgrounds equal to
                // BackColor means the box shows no state shading.
                if (((CheckBox)c).Appearance == Appearance.Normal)
                {
                    ((CheckBox)c).FlatStyle = FlatStyle.Flat;
                    ((CheckBox)c).FlatAppearance.BorderColor = c.ForeColor;
                    ((CheckBox)c).FlatAppearance.CheckedBackColor = c.BackColor;
                    ((CheckBox)c).FlatAppearance.MouseDownBackColor = c.BackColor;
                    ((CheckBox)c).FlatAppearance.MouseOverBackColor = c.BackColor;
                }
            }
            else if (c is ComboBox)
            {
                ((ComboBox)c).FlatStyle = FlatStyle.Popup;
            }
            else if (c is Button)
            {
                Button b = (Button)c;
                b.FlatAppearance.BorderColor = xColorText;
                // In WinForms the FlatAppearance border is drawn only with FlatStyle.Flat. With
                // Standard, the border color stored above shows only if the style is later
                // switched.
                b.FlatStyle = FlatStyle.Standard;
            }
            else if (c is Dotnetrix.Controls.TabControlEX)
            {
                ((Dotnetrix.Controls.TabControlEX)c).FlatBorderColor = Color.FromArgb(128, c.ForeColor);
                ((Dotnetrix.Controls.TabControlEX)c).SelectedTabColor = Color.FromArgb(64, c.ForeColor);
                ((Dotnetrix.Controls.TabControlEX)c).TabColor = Color.FromArgb(42, c.ForeColor);
            }
            // Recurses depth first into every child of controls that did not return earlier, so
            // one call on a form styles the whole tree.
            foreach (Control ctrl in c.Controls)
            {
                ApplyRegTo(ctrl);
            }
        }

        /// <summary>
        /// Paints a menu item with the regular colors, then recurses into each submenu.
        /// </summary>
        public void ApplyRegToToolStripMenuItem(ToolStripMenuItem t)
        {
            t.ForeColor = this.xColorText;
            t.BackColor = this.xColorBg;
            foreach (ToolStripItem tt in t.DropDownItems)
            {
                if (tt is ToolStripMenuItem)
                {
                    ApplyRegToToolStripMenuItem((ToolStripMenuItem)tt);
                }
                else
                {
                    // Non-menu drop-down entries, such as separators, copy the colors just given
                    // to their parent item.
                    tt.ForeColor = t.ForeColor;
                    tt.BackColor = t.BackColor;
                }
            }
        }

        /// <summary>
        /// ToolStripButton is not a Control, so it needs its own overload. Together with
        /// ApplySelTo(ToolStripButton) it switches a button between regular and selected looks.
        /// </summary>
        public void ApplyRegTo(ToolStripButton c)
        {
            c.BackColor = xColorBg;
            c.ForeColor = xColorText;
        }

        public void ApplySelTo(ToolStripButton c)
        {
            c.BackColor = xColorBgSel;
            c.ForeColor = xColorTextSel;
        }

        /// <summary>
        /// Touches only this control and never its children. Setting the border to the selection
        /// background makes the border merge into the fill.
        /// </summary>
        public void ApplySelTo(Control c)
        {
            c.BackColor = xColorBgSel;
            c.ForeColor = xColorTextSel;
            if (c is Button)
            {
                Button b = (Button)c;
                b.FlatAppearance.BorderColor = xColorBgSel;
            }
        }

        /// <summary>
        /// Uses curve colour 2 as the background, which is green under every scheme.
        /// </summary>
        public void ApplySel2To(Control c)
        {
            // The border is also set to this background, so it vanishes into the fill as in
            // ApplySelTo.
            c.BackColor = xColorsCurves[2];
            c.ForeColor = xColorTextSel;
            if (c is Button)
            {
                Button b = (Button)c;
                b.FlatAppearance.BorderColor = c.BackColor;
            }
        }
    }

    /// <summary>
    /// One color per graph kind. The fields are filled only by CColorTable.SetColorsForScheme,
    /// where several are copies of colorSignal or colorReference.
    /// </summary>
    public struct XMainColors
    {
        public Color colorSignal;
        public Color colorReference;
        public Color colorSpectrum;
        public Color colorSpecReference;
        public Color colorIR;
        public Color colorETC;
        public Color colorSchroeder;
        public Color colorTFMag;
        public Color colorTFPhase;
        public Color colorRT;
        public Color colorSTI;
        public Color colorMTI;
        public Color colorCoherence;
        public Color colorIRStab;
        public Color colorNC;
        public Color colorNCRefCurve;
        public Color colorIRWindow;
    }

    /// <summary>
    /// A pair for one overlay curve. In both palettes of SetColorsForScheme, colorSec is a lighter
    /// shade of colorMain.
    /// </summary>
    public struct XOverlayColors
    {
        public Color colorMain;
        public Color colorSec;
    }
}
