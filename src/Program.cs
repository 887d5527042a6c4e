/*
 * Sets the DataDirectory used by the data set, then runs the main form.
 */
using System;
using System.Windows.Forms;

namespace WelroTro
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            SetParametresMdbPath();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Demar());
        }

        /// <summary>
        /// The VirtualStore copy is checked first, so it wins over the copy in the fixed folder. If
        /// neither file exists, DataDirectory is left unset and the default resolution applies.
        /// </summary>
        static void SetParametresMdbPath()
        {
            // Windows Vista +
            string ssPath = @"C:\Program Files\DRASALIX TAXI";
            string actualPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\VirtualStore\Program Files\DRASALIX TAXI";
            if (System.IO.File.Exists(actualPath + @"\Parametres.mdb"))
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", actualPath);
                return;
            }
            if (System.IO.File.Exists(ssPath + @"\Parametres.mdb"))
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", ssPath);
                return;
            }
        }
    }
}
