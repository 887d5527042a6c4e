/*
 * Runs a whole synchronization on a BackgroundWorker. It fetches the service XML with the stored
 * credentials, runs each table's DoSynchro in a fixed order, merges their outgoing XML and sends
 * it back. Progress reaches the view through ProgressChanged. On completion a message is shown and
 * written to a file, and on success the application exits. The static globalChoice is the conflict
 * choice shared by all tables in a run.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.ComponentModel;
using System.ServiceModel;

namespace WelroTro.Controller
{
    class Manager
    {
        /// <summary>
        /// Being static, it is not reset between runs within the same process.
        /// </summary>
        public static PrioritaryChoice globalChoice;
        private Demar m_view;
        private string m_basePath;
        private ConfXML m_conf;
        private int m_progress;
        private BackgroundWorker m_backgroundWorker;

        //this function is an entry point, no need to use encrypted data anymore : unencrypted onw are passed there.
        public void DoSynchronisation(Demar view, string basePath, ConfXML conf)
        {
            m_view = view;
            m_basePath = basePath;
            m_conf = conf;
            m_progress = 0;

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.WorkerReportsProgress = true;
            m_backgroundWorker.DoWork += new DoWorkEventHandler(manager_DoWork);
            m_backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(manager_ProgressChanged);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(manager_RunWorkerCompleted);
            m_backgroundWorker.RunWorkerAsync();
        }

        private void manager_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only the length of this array is used. The loop index picks the Table subclass in
            // the switch below, so both must list the tables in the same order.
            string[] tabTableName = { "Prescripteur", "Organisme", "Complementaire", "Patient", "Ayant Droit" };

            BackgroundWorker worker = sender as BackgroundWorker;
            worker.ReportProgress(5);
            // The password goes through Crypt.Encode64 before being sent. A null result (the reply
            // failed its SHA-1 check) ends the work with an error, so nothing is synchronised.
            XElement soapXML = XMLSoap.getXMLSoap(m_conf.Getlogin(), Crypt.Encode64(m_conf.GetMdp()));
            if (soapXML == null)
                throw new Exception("Erreur d'intégrité des données reçues");
            int progress = 25;
            worker.ReportProgress(progress);
            XElement toReturn = new XElement("Synchronisation");
            for (int i = 0; i < tabTableName.Length; i++)
            {
                Table table = null;
                switch (i)
                {
                    case 0: table = new Prescripteur(); break;
                    case 1: table = new Organisme(); break;
                    case 2: table = new Complementaire(); break;
                    case 3: table = new Patient(); break;
                    case 4: table = new AyantDroit(); break;
                    default: break;
                }
                if (table != null)
                {
                    XElement XMLReturn = table.DoSynchro(soapXML, m_basePath);
                    if (XMLReturn != null)
                    {
                        toReturn = Tools.mergeXML(toReturn, XMLReturn);
                        // Each table's step is added to the last value this worker reported.
                        worker.ReportProgress(progress += 5);
                    }
                }
            }
            worker.ReportProgress(50);
            XMLSoap.setXMLSoap(worker, m_conf.Getlogin(), Crypt.Encode64(m_conf.GetMdp()), toReturn);
        }

        private void manager_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            m_progress = e.ProgressPercentage;
            m_view.setProgressBarValue(m_progress);
        }

        private void manager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exceptions thrown in DoWork arrive here, including those from DoSynchro and from the
            // final send. An invalid user or password clears the saved password, so the user must
            // enter it again. INVALID_XSD replaces the service text with a data format message.
            // Other faults show the service message, and any other error shows the generic one.
            if (e.Error != null)
            {
                string clientMessage = "Une erreur non répertoriée est survenue. Merci de contacter votre support technique.";
                if (e.Error is FaultException)
                {
                    FaultException fault = (FaultException) e.Error;
                    clientMessage = e.Error.Message;

                    switch (fault.Code.Name)
                    {
                        case "INVALID_USER":
                        case "INVALID_PASSWORD":
                            m_conf.SetMdp("");
                            m_conf.SetConf(m_conf.Getlogin(), ""); 
                            break;
                        case "INVALID_XSD":
                            clientMessage = "Erreur de format des données. Merci de contacter votre support technique.";
                            break;
                    }
                }
                
                ShowReturnMessage(clientMessage, e.Error.Message);
                return;
            }

            ShowReturnMessage("Synchronisation terminée avec succès !");
            m_view.setProgressBarValue(m_progress);
            // Success closes the whole application, so no further runs happen in this process.
            Application.Exit();
        }

        /// <summary>
        /// Re-enables the button so the user can start again. The file keeps the technical text
        /// when one is given, otherwise the message shown. A failed write is ignored.
        /// </summary>
        private void ShowReturnMessage(string content, string log = "")
        {
            MessageBox.Show(content);
            m_view.SetButtonEnabled(true);

            try
            {
                System.IO.File.WriteAllText("welrotro_last_return.txt", log != "" ? log : content);
            }
            catch (Exception)
            {
            }
        }
    }
}
