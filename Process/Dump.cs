using System;
using System.Drawing;
using System.Windows.Forms;

namespace Process
{
    /// <summary>
    /// Shown while the PC fetches a net dump's archive; any thread may show or hide it, and each call
    /// runs on the thread that made the dialog.
    /// </summary>
    public class Dump : Form
    {
        protected readonly Form m_Owner;

        public Dump(Form owner, string text)
        {
            m_Owner = owner;
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 80);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            CreateHandle();
        }

        protected void OnUI(Action action)
        {
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        public void ShowUI()
        {
            OnUI(() => Show(m_Owner));
        }

        public void HideUI()
        {
            OnUI(Hide);
        }
    }
}
