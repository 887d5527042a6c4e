using System;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace WelroTro.Controller
{
    /// <summary>
    /// Cette classe est un controller pour la table Patient
    /// </summary>
    class Patient : Table
    {
        /// <summary>
        /// Constructeur d'un nouveau Patient
        /// </summary>
        public Patient()
        {
            //Définition du nom de la table dans WELROTRO
            m_tableName = "Assurés";
            //Définition du nom d'éléments pour cette table dans le message SOAP
            m_soapElementName = "Patient";
        }

        /// <summary>
        /// Cette methode permet de formater l'xml pour le mettre sous le même format que l'xml venant de la table
        /// Cela signifie que l'on doit renommer les entrées et certaine les transformer
        /// en utilisant des conversions déjà faites
        /// </summary>
        protected override void AccessXMLFormat()
        {
            //Renomage des entrées pour les rendre compible avec AccessXML
            //et remplacement d'une sous variable par une autre
            //Replacement des noms de variables pour les faire correspondre à celle de la table

            // Si l'xml de Access est vide on sort
            if (m_accessXml == null)
            {
                return;
            }

            foreach (XElement el in m_accessXml.Elements())
            {              
                el.Name = m_soapElementName;
                foreach (XElement e in el.Elements())
                {
                    switch (e.Name.ToString())
                    {
                        case "N_x00B0_SS":
                            e.Name = "Pat1";
                            break;
                        case "CodeCivilité":
                            e.Name = "Pat2";
                            break;
                        case "PrénomAssuré":
                            e.Name = "Pat3";
                            break;
                        case "NomAssuré":
                            e.Name = "Pat4";
                            break;
                        case "NomUsage":
                            e.Name = "Pat5";
                            break;
                        case "Mail":
                            e.Name = "Pat6";
                            break;
                        case "NuméroTélAssuré":
                            e.Name = "Pat7";
                            break;
                        case "TelPortable":
                            e.Name = "Pat8";
                            break;
                        case "DateNaissance":
                            e.Name = "Pat9";
                            e.Value = Tools.formatDate(e.Value,true);
                            break;
                        case "Etranger":
                            e.Name = "Pat9flagEtr";
                            break;
                        case "DateNaissEtr":
                            e.Name = "Pat9Etr";
                            // Si c'est un assuré étranger on écrase Pat9 avec la DateNaissEtr
                            XElement flagEtr = Tools.findElementByName(el, "Pat9flagEtr");
                            if (flagEtr != null && flagEtr.Value != "0")
                            {
                                XElement dateNaissance = Tools.findElementByName(el, "Pat9");
                                if (dateNaissance != null)
                                {
                                    dateNaissance.Value = Tools.formatDate(e.Value,true);
                                }                                                                                               
                            }
                            break;
                        case "JustifExo":
                            e.Name = "Pat10";
                            break;
                        case "NatureAssurance":
                            e.Name = "Pat11";
                            break;
                        case "Taux":
                            e.Name = "Pat12";
                            break;
                        case "Datefindroits":
                            e.Name = "Pat13";
                            e.Value = Tools.formatDate(e.Value, true);
                            break;
                        case "RemarquesAssuré":
                            e.Name = "Pat14";
                            break;
                        case "AdresseAssuré":
                            e.Name = "Pat15";
                            break;
                        case "Adresse2Assuré":
                            e.Name = "Pat15bis";
                            // On ajoute l'info de adresse 2 à la variable adresse assuré
                            XElement adresse = Tools.findElementByName(el, "Pat15");
                            if (adresse != null)
                            {
                                adresse.Value += "\n" + e.Value.ToString();
                            }
                            break;
                        case "CPAssuré":
                            e.Name = "Pat16";
                            // On supprime le morceau qui ne fait pas partie du CP
                            Match CPmatch = Regex.Match(e.Value, "[0-9]+");

                            if (CPmatch != null)
                            {
                                e.Value = CPmatch.Groups[0].ToString();
                            }
                            break;
                        case "VilleAssuré":
                            e.Name = "Pat17";
                            break;
                        case "CodePrescripteur":
                            e.Name = "Pat18";
                            break;
                        case "CodeOrganisme":
                            e.Name = "Pat19";
                            break;
                        case "Complementaire":
                            e.Name = "Pat20";
                            break;
                        case "TeleCopie":
                            e.Name = "PatNU1";
                            break;
                        default:
                            break;
                    }
                }
            }

           

        }

        /// <summary>
        /// Cette méthode permet de récupérer le N° SS sous forme d'un dictionnaire key/value
        /// </summary>
        /// <param name="soapElement">Un element contenant l'ensemble des variables nécessaires</param>
        /// <returns></returns>
        protected override Dictionary<string, string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            return new Dictionary<string, string>() 
            {
                {"Name",m_soapElementName},
                {"Pat1",Tools.getElementValue(soapElement, "Pat1")}
            };
        }

        /// <summary>
        /// Permet de récupérer l'xml qui contient les libéllé en lieu et place des variables techniques
        /// </summary>
        /// <param name="element">Element contenant les variables </param>
        /// <returns>L'element avec les libéllés en clé</returns>
        protected override XElement GetLibele(XElement element)
        {
            XElement xml = new XElement(element);

            foreach (XElement el in xml.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "Pat1":
                        el.Name = "Numéro_de_Sécurité_Sociale";
                        break;
                    case "Pat2":
                        el.Name = "Civilité";
                        break;
                    case "Pat3":
                        el.Name = "Prénom";
                        break;
                    case "Pat4":
                        el.Name = "Nom_patronymique";
                        break;
                    case "Pat5":
                        el.Name = "Nom_Usage";
                        break;
                    case "Pat6":
                        el.Name = "E-mail";
                        break;
                    case "Pat7":
                        el.Name = "Téléphone";
                        break;
                    case "Pat8":
                        el.Name = "Téléphone_portable";
                        break;
                    case "Pat9":
                        el.Name = "Date_de_naissance";
                        break;
                    case "Pat10":
                        el.Name = "Justification_Exonération";
                        break;
                    case "Pat11":
                        el.Name = "Nature_Assurance";
                        break;
                    case "Pat12":
                        el.Name = "Taux";
                        break;
                    case "Pat13":
                        el.Name = "Date_de_fin_de_droits";
                        break;
                    case "Pat14":
                        el.Name = "Notes";
                        break;
                    case "Pat15":
                        el.Name = "Adresse";
                        break;
                    case "Pat16":
                        el.Name = "Code_Postal";
                        break;
                    case "Pat17":
                        el.Name = "Ville";
                        break;
                    case "Pat18":
                        el.Name = "Prescripteur";
                        break;
                    case "Pat19":
                        el.Name = "Organisme";
                        break;
                    case "Pat20":
                        el.Name = "Complementaire";
                        break;
                    case "Pat21":
                        el.Name = "Fax";
                        break;
                    default:
                        break;
                }
            }

            return xml;
        }

        /// <summary>
        /// Consiste à mettre à jour le flag du enregistrement correspondant à l'element passé en paramètre
        /// </summary>
        /// <param name="value">La nouvelle valeur pour le flag</param>
        /// <param name="element">L'element contenant le N° de SS du patient</param>
        protected override void SetFlagInAccessTo(string value, XElement element)
        {
            Dictionary<string, string> newValue = new Dictionary<string, string>() { { "Flag", value } };
            Dictionary<string, string> oldValue = new Dictionary<string, string>() { { "N°SS", element.Element("Pat1").Value } };
            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, newValue, oldValue, false);
        }

        /// <summary>
        /// Cette fonction permet d'insérer une entrée dans la base de données Access à partir d'un Element qui contient l'ensemble
        /// des variables nécessaire.
        /// </summary>
        /// <param name="Xml">L'xml à insérer be base de données</param>
        protected override void XmlToBase(XElement Xml, bool insert = true)
        {
            Dictionary<string, string> newValue = new Dictionary<string, string>();
            Dictionary<string, string> oldValue = new Dictionary<string, string>();



            foreach (XElement ele in Xml.Elements())
            {
                string libelle = ele.Name.ToString();
                switch (libelle)
                {
                    case "Pat1":
                        oldValue.Add("N°SS", ele.Value);
                        break;
                    case "Pat2":
                        newValue.Add("CodeCivilité", ele.Value);
                        break;
                    case "Pat3":
                        newValue.Add("PrénomAssuré", ele.Value);
                        break;
                    case "Pat4":
                        if (ele.Value != "")
                        {
                            newValue.Add("NomAssuré", ele.Value);
                        }
                        break;
                    case "Pat5":
                        if (ele.Value != "")
                        {
                            newValue.Add("NomUsage", ele.Value);
                        }
                        break;
                    case "Pat6":
                        newValue.Add("Mail", ele.Value);
                        break;
                    case "Pat7":
                        newValue.Add("NuméroTélAssuré", ele.Value);
                        break;
                    case "Pat8":
                        newValue.Add("TelPortable", ele.Value);
                        break;
                    case "Pat9":
                        // On vérifie que la valeur n'est pas vide
                        if (ele.Value == "")
                        {
                            break;
                        }
                        // On vérifie si c'est une date concernant un patient étranger
                        if(Tools.isDateEtrangere(ele.Value))
                        {
                           newValue.Add("DateNaissance", ele.Value.Substring(0, 4) + "-01-01"); 
                           newValue.Add("DateNaissEtr", ele.Value.Substring(2, 2) + ele.Value.Substring(5, 2) + ele.Value.Substring(8, 2));
                           newValue.Add("Etranger", "1");
                        }
                        else
                        {
                           newValue.Add("DateNaissance", ele.Value);
                        }
                        break;
                    case "Pat10":
                        newValue.Add("JustifExo", ele.Value != "" ? ele.Value : "4");
                        break;
                    case "Pat11":
                        newValue.Add("NatureAssurance", ele.Value != "" ? ele.Value : "10");
                        break;
                    case "Pat12":
                        newValue.Add("Taux", ele.Value != "" ? ele.Value : "100");
                        break;
                    case "Pat13":
                        // On vérifie que la valeur n'est pas vide
                        if (ele.Value == "")
                        {
                            break;
                        }
                        // On vérifie si c'est une date concernant un patient étranger
                        if (Tools.isDateEtrangere(ele.Value))
                        {
                            // Dans le cas d'un assuré étranger on met la date à la fin de l'année
                            newValue.Add("Datefindroits", ele.Value.Substring(0, 4) + "-12-31"); 
                        }
                        else
                        {
                            newValue.Add("Datefindroits", ele.Value);
                        }
                        break;
                    case "Pat14":
                        newValue.Add("RemarquesAssuré", ele.Value);
                        break;
                    case "Pat15":
                        string[] splitAdresse = ele.Value.Split('\n');
                        if (splitAdresse.Length >= 1) { newValue.Add("AdresseAssuré", splitAdresse[0]); }
                        if (splitAdresse.Length >= 2) { newValue.Add("Adresse2Assuré", splitAdresse[1]); }                        
                        break;
                    case "Pat16":
                        newValue.Add("CPAssuré", ele.Value);
                        break;
                    case "Pat17":
                        newValue.Add("VilleAssuré", ele.Value);
                        break;
                    case "Pat18":
                        if (ele.Value != "")
                        {
                            newValue.Add("CodePrescripteur", ele.Value);
                        }
                        
                        break;
                    case "Pat19":
                        // Il faut parser le code pour remplir les champs correspondants
                        if (ele.Value != "")
                        {
                            newValue.Add("CodeOrganisme", ele.Value);
                            newValue.Add("CodeOrganismeSpéc", ele.Value);
                            newValue.Add("GrandRégime", ele.Value.Substring(0,2));
                            newValue.Add("CaisseCAS", ele.Value.Substring(2,3));
                            if (ele.Value.Substring(0, 2) == "01" || ele.Value.Substring(0, 2) == "02")
                            {
                                newValue.Add("CentreCAS", "999");
                            }
                            else
                            {
                                newValue.Add("CentreCAS", ele.Value.Substring(5, 3));
                            }                    
                        }
                        
                        break;
                    case "Pat20":
                        if (ele.Value != "")
                        {
                            newValue.Add("Complementaire", ele.Value);
                        }                        
                        break;
                }
            }

            newValue.Add("Flag","");

            if (insert)
            {
                XMLAccess.InsertDataForTable(m_baseName, m_tableName, Tools.MergeStringDictionary(newValue, oldValue));
            }
            else
            {
                XMLAccess.UpdateDataForTable(m_baseName, m_tableName, newValue, oldValue, false);
            }                      
        }

        /// <summary>
        /// Cette fonction permet de supprimer les element dans la structure
        /// qui ne sont pas valides. En se servant des regles édictées pour que
        /// l'enregistrement soit valide
        /// </summary>
        /// <param name="elRoot">La structure de l'xml</param>
        /// <returns>La structure nettoyée de tout les element invalide</returns>
        protected override XElement GetOnlyValidElements(XElement elRoot)
        {
            // Dans un premier temps on fait les vérif communes
            elRoot = base.GetOnlyValidElements(elRoot);
            // On récupère la strcuture de l'xml pour la cloner mais sans les entrées
            XElement resultat = new XElement(elRoot.Name);
                        
            foreach (XElement el in elRoot.Elements())
            {
                XElement numSS = Tools.findElementByName(el, "Pat1");

                // Verification de validité du N° de SS (je fais au plus simple)
                if (numSS != null && numSS.Value.Length == 15)
                {
                    XElement tauxExo = Tools.findElementByName(el, "Pat12");

                    if (tauxExo != null)
                    {
                        // Si le taux est en dehors des bornes (au cas où)
                        try
                        {
                            int taux = Int32.Parse(tauxExo.Value);
                            if (taux < 0) { tauxExo.Value = "0"; }
                            else if (taux > 100) { tauxExo.Value = "100"; }
                        }
                        catch (Exception)
                        {
                            continue; // Le Taux n'est pas un entier
                        }
                    }
                    // On ajoute l'élément dans le résultat
                    resultat.Add(el);
                }
            }          

            return resultat;
        }

    }
}
