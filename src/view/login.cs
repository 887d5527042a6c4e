/*
 * Shows the identifier, password and remember-me fields to the caller, which reads them after OK
 * or Annuler closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace WelroTro.view
{
    public partial class login : Form
    {
        public string LoginValue { get { return textLogin.Text; } }
        public string MdpValue { get { return textMdp.Text; } }
        public bool Sesouvenir { get { return checkSesouvenir.Checked; } }

        public login()
        {
            InitializeComponent();
        }
    }
}
