using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WelroTro.Controller
{
    /// <summary>
    /// Cette classe représente la table des Complementaires de la base WelroTro
    /// </summary>
    class Complementaire : Table
    {
        /// <summary>
        /// Le constructeur
        /// </summary>
        public Complementaire()
        {
            //Définition du nom de la table dans WELROTRO
            m_tableName = "Complementaire";
            //Définition du nom d'éléments pour cette table dans le message SOAP
            m_soapElementName = "Complementaire";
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
            foreach (XElement el in m_accessXml.Elements())
            {
                el.Name = m_soapElementName;               
                foreach (XElement e in el.Elements())
                {
                    switch (e.Name.ToString())
                    {
                        case "NumeroTeleDefaut":
                            e.Name = "Com1";
                            break;
                        case "CompNom":
                            e.Name = "Com2";
                            break;
                        case "CompAdresse":
                            e.Name = "Com3";
                            break;
                        case "CompVille":
                            e.Name = "Com5";
                            break;
                        case "CompTel":
                            e.Name = "Com6";
                            break;
                        case "CompAdresse2":
                            e.Name = "Com3bis";
                            // On ajoute l'info de adresse 2 à la variable adresse
                            XElement adresse = Tools.findElementByName(el, "Com3");
                            if (adresse != null)
                            {
                                adresse.Value += "\n" + e.Value.ToString();
                            }
                            break;
                        case "CompCP":
                            e.Name = "Com4";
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
        /// Permet de récupérer le N° affecté à une complementaire 
        /// </summary>
        /// <param name="soapElement">Element qui contient les variables nécessaires</param>
        /// <returns>Le dictionnaire des clés de la primary key à affecter à la requette</returns>
        protected override Dictionary<string, string> GetPrimaryKeysFromElement(XElement soapElement)
        {
            return new Dictionary<string, string>() 
            {
                {"Name",m_soapElementName},
                {"Com1", Tools.getElementValue(soapElement, "Com1")}
            };
        }

        /// <summary>
        /// Permet de mettre à jour le flag des complementaires dans Access
        /// </summary>
        /// <param name="value">Valeur du flag à mettre à jour dans la base de données</param>
        /// <param name="element">Element contenant les informations pour identifier la complementaire</param>
        protected override void SetFlagInAccessTo(string value, XElement element)
        {
            Dictionary<string, string> newValue = new Dictionary<string, string>() { { "Flag", value } };
            Dictionary<string, string> oldValue = new Dictionary<string, string>() { { "NumeroTeleDefaut", element.Element("Com1").Value } };
            XMLAccess.UpdateDataForTable(m_baseName, m_tableName, newValue, oldValue, false);
        }

        /// <summary>
        /// Récupère l'xml en changeant les variables techniques par des variables à libéllé
        /// </summary>
        /// <param name="element">Element contenant les variables techniques de la complemetnaire</param>
        /// <returns>L'element avec les libéllés en lieu et place des variables techniques</returns>
        protected override XElement GetLibele(XElement element)
        {
            XElement xml = new XElement(element);

            foreach (XElement el in xml.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "Com1":
                        el.Name = "Code_Complémentaire";
                        break;
                    case "Com2":
                        el.Name = "Nom_de_la_Complémentaire";
                        break;
                    case "Com3":
                        el.Name = "Adresse";
                        break;
                    case "Com4":
                        el.Name = "Code_Postal";
                        break;
                    case "Com5":
                        el.Name = "Ville";
                        break;
                    case "Com6":
                        el.Name = "Téléphone";
                        break;
                    case "Com7":
                        el.Name = "Fax";
                        break;
                    case "Com8":
                        el.Name = "Email";
                        break;
                    default:
                        break;
                }
            }

            return xml;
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
                    case "Com1":
                        //Cette variable est inclue dans le corps de la requête
                        oldValue.Add("NumeroTeleDefaut", ele.Value);
                        break;
                    case "Com2":
                        newValue.Add("CompNom", ele.Value);
                        break;
                    case "Com3":
                        string[] splitAdresse = ele.Value.Split('\n');
                        if (splitAdresse.Length >= 1) { newValue.Add("CompAdresse", splitAdresse[0]); }
                        if (splitAdresse.Length >= 2) { newValue.Add("CompAdresse2", splitAdresse[1]); }                        
                        break;
                    case "Com4":
                        newValue.Add("CompCP", ele.Value);
                        break;
                    case "Com5":
                        newValue.Add("CompVille", ele.Value);
                        break;
                    case "Com6":
                        newValue.Add("CompTel", ele.Value);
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
                XElement numTelDef = Tools.findElementByName(el, "Com1");  
                
                // Verification de la présence du N° de Téléphone par defaut
                if (numTelDef != null)
                {                  
                     // On ajoute l'élément dans le résultat
                     resultat.Add(el);
                }
            }          

            return resultat;
        }

    }
}
