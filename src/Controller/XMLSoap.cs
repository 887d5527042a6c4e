/*
 * Exchanges synchronisation XML with the SOAP service through SynchronisationApiPortTypeClient,
 * with a SHA-1 trailer on each message in both directions. getXMLSoap downloads everything, checks
 * the trailer and parses the body. setXMLSoap splits a record list into batches of 100 under a
 * Synchronisation root and hands each batch to SendSoap, which appends the trailer and uploads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WelroTro.ServSync;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.IO;


namespace WelroTro.Controller
{
    /*
     * XMLSoap Class
     * Allows Get & Set data to API Soap
     */
    class XMLSoap
    {
        /*
         * Get XML from SOAP API
         */
        public static XElement getXMLSoap(string login, string passwordEncoded)
        {
            SynchronisationApiPortTypeClient servSync = new SynchronisationApiPortTypeClient();
            string xml = servSync.getWithStatut("YOUR_API_KEY", login, passwordEncoded, "ALL", false);
            // The response ends with a 40-character SHA-1 hex digest of the body. It is split off
            // and recomputed, the two are compared case-insensitively, and a mismatch returns
            // null. A response shorter than 40 characters makes Substring throw.
            string xmlSha1 = xml.Substring(xml.Length - 40);
            xml = xml.Substring(0, xml.Length - 40);

            string xmlTestSha1 = Crypt.sha1(xml);
            if (xmlSha1.ToUpper() != xmlTestSha1.ToUpper()) return null;//Erreur integrité xml reçu


            // Every & not starting amp;, apos;, quot;, lt; or gt; becomes &amp;, so bare
            // ampersands do not stop XElement.Load.
            string xmlAmpersandsEscaped = Regex.Replace(xml, "&(?!(amp|apos|quot|lt|gt);)", "&amp;");

            TextReader textReader = new StringReader(xmlAmpersandsEscaped);
            return XElement.Load(textReader);   
        }

        /*
         * Send XML to SOAP API
         */
        public static void setXMLSoap(BackgroundWorker worker, string login, string passwordEncoded, XElement xml)
        {
            // Moves records out of xml, which leaves the caller's element empty. Progress starts
            // at 50, and each full batch adds 50 divided by the number of full batches. For
            // example, 250 records give two batches reported as 75 and 100, and the last 50 are
            // sent without a report. The worker must allow progress reports.
            IEnumerable<XElement> el = xml.Elements();
            XElement soap = new XElement("Synchronisation");
            int i = 0;
            float compteurSend = 50;
            int nbSend = el.Count()/100;
            while (el.Count() != 0)
            {
                // el is re-evaluated on each use, so ElementAt(0) is the current first remaining
                // record; it is copied into soap and then removed from xml.
                soap.Add(el.ElementAt(0));
                el.ElementAt(0).Remove();
                i++;
                if (i >= 100)
                {
                    SendSoap(login, passwordEncoded, soap);
                    soap.RemoveAll();
                    i = 0;
                    compteurSend += 50f / nbSend;
                    worker.ReportProgress((int)compteurSend);
                }
            }
            if (!soap.IsEmpty)
            {   
                SendSoap(login, passwordEncoded, soap);
            }
        }

        public static void SendSoap(string login, string passwordEncoded, XElement xml)
        {
            string xmlString = xml.ToString();
            // The digest of the serialized text is appended as the trailer, matching the check
            // getXMLSoap applies to downloads.
            xmlString += Crypt.sha1(xmlString);
            SynchronisationApiPortTypeClient servSync = new SynchronisationApiPortTypeClient();
            try
            {
                servSync.setWithStatut("YOUR_API_KEY", login, passwordEncoded, "ALL", xmlString, false);
            }
            catch (Exception error)
            {
                // The failed batch is saved as xml plus a ddMMyyyyhhmm stamp in the working
                // directory before the exception is thrown again.
                xml.Save("xml" + DateTime.Now.ToString("ddMMyyyyhhmm") + ".xml");
                throw error;
            }
        }
    }
}
