using System.ComponentModel;
using System.Net;
using System.Windows.Forms;

namespace ABCC_Config
{
    /// <summary>
    /// An edit box for a dotted IPv4 address. IPAddress reads the text, 0.0.0.0 when it is no
    /// address.
    /// </summary>
    public class IPAddressCtrl : TextBox
    {
        public IPAddressCtrl(IContainer container)
        {
            container.Add(this);
        }

        public IPAddress IPAddress
        {
            get
            {
                IPAddress ip;
                return IPAddress.TryParse(Text, out ip) ? ip : IPAddress.Any;
            }
            set { Text = value.ToString(); }
        }
    }
}
