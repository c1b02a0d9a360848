/*
 * Builds a fixed dialog that shows the caption and centres the text above a row of buttons laid
 * out right to left. Pressing the first button returns OK as the dialog result, and pressing the
 * second returns Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Process
{
    /// <summary>
    /// The panel's message box: the text over one or two buttons (an empty second text leaves it out).
    /// </summary>
    public class nMessageBox : Form
    {
        public nMessageBox(string text, string caption, string button1, string button2, Form owner)
        {
            Text = caption;
            Owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 140);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            Button first = new Button { Text = button1, DialogResult = DialogResult.OK };
            buttons.Controls.Add(first);
            // The test is an exact match on "", so a null second text still adds a button. The
            // button row flows right to left, which puts the first button rightmost.
            if (button2 != "") buttons.Controls.Add(new Button { Text = button2, DialogResult = DialogResult.Cancel });
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(buttons);
            AcceptButton = first;
        }
    }
}
