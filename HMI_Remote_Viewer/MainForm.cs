using System.Windows.Forms;

namespace HMI_Remote_Viewer
{
    /// <summary>
    /// The viewer's main window.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm(string title)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(800, 600);
        }
    }
}
