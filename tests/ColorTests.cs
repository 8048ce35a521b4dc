/*
 * xUnit tests that fix the colour values of CColorTable and CColorScheme, and check how
 * CColorScheme sets them on WinForms controls and tool strip items. Some asserts compare ToArgb
 * values and others compare Color values directly. This matters because Color equality also
 * compares the name: Color.Black and Color.FromArgb(0, 0, 0) share an ARGB value but are not
 * equal. Where a Color is compared directly, the code must therefore store that exact named or
 * system colour. Most tests build their controls inside Ui.Show and apply a scheme through the
 * form so nested children are included.
 */
using System.Drawing;
using System.Windows.Forms;
using Dotnetrix.Controls;
using MELVOLIN.Controls;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;
using STColors;
using Xunit;
using Schemes = STColors.CColorScheme.EColorSchemes;

namespace Tests
{
	public class ColorTests
	{
		/// <summary>
		/// Returns the ARGB value of an opaque colour. For example, Argb(170, 0, 0) is 0xFFAA0000
		/// as an int.
		/// </summary>
		static int Argb(int r, int g, int b)
		{
			return Color.FromArgb(r, g, b).ToArgb();
		}

		[Fact]
		public void ColorTableFillsTheDarkPaletteForWhiteOnBlackAndTheLightOneOtherwise()
		{
			CColorTable table = new CColorTable();
			table.SetColorsForScheme(Schemes.eWhiteOnBlack);
			Assert.Equal(Argb(0xFF, 0xFF, 0x00), table.xMainColors.colorSignal.ToArgb());
			Assert.Equal(Argb(0xFF, 0x00, 0x00), table.xMainColors.colorMTI.ToArgb());
			Assert.Equal(Argb(0x00, 0xFF, 0x00), table.xaOverlayColors[0].colorMain.ToArgb());
			Assert.Equal(Argb(0xBB, 0xEE, 0x88), table.xaOverlayColors[7].colorSec.ToArgb());
			Assert.Equal(Argb(0xFF, 0xEE, 0xFF), table.xaNCColors[7].ToArgb());
			Assert.Equal(Argb(0x8F, 0xFF, 0x8F), table.xaOtherColors[2].ToArgb());
			// For this scheme xaOtherColors[3] must stay Color.Empty.
			Assert.Equal(Color.Empty, table.xaOtherColors[3]);

			// Black on white and dull grey must both fill the same light palette.
			foreach (Schemes light in new[] { Schemes.eBlackOnWhite, Schemes.eDullGrey })
			{
				// The same table is reused, so each call must overwrite the values left by the
				// previous scheme.
				table.SetColorsForScheme(light);
				Assert.Equal(Argb(0xFF, 0x00, 0x00), table.xMainColors.colorSignal.ToArgb());
				Assert.Equal(Argb(0x00, 0x00, 0xFF), table.xMainColors.colorMTI.ToArgb());
				Assert.Equal(Argb(0x00, 0x88, 0x00), table.xaOverlayColors[0].colorMain.ToArgb());
				Assert.Equal(Argb(0xFF, 0x77, 0x00), table.xaOverlayColors[7].colorSec.ToArgb());
				Assert.Equal(Argb(0xDD, 0xBB, 0xDD), table.xaNCColors[7].ToArgb());
			}
		}

		[Fact]
		public void ColorSchemeSetsEachOfTheThreeSchemes()
		{
			CColorScheme scheme = new CColorScheme();
			// Before any SetScheme, a new scheme reports black on white and holds its colours.
			Assert.Equal(Schemes.eBlackOnWhite, scheme.GetScheme());
			Assert.Equal(Color.White, scheme.xColorBg);
			Assert.Equal(Color.Black, scheme.xColorText);
			Assert.Equal(Color.White, scheme.xColorGraphBg);
			Assert.Equal(Color.Green, scheme.xColorsCurves[2]);
			Assert.Equal(Color.Black, scheme.xColorAxisLabels);

			scheme.SetScheme(Schemes.eWhiteOnBlack);
			Assert.Equal(Schemes.eWhiteOnBlack, scheme.GetScheme());
			// The background is compared by ARGB, so both a named black and FromArgb(0, 0, 0)
			// pass.
			Assert.Equal(Argb(0, 0, 0), scheme.xColorBg.ToArgb());
			Assert.Equal(Color.White, scheme.xColorText);
			Assert.Equal(Argb(170, 0, 0), scheme.xColorBgSel.ToArgb());
			Assert.Equal(Color.Cyan, scheme.xColorsCurves[8]);
			// The alternate grid colour is LightGray at alpha 128, about half transparent, and
			// must match as a Color value.
			Assert.Equal(Color.FromArgb(128, Color.LightGray), scheme.xColorMainGridAlt);

			scheme.SetScheme(Schemes.eDullGrey);
			Assert.Equal(Schemes.eDullGrey, scheme.GetScheme());
			// Dull grey uses the system Control colour for the background but keeps a white graph
			// background.
			Assert.Equal(SystemColors.Control, scheme.xColorBg);
			Assert.Equal(Color.White, scheme.xColorGraphBg);
			Assert.Equal(Color.RosyBrown, scheme.xColorsCurves[6]);
			Assert.Equal(Color.Cyan, scheme.xColorsCurves[8]);

			// black on white sets its own graph colours over those of white on black
			scheme.SetScheme(Schemes.eWhiteOnBlack);
			// Switching back must restore DarkGray for the main grid, not keep the value set for
			// white on black.
			scheme.SetScheme(Schemes.eBlackOnWhite);
			Assert.Equal(Color.White, scheme.xColorBg);
			Assert.Equal(Color.White, scheme.xColorGraphBg);
			Assert.Equal(Color.DarkGray, scheme.xColorMainGrid);
		}

		[Fact]
		public void ApplyRegToColoursATabControlEXInsideAForm()
		{
			TabControlEX tabs = new TabControlEX();
			tabs.SetBounds(10, 10, 200, 100);
			Panel panel = new Panel();
			panel.SetBounds(0, 0, 300, 200);
			panel.Controls.Add(tabs);
			// The tab control is nested in a panel, so the scheme has to pass through the panel to
			// reach it. The label sits inside the second tab page, one level deeper still.
			using (Form form = Ui.Show(panel))
			{
				tabs.TabPages.Add("One");
				tabs.TabPages.Add("Two");
				System.Windows.Forms.Label inside = new System.Windows.Forms.Label();
				tabs.TabPages[1].Controls.Add(inside);

				CColorScheme scheme = new CColorScheme();
				scheme.SetScheme(Schemes.eWhiteOnBlack);
				scheme.ApplyRegTo(form);
				Assert.Equal(Color.FromArgb(128, Color.White), tabs.FlatBorderColor);
				Assert.Equal(Color.FromArgb(64, Color.White), tabs.SelectedTabColor);
				// The three tab colours are white at alpha 128, 64 and 42.
				Assert.Equal(Color.FromArgb(42, Color.White), tabs.TabColor);
				Assert.Equal(Color.White, inside.ForeColor);

				Bitmap bmp = Ui.Draw(tabs);
				// Each sample is taken 3 pixels in from a tab's top-left corner, off its border
				// line.
				Point one = tabs.GetTabRect(0).Location + new Size(3, 3), two = tabs.GetTabRect(1).Location + new Size(3, 3);
				// White at alpha 64 painted over black gives 255*64/255 = 64 per channel. The
				// unselected tab at alpha 42 gives 42.
				Assert.Equal(Argb(64, 64, 64), bmp.GetPixel(one.X, one.Y).ToArgb());
				Assert.Equal(Argb(42, 42, 42), bmp.GetPixel(two.X, two.Y).ToArgb());
			}
		}

		[Fact]
		public void ApplyRegToThemesEachKindOfControlAndRecurses()
		{
			Panel panel = new Panel();
			MELVOLIN.Controls.Button button = new MELVOLIN.Controls.Button();
			MELVOLIN.Controls.CheckBox pushLike = new MELVOLIN.Controls.CheckBox();
			pushLike.Appearance = Appearance.Button;
			CheckBoxReg check = new CheckBoxReg();
			ComboBox combo = new ComboBox();
			FlatComboBox flat = new FlatComboBox();
			FlatComboBox frameless = new FlatComboBox();
			frameless.HideFrame = true;
			MELVOLIN.Controls.TextBox text = new MELVOLIN.Controls.TextBox();
			MELVOLIN.Controls.ToolStrip tools = new MELVOLIN.Controls.ToolStrip();
			ToolStripButton toolButton = new ToolStripButton("B");
			tools.Items.Add(toolButton);
			MenuStrip menu = new MenuStrip();
			// file is a MELVOLIN item while recent and last are plain WinForms items. Last is two
			// levels down: inside recent, which is inside file.
			ToolStripMenuItem file = new MELVOLIN.Controls.ToolStripMenuItem(), recent = new ToolStripMenuItem(), last = new ToolStripMenuItem();
			ToolStripSeparator separator = new MELVOLIN.Controls.ToolStripSeparator();
			file.Text = "File";
			recent.Text = "Recent";
			last.Text = "Last";
			menu.Items.Add(file);
			file.DropDownItems.Add(recent);
			file.DropDownItems.Add(separator);
			recent.DropDownItems.Add(last);
			panel.Controls.AddRange(new Control[] { button, pushLike, check, combo, flat, frameless, text, tools, menu });
			using (Form form = Ui.Show(panel))
			{
				CColorScheme scheme = new CColorScheme();
				scheme.SetScheme(Schemes.eWhiteOnBlack);
				scheme.ApplyRegTo(form);
				foreach (Control c in panel.Controls)
				{
					Assert.Equal(Argb(0, 0, 0), c.BackColor.ToArgb());
					Assert.Equal(Color.White, c.ForeColor);
				}
				// The panel still holds its nine controls, so the loop above covered all of them.
				Assert.Equal(9, panel.Controls.Count);
				Assert.Equal(Color.White, toolButton.ForeColor);
				foreach (ToolStripItem i in new ToolStripItem[] { toolButton, file, recent, separator, last })
				{
					Assert.Equal(Argb(0, 0, 0), i.BackColor.ToArgb());
					Assert.Equal(Color.White, i.ForeColor);
				}
				// For white on black, CheckBoxReg must become Flat with a white border and a black
				// hover colour. The push-like CheckBox and the Button stay Standard, and both
				// combo boxes become Popup.
				Assert.Equal(FlatStyle.Flat, check.FlatStyle);
				Assert.Equal(Color.White, check.FlatAppearance.BorderColor);
				Assert.Equal(Argb(0, 0, 0), check.FlatAppearance.MouseOverBackColor.ToArgb());
				Assert.Equal(FlatStyle.Standard, pushLike.FlatStyle);
				Assert.Equal(FlatStyle.Popup, combo.FlatStyle);
				Assert.Equal(FlatStyle.Popup, flat.FlatStyle);
				Assert.Equal(FlatStyle.Standard, button.FlatStyle);
				Assert.Equal(Color.White, button.FlatAppearance.BorderColor);

				// dull grey keeps input fields white with black text, a frameless flat combo box aside
				scheme.SetScheme(Schemes.eDullGrey);
				// Applying dull grey over the white-on-black colours must replace them.
				scheme.ApplyRegTo(form);
				foreach (Control c in new Control[] { combo, flat, text })
				{
					Assert.Equal(Color.White, c.BackColor);
					Assert.Equal(Color.Black, c.ForeColor);
				}
				// The frameless combo box keeps the system Control background. The Button and the
				// nested menu item get system colours.
				Assert.Equal(SystemColors.Control, frameless.BackColor);
				Assert.Equal(Color.Black, frameless.ForeColor);
				Assert.Equal(SystemColors.Control, button.BackColor);
				Assert.Equal(SystemColors.ControlText, last.ForeColor);
			}
		}

		[Fact]
		public void ApplySelectionColoursToControlsAndToolStripButtons()
		{
			CColorScheme scheme = new CColorScheme();
			scheme.SetScheme(Schemes.eWhiteOnBlack);
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			ToolStripButton toolButton = new ToolStripButton();

			scheme.ApplySelTo(button);
			scheme.ApplySelTo(label);
			// For a Button, the selection colour sets both the background and the flat border.
			Assert.Equal(Argb(170, 0, 0), button.BackColor.ToArgb());
			Assert.Equal(Argb(170, 0, 0), button.FlatAppearance.BorderColor.ToArgb());
			Assert.Equal(Color.White, label.ForeColor);

			scheme.ApplySel2To(button);
			// ApplySel2To replaces the colours set by ApplySelTo and makes them green.
			Assert.Equal(Color.Green, button.BackColor);
			Assert.Equal(Color.Green, button.FlatAppearance.BorderColor);
			Assert.Equal(Color.White, button.ForeColor);

			scheme.ApplySelTo(toolButton);
			Assert.Equal(Argb(170, 0, 0), toolButton.BackColor.ToArgb());
			Assert.Equal(Color.White, toolButton.ForeColor);
			scheme.ApplyRegTo(toolButton);
			// ApplyRegTo after ApplySelTo puts back the regular background, so the last call
			// decides the colours.
			Assert.Equal(Argb(0, 0, 0), toolButton.BackColor.ToArgb());
		}
	}
}
