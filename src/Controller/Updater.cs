/*
 * Checks a remote version file against the installed version and, if they differ and the user
 * agrees, installs the new version's files and restarts the application; otherwise it hands
 * control back to the form to start synchronisation. DoUpdate resets the shared state. BeginUpdate
 * then downloads the file list for the new version, and a single WebClient fetches each listed
 * file asynchronously, one at a time. Each completion event swaps the downloaded file into place,
 * keeping a .bak copy, and then starts the next download. The server version is saved only after
 * every file has been swapped; any failure is reported through the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Net;
using System.Xml.Linq;
using System.IO;

using System.Text.RegularExpressions;

using System.Windows.Forms;
 
namespace WelroTro.Controller
{
    class Updater
    {
        /// <summary>
        /// Every URL is built by appending a relative path to this value, for example base +
        /// "actual_version.html".
        /// </summary>
        readonly string m_baseUrl = Properties.Settings.Default.UpdateBaseUrl;
        const string m_versionFile = "actual_version.html";
        const string m_downloadFolder = "download/";
        const string m_filesXml = "files.xml";

        /// <summary>
        /// Holds "0.0.0" until the server answers. It names the download subfolder and is written
        /// to the settings once the update succeeds.
        /// </summary>
        string m_nextVersion;
        /// <summary>
        /// Index into m_indexedFileElements of the file now downloading; only the completion
        /// handler advances it.
        /// </summary>
        int m_currentIndex;
        IList<XElement> m_indexedFileElements;
        Demar m_demarForm;

        WebClient m_webClient;       


        /// <summary>
        /// Returns once the version check is done or the first asynchronous download has started;
        /// the rest of the update runs in the WebClient event handlers.
        /// </summary>
        public void DoUpdate(Demar demarForm)
        {
            m_demarForm = demarForm;
            m_webClient = new WebClient();
            m_nextVersion = "0.0.0";
            m_currentIndex = 0;
            m_indexedFileElements = null;
            BeginUpdate();
        }

        void BeginUpdate()
        {
            try
            {
                // Short-circuit evaluation means the dialog appears only when the versions differ.
                // Exceptions from building the file list land in the catch block, and
                // synchronisation is then not launched.
                if (CheckIfNeedUpdate() && AskUserForUpdate())
                {
                    StartUpdate();
                    return;
                }
            } catch (Exception) {
                UpdateFailed();
                return;
            }
            // Reached when no update is needed or the user declined.
            m_demarForm.LaunchSynchro();
        }

        bool CheckIfNeedUpdate()
        {
            try
            {
                // Any network or parse error yields false, so synchronisation goes ahead without
                // updating.
                string html = m_webClient.DownloadString(m_baseUrl + m_versionFile);
                Match match = Regex.Match(html, "([0-9]+.[0-9]+.[0-9]+)");
                if (match == null || !match.Success)
                    return false;
                m_nextVersion = match.Groups[1].ToString();
                // This is a plain string comparison, so any difference, including a lower server
                // version, counts as an update.
                return m_nextVersion != Properties.Settings.Default.Version;
            }
            catch (Exception)
            {
                return false;
            }
        }

	 bool AskUserForUpdate()
	 {
        	DialogResult dialogResult =
            		System.Windows.Forms.MessageBox.Show("Une mise à jour est disponible, souhaitez-vous que celle-ci s'installe automatiquement ?", "Mise à Jour",
                                                            System.Windows.Forms.MessageBoxButtons.YesNo);
        	return (dialogResult == System.Windows.Forms.DialogResult.Yes);
	 }

        void StartUpdate()
        {
            // This must run before the first download because it fills the file list; a failure
            // throws to BeginUpdate.
            GetFilesXml();

            // The handlers are attached once, to the client created in DoUpdate.
            m_webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(update_DownloadedFileCompleted);
            m_webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(update_DownloadProgressChanged);

            StartNextDownload();
        }

        void GetFilesXml()
        {
            try
            {
                WebClient wc = new WebClient();
                // For example base + "download/" + "1.4.2" + "/files.xml".
                string downloadLocation = m_baseUrl + m_downloadFolder + m_nextVersion + "/" + m_filesXml;
                string xmlString = wc.DownloadString(downloadLocation);
                XElement xml = XElement.Parse(xmlString);
                // Each child element describes one file and needs "Nom" and "Chemin" children. An
                // empty list makes the first index access throw, which BeginUpdate reports as a
                // failure.
                m_indexedFileElements = xml.Elements().ToList();
            } catch (Exception) {
                throw new Exception("Erreur lors de la mise à jour");
            }
        }

        void StartNextDownload()
        {
            string localName = m_indexedFileElements[m_currentIndex].Element("Nom").Value;
            string downloadLocation = m_baseUrl + m_downloadFolder + m_nextVersion + "/" + localName;
            // The file goes to the working directory as name + ".dl", so the live file stays
            // untouched until ProcessFile.
            m_webClient.DownloadFileAsync(new Uri(downloadLocation), localName + ".dl");
        }

        void update_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn, totalBytes, percentage;
            bytesIn = e.BytesReceived;
            totalBytes = e.TotalBytesToReceive;
            // For example, 512 of 2048 bytes received gives 25; values outside 0..100 are dropped
            // by setProgressBarValue.
            percentage = bytesIn / totalBytes * 100;
            
            m_demarForm.setProgressBarValue((int)percentage);
        }

        void update_DownloadedFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // a failed download or switch stops the update before the new version is saved
            if (e.Error != null || !ProcessFile())
            {
                UpdateFailed();
                return;
            }

            // The index is pre-incremented, so after the last file it equals Count and the update
            // finishes.
            if (++m_currentIndex >= m_indexedFileElements.Count)
            {
                UpdateFinished();
                return;
            }
            StartNextDownload();
        }

        bool ProcessFile()
        {
            string localName = m_indexedFileElements[m_currentIndex].Element("Nom").Value;
            string localPath = m_indexedFileElements[m_currentIndex].Element("Chemin").Value;
            // Path and name are joined with no separator added, for example "lib\" + "a.dll".
            string localFile = localPath + localName;

            // remove previous backup
            try { if (File.Exists(localFile)) { File.Delete(localFile + ".bak"); } } catch (Exception) { }

            // backup local file
            try { File.Move(localFile, localFile + ".bak"); } catch (Exception) { }

            // switch old file with new one
            try { File.Move(localName + ".dl", localFile); }
            catch (Exception) { 
                // rollback on error
                try { File.Move(localFile + ".bak", localFile); }  catch (Exception) { }
                // Only a failed move of the downloaded file returns false. Errors while deleting
                // the old backup or renaming the current file are ignored.
                return false;
            }
            return true;
        }

        void UpdateFailed()
        {
            MessageBox.Show("Une erreur a eu lieu lors de la mise à jour. Merci de contacter votre support technique.");
            m_demarForm.SetButtonEnabled(true);
        }

        void UpdateFinished()
        {
            MessageBox.Show("La mise à jour s'est terminée avec succès ! L'application va maintenant re-démarrer afin de l'appliquer.");
            
            // save new app version
            Properties.Settings.Default.Version = m_nextVersion;
            // The new version is persisted before the restart, so the next launch compares against
            // it.
            Properties.Settings.Default.Save();

            // restart
            System.Windows.Forms.Application.Restart();
            return;
        }
    }
}
