/*
 * Maps prescriber records between an Access table and the coded Pre1–Pre8 element names used for
 * the SOAP exchange, in both directions. AccessXMLFormat rewrites exported Access rows into the
 * coded names. GetLibele produces a copy with readable labels. XmlToBase turns a coded record back
 * into column values for an insert or an update. Pre1 carries the prescriber code and serves as
 * the key: it forms the lookup key, the WHERE condition of updates and flag writes, and the only
 * test in GetOnlyValidElements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace WelroTro.Controller
{
    class Prescripteur : Table
    {
        /// <summary>
        /// The Access table and the record element share one name here, so m_tableName and
        /// m_soapElementName hold the same string.
        /// </summary>
        public Prescripteur()
        {
            m_tableName = "Prescripteur";
            m_soapElementName = "Prescripteur";
        }

        /// <summary>
        /// Renames in place: each record gets the record element name and each known column gets
        /// its Pre code, while columns not listed keep their Access names.
        /// </summary>
        protected override void AccessXMLFormat()
        {
            if (m_accessXml == null) return;
            foreach (XElement el in m_accessXml.Elements())
            {
                el.Name = m_soapElementName;
                
                foreach (XElement d in el.Elements())
                {
                    switch (d.Name.ToString())
                    {
                        case "CodePrescripteur": d.Name = "Pre1"; break;
                        case "NomPrescripteur": d.Name = "Pre2"; break;
                        case "Adresse1Prescripteur": d.Name = "Pre3"; break;
                        case "VillePrescripteur": d.Name = "Pre5"; break;
                        case "TelPrescripteur": d.Name = "Pre6"; break;
                        case "FaxPrescripteur": d.Name = "Pre7"; break;
                        case "EmailPrescripteur": d.Name = "Pre8"; break;
                        case "Adresse2Prescripteur":
                            d.Name = "Pre3bis";
                            // The lookup only sees siblings already renamed, so the join happens
                            // only when Adresse1Prescripteur comes before Adresse2Prescripteur in
                            // the record; otherwise Pre3 is not found and the second line stays
                            // apart. With Adresse1 "A" and Adresse2 "B", Pre3 becomes "A\nB" and
                            // the Pre3bis element remains beside it.
                            XElement Adr = Tools.findElementByName(el, "Pre3");
                            if (Adr == null) break;
                            Adr.Value = Adr.Value + "\n" + d.Value;
                            break;
                        case "CPPrescripteur":
                            d.Name = "Pre4";
                            // Keeps only the first run of digits, so "CP 123" becomes "123"; a
                            // value with no digit fails the match and becomes an empty string.
                            Match CPmatch = Regex.Match(d.Value, "[0-9]+");
                            if (CPmatch != null) d.Value = CPmatch.Groups[0].ToString();
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Key set in the form Tools.findElement expects: "Name" is matched against the element
        /// name and "Pre1" against its Pre1 child; a record without Pre1 yields an empty code.
        /// </summary>
        protected override Dictionary<string, string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            return new Dictionary<string, string>(){
                {"Name", m_soapElementName},
                {"Pre1", Tools.getElementValue(soapElement, "Pre1") }
            };
        }

        /// <summary>
        /// Renames a deep copy, so the coded record passed in keeps its Pre names; children not
        /// listed, such as Pre3bis, keep their names in the copy.
        /// </summary>
        protected override XElement GetLibele(XElement element)
        {
            XElement el = new XElement(element);
            foreach (XElement e in el.Elements())
            {
                switch (e.Name.ToString())
                {
                    case "Pre1": e.Name = "Code_Prescripteur";break;
                    case "Pre2": e.Name = "Nom_du_Prescripteur";break;
                    case "Pre3": e.Name = "Adresse";break;
                    case "Pre4": e.Name = "Code_Postal";break;
                    case "Pre5": e.Name = "Ville";break;
                    case "Pre6": e.Name = "Téléphone";break;
                    case "Pre7": e.Name = "Fax";break;
                    case "Pre8": e.Name = "Email";break;
                }
            }
            return el;
        }

        /// <summary>
        /// Writes value into the Flag column of the row whose CodePrescripteur equals the record's
        /// Pre1. The record must contain Pre1, because otherwise Element returns null and reading
        /// Value throws.
        /// </summary>
        protected override void SetFlagInAccessTo(string value, XElement element)
        {
            Dictionary<string, string> flag = new Dictionary<string, string>()
                {
                    {"Flag", value}
                };
            Dictionary<string, string> dic = new Dictionary<string, string>(){
                {"CodePrescripteur", element.Element("Pre1").Value},
            };
            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, flag, dic);

        }

        /// <summary>
        /// Reverse of AccessXMLFormat: Pre1 goes into the key dictionary and the other codes into
        /// column values. A repeated child name makes Dictionary.Add throw.
        /// </summary>
        protected override void XmlToBase(XElement Xml, bool insert = true)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Dictionary<string, string> dicWhere = new Dictionary<string, string>();
            foreach (var el in Xml.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "Pre1": 
                        dicWhere.Add("CodePrescripteur", el.Value);
                        break;
                    case "Pre2": 
                        dic.Add("NomPrescripteur", el.Value);
                        break;
                    case "Pre3": 
                        // Split always returns at least one part, so Adresse1Prescripteur is
                        // always set. With "A\nB" the columns get "A" and "B", and any third line
                        // is not stored.
                        string[] Adr = el.Value.Split('\n');
                        if (Adr.Length >= 1) dic.Add("Adresse1Prescripteur", Adr[0]);
                        if (Adr.Length >= 2) dic.Add("Adresse2Prescripteur", Adr[1]);
                        break;
                    case "Pre4": 
                        dic.Add("CPPrescripteur", el.Value);
                        break;
                    case "Pre5": 
                        dic.Add("VillePrescripteur", el.Value);
                        break;
                    case "Pre6": 
                        dic.Add("TelPrescripteur", el.Value);
                        break;
                    case "Pre7": 
                        dic.Add("FaxPrescripteur", el.Value);
                        break;
                    case "Pre8": 
                        dic.Add("EmailPrescripteur", el.Value);
                        break;
                }
            }
            // Clearing Flag takes the row out of the FLAG <> '' filter that XMLAccess.GetXMLFromDB
            // applies by default, so the written row is not exported again until its flag is set.
            dic.Add("Flag", "");
            // An insert merges the code into the column list, with the key dictionary winning on
            // shared names; an update uses it only in the WHERE clause.
            if (insert)
                XMLAccess.InsertDataForTable(m_baseName, m_tableName, Tools.MergeStringDictionary(dic, dicWhere));
            else
                XMLAccess.UpdateDataForTable(m_baseName, m_tableName, dic, dicWhere);
        }

        protected override XElement GetOnlyValidElements(XElement elRoot)
        {
            elRoot = base.GetOnlyValidElements(elRoot);
            XElement elValide = new XElement(elRoot.Name);
            XElement el;
            
            // After the base filtering, a record is kept only if its direct Pre1 child has 8 or 9
            // characters, so records without Pre1 are dropped. Kept records already have a parent,
            // so XElement.Add stores copies and elRoot is not changed while it is iterated.
            foreach (XElement rd in elRoot.Elements())
            {
                el = Tools.findElementByName(rd,"Pre1");
                if (el != null)
                {
                    if (el.Value.Length == 8 || el.Value.Length == 9)
                        elValide.Add(rd);
                }
            }
            return elValide;

        }

    }
}
