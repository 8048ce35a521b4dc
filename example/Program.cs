/*
 * Builds one window holding each MELVOLIN control, plus a tab control, a tool strip and a menu
 * strip, and wires a few of them to local delegates. It then applies a white-on-black colour
 * scheme to the whole form. A last label shows a colour from the matching colour table and the
 * text returned by RunSpl. Every control goes through Add, which sets bounds, puts the control in
 * its parent and only then assigns Text. Tool strip items follow the same order: each item is
 * added before its Text is set. iMyValue and cMyValue are shared by the two spin buttons'
 * delegates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELVOLIN.Controls;
using STColors;
using MELVETOR;

namespace Example
{
	/// <summary>
	/// One form holding each control of MELVOLIN.Controls, themed by a CColorScheme, with a CSpl run
	/// over a sine buffer. Every control is put on its parent before its Text is set.
	/// </summary>
	public class ExampleForm : Form
	{
		private int iMyValue;
		private MELVOLIN.Controls.Label cMyValue;

		/// <summary>
		/// Text is skipped when null, so those controls keep whatever caption they start with.
		/// Returning the control as T lets callers set more properties on the result directly, as
		/// with .Checked = true and .AutoEllipsis = true below.
		/// </summary>
		private T Add<T>(Control parent, T c, int x, int y, int w, int h, string text) where T : Control
		{
			c.SetBounds(x, y, w, h);
			parent.Controls.Add(c);
			if (text != null)
				c.Text = text;
			return c;
		}

		public ExampleForm()
		{
			Text = "MELVOLIN example";
			ClientSize = new Size(520, 330);

			Add(this, new MELVOLIN.Controls.Button(), 10, 35, 90, 30, "Button");
			ButtonLock cLock = Add(this, new ButtonLock(), 110, 35, 30, 30, null);
			// Each click reads the current lock state and writes back its negation, so the lock
			// flips once per click. The delegate captures cLock, the local that holds the added
			// control.
			cLock.Click += delegate { cLock.SetLocked(!cLock.GetLocked()); };

			cMyValue = Add(this, new MELVOLIN.Controls.Label(), 150, 35, 50, 30, "0");
			cMyValue.TextAlign = ContentAlignment.MiddleCenter;
			ButtonSpin cUp = Add(this, new ButtonSpin(), 200, 35, 20, 15, null);
			// Both spin delegates write the new value straight into cMyValue. The up button
			// pre-increments and the down button pre-decrements, so from 0 one up press shows 1
			// and a following down press shows 0 again.
			cUp.pfMyDoIncrementFunc = delegate { cMyValue.Text = (++iMyValue).ToString(); };
			ButtonSpin cDown = Add(this, new ButtonSpin(), 200, 50, 20, 15, null);
			// The lower button counts down because of the decrementing delegate set on the next
			// line, not because of DownButton. ButtonTests only ties DownButton to drawing the
			// arrow.
			cDown.DownButton = true;
			cDown.pfMyDoIncrementFunc = delegate { cMyValue.Text = (--iMyValue).ToString(); };

			MELVOLIN.Controls.CheckBox cCheck = Add(this, new MELVOLIN.Controls.CheckBox(), 230, 35, 90, 30, "Hold me");
			// CheckTests passes 50 as the last argument and sees the callback within a 250 pump
			// after a left press; here the value is 800. The callback renames the check box to
			// "Edited".
			cCheck.SetIsEditable(true, delegate(MELVOLIN.Controls.CheckBox c) { c.Text = "Edited"; }, 800);
			Add(this, new CheckBox2(), 330, 35, 20, 20, "");
			Add(this, new CheckBox3(), 360, 35, 90, 20, "CheckBox3");
			Add(this, new CheckBoxReg(), 360, 60, 100, 20, "CheckBoxReg").Checked = true;

			FlatComboBox cCombo = Add(this, new FlatComboBox(), 10, 75, 120, 21, null);
			cCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			cCombo.Items.AddRange(new object[] { "First", "Second" });
			cCombo.BackupText = "Choose";

			MELVOLIN.Controls.GroupBox cGroup = Add(this, new MELVOLIN.Controls.GroupBox(), 140, 75, 170, 80, "GroupBox (click)");
			// ControlTests expects a left click on the caption strip to fold the box only once
			// Collapsable is true. A second such click restores the full height.
			cGroup.Collapsable = true;
			Add(cGroup, new MELVOLIN.Controls.RadioButton(), 5, 22, 75, 25, "Radio").Checked = true;
			MELVOLIN.Controls.RadioButton cRadio = Add(cGroup, new MELVOLIN.Controls.RadioButton(), 85, 22, 75, 25, "Wide");
			cRadio.SetBorderWidth(1);
			Add(cGroup, new RadioButton2(), 5, 52, 100, 20, "RadioButton2");

			Add(this, new Label2(), 320, 85, 190, 20, "Label2 with a text too long to fit").AutoEllipsis = true;
			Add(this, new MELVOLIN.Controls.TextBox(), 320, 110, 90, 20, "TextBox");
			Add(this, new MELVOLIN.Controls.TextBox(), 420, 110, 90, 20, "Disabled").Enabled = false;

			MELVOLIN.Controls.ListView cList = Add(this, new MELVOLIN.Controls.ListView(), 10, 165, 200, 90, null);
			cList.BorderStyle = BorderStyle.FixedSingle;
			cList.CheckBoxes = true;
			cList.Columns.Add("Item", 180);
			cList.Items.AddRange(new ListViewItem[] { new ListViewItem("Alpha"), new ListViewItem("Beta"), new ListViewItem("Gamma") });
			cList.Items[1].Checked = true;

			// The content panel is 300 pixels tall inside a 90-pixel viewport, so 210 pixels can
			// be scrolled. The scroll bar moves the content only by setting cContent.Top.
			Panel cViewport = Add(this, new Panel(), 220, 165, 120, 90, null);
			Panel cContent = Add(cViewport, new Panel(), 0, 0, 120, 300, null);
			for (int i = 0; i < 10; i++)
				Add(cContent, new MELVOLIN.Controls.Label(), 2, i * 30, 110, 28, "Line " + i);
			VerticalScroll cScroll = Add(this, new VerticalScroll(), 342, 165, 9, 90, null);
			// This delegate must be set before SetClientDimensions, because ControlTests shows
			// that call passing a position to it at once. The positions passed are 0 or negative,
			// and they move the content upwards.
			cScroll.SetClientPosition = delegate(int iPixels) { cContent.Top = iPixels; };
			// The visible height comes first and the content height second: 90 and 300 here.
			cScroll.SetClientDimensions(cViewport.Height, cContent.Height);

			Dotnetrix.Controls.TabControlEX cTabs = Add(this, new Dotnetrix.Controls.TabControlEX(), 360, 165, 150, 90, null);
			cTabs.TabPages.Add("One");
			cTabs.TabPages.Add("Two");

			MELVOLIN.Controls.ToolStrip cTools = new MELVOLIN.Controls.ToolStrip();
			cTools.Dock = DockStyle.Bottom;
			Controls.Add(cTools);
			cTools.Items.Add(new MELVOLIN.Controls.ToolStripMenuItem());
			// The item is reached through the collection because the local instance is not kept;
			// it is the only item so far, so its index is 0.
			cTools.Items[0].Text = "Tool";
			cTools.Items.Add(new MELVOLIN.Controls.ToolStripSeparator());
			cTools.Items.Add(new ToolStripButton("Button"));

			MenuStrip cMenu = new MenuStrip();
			Controls.Add(cMenu);
			MELVOLIN.Controls.ToolStripMenuItem cFile = new MELVOLIN.Controls.ToolStripMenuItem();
			cMenu.Items.Add(cFile);
			cFile.Text = "&File";
			MELVOLIN.Controls.ToolStripMenuItem cOpen = new MELVOLIN.Controls.ToolStripMenuItem();
			cFile.DropDownItems.Add(cOpen);
			cOpen.Text = "&Open";
			// ShortcutKeys supplies the key binding, and ShortcutKeyDisplayString supplies the
			// text shown beside the item.
			cOpen.ShortcutKeys = Keys.Control | Keys.O;
			cOpen.ShortcutKeyDisplayString = "Ctrl+O";
			cFile.DropDownItems.Add(new MELVOLIN.Controls.ToolStripSeparator());
			MELVOLIN.Controls.ToolStripMenuItem cRecent = new MELVOLIN.Controls.ToolStripMenuItem();
			cFile.DropDownItems.Add(cRecent);
			cRecent.Text = "Recent";
			cRecent.Checked = true;
			cRecent.DropDownItems.Add(new MELVOLIN.Controls.ToolStripMenuItem());
			cRecent.DropDownItems[0].Text = "example.txt";

			CColorScheme cScheme = new CColorScheme();
			// SetScheme has to come before ApplyRegTo and ApplySelTo, which use the scheme's
			// colours.
			cScheme.SetScheme(CColorScheme.EColorSchemes.eWhiteOnBlack);
			cScheme.ApplyRegTo(this);
			// ApplySelTo runs after ApplyRegTo, so the check box keeps the selection colours.
			// ColorTests shows that a later ApplyRegTo puts the regular background back.
			cScheme.ApplySelTo(cCheck);

			CColorTable cTable = new CColorTable();
			// The table is filled from the scheme's enum value, not from the CColorScheme object.
			// It therefore matches whichever scheme is current at this call.
			cTable.SetColorsForScheme(cScheme.GetScheme());
			// ColorTests gives colorSignal as FF,FF,00 for white on black.
			Add(this, new MELVOLIN.Controls.Label(), 10, 265, 500, 20, "Signal colour " + cTable.xMainColors.colorSignal.Name + ", SPL meter: " + RunSpl());
			// The label was added last, so it is the final entry of Controls. It is added after
			// ApplyRegTo, so its fore colour comes only from this line.
			Controls[Controls.Count - 1].ForeColor = cTable.xMainColors.colorSignal;
		}

		/// <summary>
		/// Fills 480 samples of a 1000 Hz sine at 48000 Hz. That is 48 samples per period, so
		/// exactly 10 periods. The returned text reports only the sample count, not anything read
		/// back from the CSpl.
		/// </summary>
		private static unsafe string RunSpl()
		{
			float[] faBuf = new float[480];
			for (int i = 0; i < faBuf.Length; i++)
				faBuf[i] = (float)Math.Sin(2 * Math.PI * 1000 * i / 48000.0);
			using (CSpl cSpl = new CSpl())
			{
				cSpl.SetSampleRate(48000);
				// fixed pins faBuf so the pointer stays valid while Update runs. The pointer must
				// not be kept beyond this statement.
				fixed (float* pf = faBuf)
					cSpl.Update(pf, faBuf.Length, 0.5f);
				cSpl.ResetPeak();
			}
			return "updated with " + faBuf.Length + " samples";
		}

		/// <summary>
		/// WinForms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
