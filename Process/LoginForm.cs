/*
 * Shows a fixed-size dialog with a drop-down of the users in GlobalFunctions.Users and an OK
 * button. Once a user is chosen, OK calls core.CloseLoginForm and then closes this dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using DataStore;

namespace Process
{
    /// <summary>
    /// Lists the panel's users; OK logs the chosen one in through Core.CloseLoginForm.
    /// </summary>
    public class LoginForm : Form
    {
        public ComboBox vUserName = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public LoginForm(Core core)
        {
            Text = "Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 80);
            foreach (TUser user in GlobalFunctions.Users) vUserName.Items.Add(user.m_User);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                // SelectedIndex stays -1 while nothing is chosen, so an empty user list or an
                // unchosen entry keeps the dialog open and skips CloseLoginForm.
                if (vUserName.SelectedIndex < 0) return;
                core.CloseLoginForm();
                Close();
            };
            Controls.Add(vUserName);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
