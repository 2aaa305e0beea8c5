using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace SCTLParamView
{
    public partial class FormOpenNIC : System.Windows.Forms.Form
    {
        // Current Interface to use
        public string m_strPcapInterfaceName { get; set; }
        // NIC Description to find
        public string m_strNIC_Selected { get; set; }
        // Selected IP Address
        public string m_strIPAddrSelected { get; set; }
        // Name and IP address of network interface (Tuple: Details, Name, ID, IP Address)
        List<Tuple<string, string, string, string>> m_lstInterfaces;
        // Settings file holding the last selected NIC
        public Utilities.IniFile m_IniFile = null;

        public FormOpenNIC(Utilities.IniFile tIniFile)
        {
            InitializeComponent();
            m_IniFile = tIniFile;
            m_strPcapInterfaceName = "";
            m_strNIC_Selected = "";
            m_strIPAddrSelected = "";
            // List of network interfaces and their associated name, ID, and IP addresses
            collectNetworkInterfaces();
        }
        #region "Static Methods"
        // List of available interfaces
        public static List<Tuple<string, string, string, string>> getAvailableInterfaces()
        {
            List<Tuple<string, string, string, string>> tInterfaces = new List<Tuple<string, string, string, string>>();

            // These interfaces have a name, Id, and IP address.
            NetworkInterface[] netInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface ni in netInterfaces)
            {
                // Keeps only adapters that are up, can send, support multicast and are not
                // loopback.
                if (ni.IsReceiveOnly || !ni.SupportsMulticast || ni.OperationalStatus != OperationalStatus.Up ||
                       ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                { continue; }

                var lstIPAddresses = from unicastAddress in ni.GetIPProperties().UnicastAddresses where unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork select unicastAddress;

                foreach (UnicastIPAddressInformation address in lstIPAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // An adapter with several IPv4 addresses adds one entry per address, all
                        // with the same Description. The combo box lists them in this order, so
                        // the lookups below go by the selected index.
                        tInterfaces.Add(new Tuple<string, string, string, string>(ni.Description, ni.Name, ni.Id, address.Address.ToString()));
                    }
                }
            }

            return tInterfaces;
        }
        #endregion
        #region "Private Methods"

        // Find all network interfaces to use for this program
        private void collectNetworkInterfaces()
        {
            m_lstInterfaces = getAvailableInterfaces();

            // With no adapters the list stays empty and nothing is selected, so both boxes stay
            // blank.
            if (m_lstInterfaces.Count > 0)
            {
                foreach (Tuple<string, string, string, string> tCurrentInterface in m_lstInterfaces)
                {
                    cboNICs.Items.Add(tCurrentInterface.Item1);
                }
                // Always default to the first item
                cboNICs.SelectedIndex = 0;

                // Select the one from the previous time, if it is still available.
                string strNICSelected = m_IniFile.GetString("CMIF", "NIC", "3Com 3C905C-TX-M");
                for (int i = 0; i < cboNICs.Items.Count; i++)
                {
                    // This is an exact, case-sensitive match on Description. A stored name that is
                    // no longer present leaves the first item selected.
                    if (strNICSelected == (string)cboNICs.Items[i])
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged, which fills the name
                        // and address boxes.
                        cboNICs.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void btnOpenNIC_Click(object sender, EventArgs e)
        {
            // If no entry matches, for example when the list is empty, the interface name and IP
            // stay empty from the constructor. The settings file is still written with this text.
            m_strNIC_Selected = Convert.ToString(cboNICs.Text);
            // Find index of the Network Interface
            int iIndex = 0;
            foreach (Tuple<string, string, string, string> tCurrentInterface in m_lstInterfaces)
            {
                if (iIndex == cboNICs.SelectedIndex)
                {
                    // The capture device name is the fixed prefix plus the adapter Id, for example
                    // "\Device\NPF_" followed by the Id.
                    m_strPcapInterfaceName = (@"\Device\NPF_" + m_lstInterfaces[iIndex].Item3);
                    // You need to open the IP address that is bound to this interface.
                    m_strIPAddrSelected = m_lstInterfaces[iIndex].Item4;
                    break;
                }
                iIndex++;
            }
            // Save it to the INI file
            m_IniFile.WriteValue("CMIF", "NIC", m_strNIC_Selected);
        }

        // Clear the selection.
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Empty strings tell the caller that no adapter was chosen.
            m_strPcapInterfaceName = "";
            m_strNIC_Selected = "";
            m_strIPAddrSelected = "";
        }

        private void cboNICs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so a text with no match leaves no stale values.
            textBoxNIC.Text = "";
            textBoxIpAddress.Text = "";

            int iIndex = 0;
            foreach (Tuple<string, string, string, string> tCurrentInterface in m_lstInterfaces)
            {
                if (iIndex == cboNICs.SelectedIndex)
                {
                    textBoxNIC.Text = m_lstInterfaces[iIndex].Item2;
                    textBoxIpAddress.Text = m_lstInterfaces[iIndex].Item4;
                    break;
                }
                iIndex++;
            }
        }
        #endregion
    }

}
