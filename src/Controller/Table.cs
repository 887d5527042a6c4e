/*
 * Runs the two-way sync of one table. DoSynchro loads every local row as XML and renames it to the
 * service's field names through AccessXMLFormat. It then walks the service XML and matches each
 * element to a local row by its primary keys. Matching rows that differ go through UserCheck,
 * which applies a remembered or asked-for conflict choice, and unmatched elements are inserted
 * through XmlToBase. Finally the rows to send back are reloaded, their flags are cleared, and only
 * the numbered service fields are kept. Subclasses set the table and element names and override
 * the virtual hooks, whose base versions do nothing.
 */
using System;
using System.Xml.Linq;
using WelroTro;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

namespace WelroTro.Controller
{
    /// <summary>
    /// Which side wins a conflict. CHOICE_NONE means nothing has been chosen yet, so the user is
    /// asked.
    /// </summary>
    enum PrioritaryChoice
    {
        CHOICE_NONE,
        CHOICE_SORAYA,
        CHOICE_SMARTVITALE
    }

    class Table
    {
        protected string m_baseName;
        protected string m_tableName;
        protected string m_soapElementName;
        protected XElement m_soapXml;
        protected XElement m_accessXml;
        /// <summary>
        /// Choice remembered for the rest of this table only, while Manager.globalChoice carries
        /// across every table in the run.
        /// </summary>
        protected PrioritaryChoice m_currentChoice;

        public Table()
        {
            m_baseName = "";
            m_tableName = "";
            m_soapElementName = "";
            m_soapXml = null;
            m_accessXml = null;
            m_currentChoice = PrioritaryChoice.CHOICE_NONE;
        }

        /// <summary>
        /// The order matters. The first load must be complete so that every service element can
        /// find its local match, and the outgoing set is reloaded only after the merge.
        /// SynchroComplete is consumed here: when it is true this pass sends every row, then it is
        /// reset and saved, so later tables and runs send only added or modified rows.
        /// </summary>
        public XElement DoSynchro(XElement SoapXML, string baseName)
        {
            m_baseName = baseName;
            m_soapXml = SoapXML;
            GetXMLFromDB(false); //to get every element.
            AccessXMLFormat();
            SynchronizeFromSmartVitale();
            bool OnlyAddedAndModified = !WelroTro.Properties.Settings.Default.SynchroComplete;
            WelroTro.Properties.Settings.Default.SynchroComplete = false;
            WelroTro.Properties.Settings.Default.Save();
            GetXMLFromDB(OnlyAddedAndModified);

            // Runs after the outgoing rows were read into m_accessXml, so rows flagged during the
            // merge are still part of this send.
            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, "Flag = ''", "True"); //reset flags

            // The reload replaced m_accessXml with raw column names, so the rows must be renamed
            // again before filtering.
            AccessXMLFormat();
            XElement returnXml = GetOnlyValidElements(m_accessXml);
            return returnXml;
        }

        /// <summary>
        /// Replaces m_accessXml with the parsed result. A string that is not valid XML makes
        /// XElement.Load throw.
        /// </summary>
        protected void GetXMLFromDB(bool OnlyAddedAndModified)
        {
            string xmlResult = XMLAccess.GetXMLFromDB(m_baseName, m_tableName, OnlyAddedAndModified);
            System.IO.TextReader tr = new System.IO.StringReader(xmlResult);
            m_accessXml = XElement.Load(tr);
        }

        protected virtual void AccessXMLFormat()
        {
            return;
        }

        protected void SynchronizeFromSmartVitale()
        {
            Dictionary<string, string> primKeys;
            XElement localElement;

            // The same service document is passed to every table, so elements with another name
            // belong to other tables and are skipped.
            foreach (XElement soapElement in m_soapXml.Elements())
            {
                if (soapElement.Name == m_soapElementName)
                {
                    primKeys = GetPrimaryKeysFromElement(soapElement);
                    // The base GetPrimaryKeysFromElement returns null, which skips every element,
                    // so a subclass must override it for any syncing to happen.
                    if (primKeys == null)
                        continue;

                    localElement = Tools.findElement(m_accessXml, primKeys);
                    try
                    {
                        if (localElement != null)
                        {
                            UserCheck(localElement, soapElement);
                        }
                        else
                        {
                            XmlToBase(soapElement);
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
        }

        protected virtual Dictionary<string, string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            return null;
        }

        protected virtual XElement GetLibele(XElement element)
        {
            return element;
        }

        /// <summary>
        /// Compares only the fields present in the service element, so extra local fields are
        /// ignored. Each pair is first parsed as dates, dd/MM/yyyy on the service side and
        /// yyyy-MM-dd locally: 05/03/2001 and 2001-03-05 are equal. If either parse throws, the
        /// values are compared as upper-cased strings, so "dupont" equals "DUPONT".
        /// </summary>
        protected bool IsEqual(XElement sorayaData, XElement smartVitaleData)
        {
            XElement sorayaElement;
            DateTime sorayaDate, smartVitaleDate;

            foreach (XElement smartVitaleElement in smartVitaleData.Elements())
            {
                sorayaElement = Tools.findElementByName(sorayaData, smartVitaleElement.Name.ToString());
                if (sorayaElement == null)
                    return false; //happens only when the crm db is outdated.
                try
                {
                    smartVitaleDate = DateTime.ParseExact(smartVitaleElement.Value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    sorayaDate = DateTime.ParseExact(sorayaElement.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    if (!smartVitaleDate.Equals(sorayaDate))
                        return false;
                }
                catch (Exception)
                {
                    if (smartVitaleElement.Value.ToUpper() != sorayaElement.Value.ToUpper())
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The choice is taken in this order: the global choice, then this table's remembered
        /// choice, then a dialog. In the dialog, Yes keeps the local record and any other result
        /// takes the service data. The dialog's flags store the answer either for all tables or for
        /// this table only.
        /// </summary>
        protected void UserCheck(XElement sorayaData, XElement smartVitaleData)
        {
            if (IsEqual(sorayaData, smartVitaleData))
                return;

            PrioritaryChoice choice = PrioritaryChoice.CHOICE_NONE;

            switch (GetGlobalChoice())
            {
                case PrioritaryChoice.CHOICE_NONE:
                    break;
                default:
                    choice = GetGlobalChoice();
                    break;
            }

            if (choice == PrioritaryChoice.CHOICE_NONE)
            {
                switch (m_currentChoice)
                {
                    case PrioritaryChoice.CHOICE_NONE:
                        break;
                    default:
                        choice = m_currentChoice;
                        break;
                }
            }

            if (choice == PrioritaryChoice.CHOICE_NONE)
            {
                WelroTro.view.UserAsk ua = new WelroTro.view.UserAsk();
                ua.setComparaisonData(GetLibele(sorayaData), GetLibele(smartVitaleData));
                if (ua.ShowDialog() == DialogResult.Yes)
                    choice = PrioritaryChoice.CHOICE_SORAYA;
                else
                    choice = PrioritaryChoice.CHOICE_SMARTVITALE;

                if (ua._choiceGlobal)
                    SetGlobalChoice(choice);
                else if (ua._choiceCurrent)
                    m_currentChoice = choice;
             
            }

            // The service side wins, so the existing local row is updated (insert is false) from
            // the service element, which carries the identifying fields.
            if (choice == PrioritaryChoice.CHOICE_SMARTVITALE)
            {
                XmlToBase(smartVitaleData, false);
                return;
            }

            // The local side wins, which is also the case reached whenever the service side was
            // not chosen. The local row is flagged "M" instead of being changed.
            SetFlagInAccessTo("M", sorayaData); //default and soraya
        }

        protected virtual void SetFlagInAccessTo(string value, XElement element)
        {
            return;
        }

        /// <summary>
        /// The global choice is static in Manager, so it stays in force for every later table in
        /// the run.
        /// </summary>
        public PrioritaryChoice GetGlobalChoice()
        {

            return WelroTro.Controller.Manager.globalChoice;

        }

        public void SetGlobalChoice(PrioritaryChoice newGlobalChoice)
        {
            WelroTro.Controller.Manager.globalChoice = newGlobalChoice;
        }

        /// <summary>
        /// Handle SmartVitale's information for insert or update in the Dao (default insert==true).
        /// If !insert, Xml has to contain the database's primary key.
        /// </summary>
        protected virtual void XmlToBase(XElement Xml, bool insert = true)
        {
            return;
        }

        /// <summary>
        /// Per row, keeps only children whose name is the first three letters of m_soapElementName
        /// plus one or two digits and whose value is neither empty nor a single space. For
        /// "AyantDroit" the prefix is "Aya", so Aya1 and Aya12 pass but Aya2Etr does not. Angle
        /// brackets in the kept values are replaced with entity text.
        /// </summary>
        protected virtual XElement GetOnlyValidElements(XElement elRoot)
        {
            XElement ok = new XElement(elRoot.Name);
            // With an element name shorter than three characters the prefix is empty, and the
            // pattern becomes just one or two digits.
            string code = (m_soapElementName.Length >= 3 ? m_soapElementName.Substring(0, 3) : "");
            
            foreach (var el in elRoot.Elements())
            {
                XElement ret = new XElement(el.Name);
                foreach (var val in el.Elements())
                {
                    if (Regex.IsMatch(val.Name.LocalName, "^" + code + "[0-9]{1,2}$")
                        && val.Value != "" && val.Value != " ")
                    {
                        val.Value = val.Value.Replace("<", "&lt;");
                        val.Value = val.Value.Replace(">", "&gt;");
                        ret.Add(val);
                    }
                }
                if (ret != null)
                    ok.Add(ret);
            }
            return ok;
        }
    }
}
