using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WelroTro.Controller
{
    /// <summary>
    /// Permet de gérer l'envoi vers access des données Organismes récupérés sous format XML
    /// </summary>
    class Organisme : Table
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public Organisme()
        {
            //Définition du nom de la table dans WELROTRO
            m_tableName = "Organisme";
            //Définition du nom d'éléments pour cette table dans le message SOAP
            m_soapElementName = "Organisme";
        }


        /// <summary>
        /// permet de formater l'entrée pour la mettre sous le format de l'xml venant de la table Access
        /// </summary>
        protected override void AccessXMLFormat()
        {

            //Renomage des entrées pour les rendre compible avec AccessXML et remplacement d'une sous variable par une autre
            if (m_accessXml == null)
            {
                return;
            }

            // Replacement des noms de variables pour les faire correspondre à celle de la table
            foreach (XElement el in m_accessXml.Elements()) // les organismes
            {
                el.Name = m_soapElementName;
                foreach (XElement e in el.Elements())
                {
                    switch (e.Name.ToString())
                    {
                        case "CodeOrganisme":
                            e.Name = "Org1";
                            break;
                        case "NomOrganisme":
                            e.Name = "Org2";
                            break;
                        case "AdresseOrganisme":
                            e.Name = "Org3";
                            break;
                        case "VilleOrgnanisme":
                            e.Name = "Org5";
                            break;
                        case "TelOrganisme":
                            e.Name = "Org6";
                            break;
                        case "TeleCopie":
                            e.Name = "Org7";
                            break;
                        case "Email":
                            e.Name = "Org8";
                            break;
                        case "Adresse2Organisme":
                            e.Name = "Org3bis";
                            // On ajoute l'info de adresse 2 à la variable adresse
                            XElement adresse = Tools.findElementByName(el, "Org3");
                            if (adresse != null)
                            {
                                adresse.Value += "\n" + e.Value.ToString();
                            }
                            break;
                        case "CPOrganisme":
                            e.Name = "Org4";
                            // On supprime le morceau qui ne fait pas partie du CP
                            Match CPmatch = Regex.Match(e.Value, "[0-9]+");

                            if (CPmatch != null)
                            {
                                e.Value = CPmatch.Groups[0].ToString();
                            }
                            break;
                        default:
                            break;
                    }
                }

            }


        }

        /// <summary>
        /// Permet de renvoyer les clés primaires (simple ou composés)
        /// sous forme d'un tableau Key(Nom de la cléf)/Value(valeur de la clef)
        /// </summary>
        /// <param name="soapElement">L'elément contenant les variables nécessaires</param>
        /// <returns>Tableau Key/Value des clés à envoyer à la base</returns>
        protected override Dictionary<string, string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            return new Dictionary<string, string>() 
            {
                {"Name",m_soapElementName},
                {"Org1", Tools.getElementValue(soapElement, "Org1")}
            };
        }

        /// <summary>
        /// Retourne l'xml avec les libéllés en place des variables techniques
        /// </summary>
        /// <param name="element">Element contenant les variables techniques</param>
        /// <returns>élement avec les libéllés en lieu et place des variables techniques</returns>
        protected override XElement GetLibele(XElement element){

            XElement xml = new XElement(element);
            

            foreach (XElement el in xml.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "Org1":
                        el.Name = "Code_Organisme";
                        break;
                    case "Org2":
                        el.Name = "Nom_Organisme";
                        break;
                    case "Org3":
                        el.Name = "Adresse";
                        break;
                    case "Org4":
                        el.Name = "Code_Postal";
                        break;
                    case "Org5":
                        el.Name = "Ville";
                        break;
                    case "Org6":
                        el.Name = "Téléphone";
                        break;
                    case "Org7":
                        el.Name = "Fax";
                        break;
                    case "Org8":
                        el.Name = "Email";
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
        /// <param name="element">L'element contenant le code de l'organisme</param>
        protected override void SetFlagInAccessTo(string value, XElement element)
        {
            Dictionary<string, string> newValue = new Dictionary<string, string>() { { "Flag", value } };
            Dictionary<string, string> oldValue = new Dictionary<string, string>() { { "CodeOrganisme", element.Element("Org1").Value } };
            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, newValue, oldValue, false);
        }


        /// <summary>
        /// Insérer une entrée dans la table avec un element qui contient les variables techniques
        /// </summary>
        /// <param name="Xml">Element avec les variables techiques dont on a besoin</param>
        protected override void XmlToBase(XElement Xml, bool insert = true)
        {
            Dictionary<string, string> newValue = new Dictionary<string, string>();
            Dictionary<string, string> oldValue = new Dictionary<string, string>();




            foreach (XElement ele in Xml.Elements())
            {
                string libelle = ele.Name.ToString();
                switch (libelle)
                {
                    case "Org1":
                        oldValue.Add("CodeOrganisme", ele.Value);
                        break;
                    case "Org2":
                        newValue.Add("NomOrganisme", ele.Value.Length > 50 ? ele.Value.Substring(0, 50) : ele.Value);
                        break;
                    case "Org3":
                        string[] splitAdresse = ele.Value.Split('\n');
                        if (splitAdresse.Length >= 1) { newValue.Add("AdresseOrganisme", splitAdresse[0]); }
                        if (splitAdresse.Length >= 2) { newValue.Add("Adresse2Organisme", splitAdresse[1]); }                        
                        break;
                    case "Org4":
                        newValue.Add("CPOrganisme", ele.Value);
                        break;
                    case "Org5":
                        newValue.Add("VilleOrgnanisme", ele.Value);
                        break;
                    case "Org6":
                        newValue.Add("TelOrganisme", ele.Value);                        
                        break;
                    case "Org7":
                        newValue.Add("TeleCopie", ele.Value);                        
                        break;
                    case "Org8":
                        newValue.Add("Email", ele.Value);
                        break;
                }
            }

            newValue.Add("Flag", "");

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
                XElement codOrg = Tools.findElementByName(el, "Org1");

                // Verification de validité du code organisme
                if (codOrg != null)
                {
                    if (codOrg.Value.Length == 8 || codOrg.Value.Length == 9)
                    {
                        // On ajoute l'élément dans le résultat
                        resultat.Add(el);
                    }                    
                }
            }          

            return resultat;
        }
    }
}
