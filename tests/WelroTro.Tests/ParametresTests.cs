/*
 * Fills the Taxis table from Parametres.mdb in a folder of new sample bases, and checks the base
 * names in table order and the first base's path.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace WelroTro.Tests
{
    public class ParametresTests
    {
        [Fact]
        public void TaxisTableAdapterFillListsTheBasesOfParametres()
        {
            string basePath = Stubs.MakeBases();
            // The adapter's connection string holds |DataDirectory|, which is resolved from this
            // AppDomain value.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetDirectoryName(basePath));
            ParametresDataSet dataSet = new ParametresDataSet();

            new ParametresDataSetTableAdapters.TaxisTableAdapter().Fill(dataSet.Taxis);

            Assert.Equal(new[] { "Taxi Martin", "Taxi Durand" }, dataSet.Taxis.Rows.Cast<DataRow>().Select(row => row["NomTaxi"]));
            Assert.Equal(basePath, dataSet.Taxis.Rows[0]["Chemin"]);
        }
    }
}
