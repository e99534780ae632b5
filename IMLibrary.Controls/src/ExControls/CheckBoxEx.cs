using System.Windows.Forms;

namespace IMLibrary.Controls.ExControls
{
    /// <summary>
    /// Check box of the client's forms.
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
    }
}
