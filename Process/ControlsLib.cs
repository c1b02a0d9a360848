using System;
using System.Linq;
using System.Windows.Forms;

namespace ControlsLib
{
    public class GlobalFunctions
    {
        public static Form m_MainForm = null;
        public static ScreenForm ActivePage = null;
        public static Control ActivePopup = null;

        /// <summary>
        /// Clears the historical trend boxes of the pages after their data was cleared. This runtime's
        /// pages have no trend box control, so there is none to clear.
        /// </summary>
        public static void ClearAllHistoricalTrendBox()
        {
        }
    }

    /// <summary>
    /// A screen page of the panel, shown inside the main form. pNo is its number; making it Active
    /// shows it in front and raises PageActive, unless page activation events are being skipped.
    /// </summary>
    public class ScreenForm : Form
    {
        public int pNo;
        private bool m_Active;
        public event EventHandler PageActive;

        public ScreenForm()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
        }

        public bool Active
        {
            get { return m_Active; }
            set
            {
                m_Active = value;
                Visible = value;
                if (!value) return;
                BringToFront();
                if (!DataStore.GlobalFunctions.SkipPageActiveEvent && PageActive != null) PageActive(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The panel's title bar. With m_MenuBt its menu button lists the pages of the main form.
    /// </summary>
    public class TitleBarCtrl : Panel
    {
        public bool m_MenuBt = false;
        private readonly Button m_Menu = new Button { Text = "Menu", Dock = DockStyle.Right, Visible = false };
        private readonly ContextMenuStrip m_SubMenu = new ContextMenuStrip();

        public TitleBarCtrl()
        {
            Dock = DockStyle.Top;
            Height = 32;
            Controls.Add(m_Menu);
            m_Menu.Click += (s, e) => m_SubMenu.Show(m_Menu, 0, m_Menu.Height);
        }

        public void AddSubMenuItem()
        {
            foreach (ScreenForm page in GlobalFunctions.m_MainForm.Controls.OfType<ScreenForm>().OrderBy(p => p.pNo))
                m_SubMenu.Items.Add(page.Text, null, (s, e) =>
                {
                    if (GlobalFunctions.ActivePage != null) GlobalFunctions.ActivePage.Active = false;
                    GlobalFunctions.ActivePage = page;
                    page.Active = true;
                });
            m_Menu.Visible = true;
        }
    }
}
