/*
 * Maps the dependants table "Ayant Droit" between local column names and the service's
 * Aya-numbered fields. Rows match on Aya1 (the insured's N°SS), Aya2 (birth date) and Aya3 (birth
 * rank). The local rows store the insured's code instead of the N°SS, so both directions convert
 * it through the "Assurés" table. AccessXMLFormat renames and normalizes local rows, XmlToBase
 * writes service data back under local column names, and GetOnlyValidElements drops rows whose
 * keys cannot be sent.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace WelroTro.Controller
{
    class AyantDroit: Table
    {
        public AyantDroit() : base()
        {
            m_tableName = "Ayant Droit";
            m_soapElementName = "AyantDroit";
        }

        /// <summary>
        /// Renames every row to "AyantDroit" and each known column to its Aya field in place,
        /// converting values whose formats differ. Columns without a case keep their local name and
        /// are later dropped by the base filter.
        /// </summary>
        protected override void AccessXMLFormat()
        {
            if (m_accessXml == null)
                return;

            foreach(XElement itm in m_accessXml.Elements()) 
            {
                itm.Name = m_soapElementName;
                foreach(XElement val in itm.Elements())
                {
                    switch(val.Name.ToString())
                    {
                        case "RangNais":
                            val.Name = "Aya3";
                            break;
                        case "NomAyantdroit":
                            val.Name = "Aya4";
                            break;
                        case "PrenomAyantdroit":
                            val.Name = "Aya5";
                            break;
                        case "LienPar":
                            val.Name = "Aya8";
                            break;
                        case "CodeAssuré":
                            val.Name = "Aya1";
                            // Replaces the local insured code with the insured's N°SS looked up in
                            // "Assurés", so Aya1 holds the same key the service sends.
                            val.Value = XMLAccess.searchDataForColumn(m_baseName, "Assurés", "N°SS", "CodeAssuré", val.Value, true);
                            break;
                        case "DateNaissanceAyantdroit":
                            val.Name = "Aya2";
                            val.Value = Tools.formatDate(val.Value, true);
                            break;
                        // A non-empty foreign birth date overwrites Aya2, but only if
                        // DateNaissanceAyantdroit came earlier in the row and was already renamed.
                        // Otherwise Aya2 is set later from its own column. Aya2Etr itself does not
                        // pass the final name filter.
                        case "DteNaisAyantDroitEtranger":
                            val.Name = "Aya2Etr";
                            if (val.Value == "")
                                break;
                            XElement date = Tools.findElementByName(itm, "Aya2");
                            if (date == null)
                                break;
                            else
                                date.Value = Tools.formatDate(val.Value, true);
                            break;
                        case "DateDroitsAyantdroit":
                            val.Name = "Aya6";
                            val.Value = Tools.formatDate(val.Value, true);
                            break;
                        // Clamps the rate to 0..100: "120" becomes "100", "-5" becomes "0", and a
                        // non-number such as "abc" becomes empty, which the final filter then
                        // drops.
                        case "TauxAyantdroit":
                            val.Name = "Aya7";
                            int taux = 0;
                            if (!int.TryParse(val.Value, out taux))
                                val.Value = "";
                            else if (taux > 100)
                                val.Value = "100";
                            else if (taux < 0)
                                val.Value = "0";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The match key is the element name plus Aya1, Aya2 and Aya3. Local rows only carry
        /// comparable values because AccessXMLFormat swapped the insured code for the N°SS and
        /// reformatted the date. This override never returns null, so every AyantDroit element is
        /// processed.
        /// </summary>
        protected override Dictionary<string,string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>
            {
                { "Name", m_soapElementName },
                { "Aya1", Tools.getElementValue(soapElement, "Aya1") },
                { "Aya2", Tools.getElementValue(soapElement, "Aya2") },
                { "Aya3", Tools.getElementValue(soapElement, "Aya3") }
            };
            return keys;
        }

        /// <summary>
        /// Works on a copy, so the readable labels shown in the conflict dialog do not rename the
        /// element later passed to XmlToBase or SetFlagInAccessTo.
        /// </summary>
        protected override XElement GetLibele(XElement element)
        {
            XElement ret = new XElement(element);

            foreach(XElement v in ret.Elements())
            {
                switch(v.Name.ToString())
                {
                    case "Aya1":
                        v.Name = "Numéro_SS_Assuré";
                        break;
                    case "Aya2":
                        v.Name = "Date_de_naissance";
                        break;
                    case "Aya3":
                        v.Name = "Rang_de_naissance";
                        break;
                    case "Aya4":
                        v.Name = "Nom";
                        break;
                    case "Aya5":
                        v.Name = "Prénom";
                        break;
                    case "Aya6":
                        v.Name = "Date_de_fin_de_droits";
                        break;
                    case "Aya7":
                        v.Name = "Taux";
                        break;
                    case "Aya8":
                        v.Name = "Qualité";
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Finds the local row by turning the N°SS in Aya1 back into a CodeAssuré, plus birth date
        /// and rank. The date is passed as it is, as the parameter value of a Date/Time column.
        /// This throws if Aya1, Aya2 or Aya3 is missing.
        /// </summary>
        protected override void SetFlagInAccessTo(string value, XElement element)
        {
            Dictionary<string, string> setter = new Dictionary<string, string>
            {
                {"Flag" , value }
            };
            Dictionary<string, string> condition = new Dictionary<string, string>
            {
                { "CodeAssuré", XMLAccess.searchDataForColumn(m_baseName, "Assurés", "CodeAssuré", "N°SS", element.Element("Aya1").Value, false) },
                { "DateNaissanceAyantdroit", element.Element("Aya2").Value },
                { "RangNais", element.Element("Aya3").Value }
            };

            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, setter, condition, true);
        }

        /// <summary>
        /// Splits the fields into two maps. setValues holds the columns to set and whereValues
        /// holds the identifying columns (CodeAssuré, birth date, rank). On update whereValues is
        /// the condition and setValues are the values written; on insert the two are merged into
        /// one row.
        /// </summary>
        protected override void XmlToBase(XElement Xml, bool insert = true)
        {
            Dictionary<string,string> setValues = new Dictionary<string, string>();
            Dictionary<string,string> whereValues = new Dictionary<string, string>();
            string codeAssure;

            foreach (XElement data in Xml.Elements())
            {
                switch(data.Name.ToString())
                {
                    case "Aya1":
                        codeAssure = XMLAccess.searchDataForColumn(m_baseName, "Assurés", "CodeAssuré", "N°SS", data.Value, false);
                        whereValues.Add("CodeAssuré", codeAssure);
                        continue;
                    case "Aya2":
                        if (data.Value == "")
                            continue;
                        // A foreign date, as Tools.isDateEtrangere decides, keeps only its first
                        // four characters. For a birth date "-01-01" is appended, so a value
                        // starting "1987" gives "1987-01-01"; the rights end date gets "-12-31"
                        // instead.
                        if (Tools.isDateEtrangere(data.Value))
                        {
                            whereValues.Add("DateNaissanceAyantdroit", (data.Value).Substring(0, 4) + "-01-01");
                            continue;
                        }
                        whereValues.Add("DateNaissanceAyantdroit", data.Value);
                        continue;
                    case "Aya3":
                        // An empty rank defaults to "1" and an empty rate to "100". An empty Aya2
                        // or Aya6 is left out, so that column is not written.
                        whereValues.Add("RangNais", data.Value == "" ? "1" : data.Value);
                        continue;
                    case "Aya4":
                        setValues.Add("NomAyantdroit", data.Value);
                        continue;
                    case "Aya5":
                        setValues.Add("PrenomAyantdroit", data.Value);
                        continue;
                    case "Aya6":
                        if (data.Value == "")
                            continue;
                        if (Tools.isDateEtrangere(data.Value))
                        {
                            setValues.Add("DateDroitsAyantdroit", (data.Value).Substring(0, 4) + "-12-31");
                            continue;
                        }
                        setValues.Add("DateDroitsAyantdroit", data.Value);
                        continue;
                    case "Aya7":
                        setValues.Add("TauxAyantdroit", data.Value == "" ? "100" : data.Value);
                        continue;
                    case "Aya8":
                        setValues.Add("LienPar", data.Value);
                        continue;
                    default:
                        continue;

                }
            }
            // Clears Flag on every write, so a row taken from the service does not keep a local
            // change marker.
            setValues.Add("Flag", ""); //flag shouldn't be in the base anymore.
            // A field name repeated in Xml makes Dictionary.Add throw, and the caller's catch then
            // skips that element.
            if (insert)
                XMLAccess.InsertDataForTable(m_baseName, m_tableName, Tools.MergeStringDictionary(setValues, whereValues));
            else
                XMLAccess.UpdateDataForTable(m_baseName, m_tableName, setValues, whereValues, false);
        }

        /// <summary>
        /// After the base filter, a row is sent only if it has Aya1, Aya2 and Aya3, Aya1 is exactly
        /// 15 characters long, and Aya3 parses to a number from 1 to 9. For example, rank "10" or a
        /// 13-character Aya1 drops the row.
        /// </summary>
        protected override XElement GetOnlyValidElements(XElement elRoot)
        {
            elRoot = base.GetOnlyValidElements(elRoot);

            XElement returnXml = new XElement(elRoot.Name);
            XElement numSecu, date, rang;
            int nbRang = 0;

            foreach(var row in elRoot.Elements())
            {
                numSecu = Tools.findElementByName(row, "Aya1");
                date = Tools.findElementByName(row, "Aya2");
                rang = Tools.findElementByName(row, "Aya3");
                if (numSecu != null && date != null && rang != null)
                {
                    if (numSecu.Value.Length == 15)
                    {
                        if (int.TryParse(rang.Value, out nbRang) && nbRang >= 1 && nbRang <= 9)
                        {
                            returnXml.Add(row);
                        }
                    }
                }
                
            }

            return returnXml;
        }
    }
}
