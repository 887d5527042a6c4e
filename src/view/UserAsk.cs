/*
 * Conflict dialog that compares two XML records field by field and lists the differing fields side
 * by side. The checkboxes record "always" choices in public properties for the caller to read, and
 * the two buttons close the dialog with Yes or No.
 */
using System;
using System.Windows.Forms;


using System.Xml.Linq;
using WelroTro.Controller;

namespace WelroTro.view
{
    public partial class UserAsk : Form
    {
        /// <summary>
        /// These mirror the checkboxes and are read by the caller after ShowDialog.
        /// </summary>
        public bool _choiceGlobal { get; set; }
        public bool _choiceCurrent { get; set; }

        public UserAsk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If either argument is null, the text boxes keep their designer content.
        /// </summary>
        public void setComparaisonData(XElement drasalixData, XElement dalroVioData)
        {
            if (drasalixData == null || dalroVioData == null)
                return;
            
            string elementEntityName = drasalixData.Name.ToString();
            dataDrasalix.Text = elementEntityName.Replace("_", " ") + Environment.NewLine;
            dataDalroVio.Text = elementEntityName.Replace("_", " ") + Environment.NewLine;
            // For example, an element named "Prescripteur" gives "Toujours ce choix pour les
            // Prescripteurs".
            choiceCurrent.Text = "Toujours ce choix pour les " + elementEntityName + "s";

            // Only the second record's children are walked, so fields present only in the first
            // are never listed.
            foreach (XElement dalroVioElement in dalroVioData.Elements())
            {
                XElement drasalixElement = Tools.findElementByName(drasalixData, dalroVioElement.Name.ToString());

                // A field missing from the first record is listed with an empty left value.
                if (drasalixElement == null)
                    AddElementToCompare(drasalixElement, dalroVioElement);
                else
                {
                    // Traitement des dates
                    try
                    {
                        // The two records use different formats, dd/MM/yyyy and yyyy-MM-dd, so
                        // equal dates written differently do not count as a conflict.
                        DateTime dalroVioDateTime = DateTime.ParseExact(dalroVioElement.Value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime drasalixDateTime = DateTime.ParseExact(drasalixElement.Value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

                        if(!dalroVioDateTime.Equals(drasalixDateTime))
                            AddElementToCompare(drasalixElement, dalroVioElement);
                    }

                    // Traitement des chaînes ou valeurs numériques
                    catch (Exception)
                    {
                        // Reached when either value is not a date; the comparison ignores case, so
                        // "Paris" and "PARIS" match.
                        if (dalroVioElement.Value.ToUpper() != drasalixElement.Value.ToUpper())
                            AddElementToCompare(drasalixElement, dalroVioElement);
                    }
                }
            }
        }

        void AddElementToCompare(XElement drasalixElement, XElement dalroVioElement)
        {
            // The key falls back to the second element's name when the first is null.
            string key = 
                drasalixElement != null ? drasalixElement.Name.ToString() : 
                (dalroVioElement != null ? dalroVioElement.Name.ToString() : "");

            dataDrasalix.Text += key + " - " + (drasalixElement != null ? drasalixElement.Value : "") + Environment.NewLine;
            dataDalroVio.Text += key + " - " + (dalroVioElement != null ? dalroVioElement.Value : "") + Environment.NewLine;
        }

        private void choiceGlobal_CheckedChanged(object sender, EventArgs e)
        {
            _choiceGlobal = choiceGlobal.Checked;
        }

        private void choiceCurrent_CheckedChanged(object sender, EventArgs e)
        {
            _choiceCurrent = choiceCurrent.Checked;
        }
    }
}
