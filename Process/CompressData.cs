using System;
using System.Drawing;
using System.Windows.Forms;

namespace Process
{
    /// <summary>
    /// The progress of a net dump's compression: under the dump's text, the file being added and the
    /// percent done. The dump thread calls it.
    /// </summary>
    public class CompressData : Dump
    {
        private readonly Label m_File = new Label { Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_Percent = new Label { Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.MiddleCenter };

        public CompressData(Form owner, string text)
            : base(owner, text)
        {
            StartPosition = FormStartPosition.Manual;
            Controls.Add(m_File);
            Controls.Add(m_Percent);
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

        public void UpdateProgress(string fileName, string percent)
        {
            OnUI(() => { m_File.Text = fileName; m_Percent.Text = percent; });
        }
    }
}
