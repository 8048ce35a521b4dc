/*
 * Two designers hide properties from the property grid by removing their names from the dictionary
 * after the base filtering. The text-box designer also hides the image properties, and ButtonSpin
 * and RadioButton use RadioButtonDesigner.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

namespace MELVOLIN.Controls
{
	public class TextBoxDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		public TextBoxDesigner()
		{
		}

		protected override void PostFilterProperties(System.Collections.IDictionary Properties)
		{ 
			// Remove the Events
			Properties.Remove("AllowDrop");

			// Remove the Properties
			Properties.Remove("BackgroundImage");
			// Remove leaves the dictionary unchanged for names the control lacks, so one list can
			// serve several control types.
			Properties.Remove("ContextMenu");
			Properties.Remove("FlatStyle");
			Properties.Remove("Image");
			Properties.Remove("ImageAlign");
			Properties.Remove("ImageIndex");
			Properties.Remove("ImageList");
		}

	}
	public partial class RadioButtonDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		public RadioButtonDesigner()
		{
		}

		protected override void PostFilterProperties(System.Collections.IDictionary Properties)
		{ 
			// Remove the Events
			Properties.Remove("AllowDrop");

			// Remove the Properties
			Properties.Remove("BackgroundImage");
			Properties.Remove("ContextMenu");
			Properties.Remove("FlatStyle");
		}

	}
}
