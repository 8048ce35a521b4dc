namespace MELVOLIN.Controls {
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
/// <summary>
/// Designer attached to ButtonLock; adds nothing to the ControlDesigner behaviour.
/// </summary>
public partial class RadioButtonDesigner : ControlDesigner {
}	
}
