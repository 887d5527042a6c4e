/*
 * Keeps per-database login and password in Sync.xml in the working directory, one Sheet element
 * per base keyed by its Name attribute. The login is stored under "screen" and the password under
 * "Error", both passed through Crypt with passPhrase. The constructor creates an empty file when
 * none exists, or loads the matching Sheet. The getters and setters change memory only, and
 * SetConf writes back to disk.
 */
using System;
using System.IO;
using System.Xml.Linq;
using WelroTro;
using System.Linq;

namespace WelroTro.Controller
{
    class ConfXML
    {
        private const string CheminConf = "Sync.xml";
        private string login = "";
        private string mdp = "";
        private string m_base;
        private bool BaseAlreadyInConf;
        private XElement FichierConf;
        private string passPhrase = "<PASSPHRASE>";

        public ConfXML(string Base)
        {
            m_base = Base; 
            BaseAlreadyInConf = false;
            // A new file has no Sheet, so BaseAlreadyInConf stays false and SetConf will append
            // one.
            if (!File.Exists(CheminConf))
            {
                TextReader tr = new StringReader("<Racine>" + "</Racine>");
                FichierConf = XElement.Load(tr);
                FichierConf.Save(CheminConf);
                return;
            }
            FichierConf = XElement.Load(CheminConf);
            // If several Sheets share this name, the values of the last one are kept.
            foreach (XElement sheet in FichierConf.Elements("Sheet").Where(el => (string)el.Attribute("Name") == Base)) 
            {
                // A matching Sheet without a screen or Error child throws here, because Element
                // returns null.
                login = (Crypt.Decrypt(sheet.Element("screen").Value, passPhrase));
                mdp = (Crypt.Decrypt(sheet.Element("Error").Value, passPhrase));
                BaseAlreadyInConf = true;
            }

        }

        public string Getlogin()
        {
            return login;
        }


        public string GetMdp()
        {
            return mdp;
        }

        public void Setlogin(string login)
        {
            this.login=login;
        }


        public void SetMdp(string Mpass)
        {
            mdp = Mpass;
        }



        /// <summary>
        /// Updates every Sheet with this name, or appends a new one, then saves the whole file. It
        /// always returns true; file errors throw instead.
        /// </summary>
        public bool SetConf(string login, string Motdepasse)
        {

            this.login = login;
            mdp = Motdepasse;
            if (BaseAlreadyInConf)
            {
                foreach (XElement sheet in FichierConf.Elements("Sheet").Where(el => (string)el.Attribute("Name") == m_base))
                {
                    sheet.Element("screen").Value =Crypt.Encrypt(this.login,passPhrase);
                    sheet.Element("Error").Value = Crypt.Encrypt(mdp,passPhrase); 
                }
            }
            else
            {
                XElement NewData = new XElement("Sheet",
                    new XAttribute("Name", m_base ?? ""),
                    new XElement("Error", Crypt.Encrypt(mdp, passPhrase)),
                    new XElement("screen", Crypt.Encrypt(this.login, passPhrase)));
                FichierConf.Add(NewData);
                BaseAlreadyInConf = true;

            }
            FichierConf.Save(CheminConf);
            return true;
        }
    }
}
