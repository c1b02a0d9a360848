using System.Drawing;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// The wait dialog shown during long jobs. ShowDialog shows it without waiting, so the job goes
    /// on behind it; HideDlg hides it again.
    /// </summary>
    public class WaitDialog : Form
    {
        private readonly Label m_Text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 100);
            Controls.Add(m_Text);
        }

        public void ChangeText(string text)
        {
            m_Text.Text = text;
        }

        public new void ShowDialog()
        {
            Show();
            Refresh();
        }

        public void HideDlg()
        {
            Hide();
        }
    }
}
