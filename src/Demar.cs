/*
 * Main form. It lists bases from the data set in a combo box, and its sync button gathers
 * credentials, disables itself and runs Updater. Updater either calls LaunchSynchro or, on
 * failure, re-enables the button through SetButtonEnabled. LaunchSynchro resolves the database
 * path and hands it with the configuration to Manager. Updater also drives the progress bar
 * through setProgressBarValue.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using WelroTro.Controller;


namespace WelroTro
{
    public partial class Demar : Form
    {
        /// <summary>
        /// Set from the combo's selected value in BtnSync_Click, and read later by LaunchSynchro,
        /// which may rewrite it.
        /// </summary>
        string m_basePath;
        ConfXML m_conf;

        public Demar()
        {
            InitializeComponent();
        }

        private void Demar_Load(object sender, EventArgs e)
        {
            this.Version.Text = Properties.Settings.Default.Version;
            this.taxisTableAdapter.Fill(this.parametresDataSet.Taxis);

            // The displayed text is the NomTaxi column and SelectedValue is the Chemin column, so
            // the selection yields a path.
            this.CmbBase.DataSource = this.parametresDataSet.Taxis;
            this.CmbBase.DisplayMember = "NomTaxi";
            this.CmbBase.ValueMember = "Chemin";
        }

        public void setProgressBarValue(int val)
        {
            // Values outside 0..100 are ignored; the bar keeps its designer range, and
            // ProgressBar.Value throws outside that range.
            if (val < 0 || val > 100)
                return;
            progressBar1.Value = val;
        }

        public void SetButtonEnabled(bool enable)
        {
            BtnSync.Enabled = enable;
        }

        private void BtnSync_Click(object sender, EventArgs e)
        {
            // Try Update
            m_basePath = this.CmbBase.SelectedValue as string;
            if (string.IsNullOrEmpty(m_basePath))
                return;

            // Get Config
            m_conf = new ConfXML(CmbBase.Text);
            
            if (m_conf.Getlogin() == "" || m_conf.GetMdp() == "")
            {
                view.login newlogin = new view.login();
                if (newlogin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Only a ticked remember option stores the values through SetConf. Setlogin
                    // and SetMdp apply them to m_conf for this run either way.
                    if (newlogin.Sesouvenir)
                        m_conf.SetConf(newlogin.LoginValue, newlogin.MdpValue);
                    m_conf.Setlogin(newlogin.LoginValue);
                    m_conf.SetMdp(newlogin.MdpValue);
                }
                else
                {
                    MessageBox.Show("Opération annulée");
                    return;
                }
            }

            // Checked again because the dialog can return OK with empty fields.
            if (m_conf.Getlogin() == "" || m_conf.GetMdp() == "")
            {
                MessageBox.Show("Identifiant ou Mot de passe invalide");
                return;
            }

            // Only Updater re-enables the button, through SetButtonEnabled after a failure.
            BtnSync.Enabled = false;
            labelAction.Text = "Mise à jour";
            Updater updater = new Updater();
            updater.DoUpdate(this);
        }

        public void LaunchSynchro()
        {
            // set basePath accordingly to the version of windows (win7 fix)
            if (m_basePath.ToUpper().Contains("PROGRAM FILES"))
            {
                // Takes the last path segment, for example "...\base.mdb" gives "base.mdb". That
                // file is sought in the VirtualStore folder first, then in the fixed folder; if
                // neither has it, the path is left unchanged.
                string fileName = m_basePath.Split(new char[] { '\\' }).Last();
                string ssPath = @"C:\Program Files\DRASALIX TAXI";
                string BDDLocalVirtualStore = 
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) 
                    + @"\VirtualStore\Program Files\DRASALIX TAXI";
                if (System.IO.File.Exists(BDDLocalVirtualStore + @"\" + fileName))
                    m_basePath = BDDLocalVirtualStore + @"\" + fileName;
                else if (System.IO.File.Exists(ssPath + @"\" + fileName))
                    m_basePath = ssPath + @"\" + fileName;
            }

            // launch synchro
            labelAction.Text = "Synchronisation";
            Manager manager = new Manager();
            manager.DoSynchronisation(this, m_basePath, m_conf);
        }
    }
}
