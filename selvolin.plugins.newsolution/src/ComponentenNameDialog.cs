/*
 * Asks for a component name in a small fixed-border form with OK and Cancel buttons. The caller
 * reads ComponentName after the dialog closes, and the result of the button pressed tells which
 * one was chosen.
 */
using System.Windows.Forms;

namespace selvolin.plugins.newsolution
{
    class ComponentenNameDialog : Form
    {
        readonly TextBox nameBox = new TextBox { Left = 10, Top = 10, Width = 260 };

        internal ComponentenNameDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 110, Top = 40 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 195, Top = 40 };
            Text = "Component name";
            ClientSize = new System.Drawing.Size(280, 75);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.AddRange(new Control[] { nameBox, ok, cancel });
            // With these set, Enter clicks OK and Escape clicks Cancel, and either key closes the
            // dialog with that button's DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal string ComponentName
        {
            get { return nameBox.Text; }
        }
    }
}
