using System.Windows.Forms;

namespace IMLibrary.Controls.ExControls
{
    /// <summary>
    /// Radio button of the client's forms.
    /// </summary>
    public class RadioButtonEx : RadioButton
    {
    }
}
