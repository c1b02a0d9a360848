using System;
using System.Drawing;
using System.Windows.Forms;

namespace Process
{
    /// <summary>
    /// The progress of a net dump's compression: the file being added and the percent done. The dump
    /// thread calls it; each call runs on the thread that made the dialog.
    /// </summary>
    public class CompressData : Form
    {
        private readonly Form m_Owner;
        private readonly Label m_File = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_Percent = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };

        public CompressData(Form owner, string text)
        {
            m_Owner = owner;
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Controls.Add(m_Percent);
            Controls.Add(m_File);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter });
            CreateHandle();
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        /// <summary>Takes half the owner's width, centred over it.</summary>
        public void UI_Resize()
        {
            Size = new Size(Math.Max(m_Owner.Width / 2, 300), 160);
            Location = new Point(m_Owner.Left + (m_Owner.Width - Width) / 2, m_Owner.Top + (m_Owner.Height - Height) / 2);
        }

        public void UI_Init()
        {
            OnUI(() => { m_File.Text = ""; m_Percent.Text = "0 %"; });
        }

        public void ShowUI()
        {
            OnUI(() => Show(m_Owner));
        }

        public void UpdateProgress(string fileName, string percent)
        {
            OnUI(() => { m_File.Text = fileName; m_Percent.Text = percent; });
        }

        public void HideUI()
        {
            OnUI(Hide);
        }
    }
}
