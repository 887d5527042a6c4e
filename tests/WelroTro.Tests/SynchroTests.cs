/*
 * Each test makes new bases, runs one Table subclass with a fixed choice, then reads columns back
 * through XMLAccess and checks which keys DoSynchro returned for sending. The two choices run on
 * separate copies, so neither sees the other's changes. The last tests check what a
 * synchronisation does to the user settings.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WelroTro.Controller;
using Xunit;

namespace WelroTro.Tests
{
    /// <summary>
    /// Table.DoSynchro on a new copy of the sample base with the service stand-in's records: the
    /// service wins (CHOICE_SMARTVITALE) or the base wins (CHOICE_SORAYA), so no dialog opens.
    /// </summary>
    public class SynchroTests
    {
        static XElement Synchronise(Table table, string basePath, PrioritaryChoice choice)
        {
            // globalChoice is static, so it is reset in finally even if DoSynchro throws;
            // otherwise later tests would inherit it.
            Manager.globalChoice = choice;
            try
            {
                // The records come straight from the service's sample data file, so no server is
                // needed.
                return table.DoSynchro(XElement.Load(Stubs.Stub("service_data.xml")).Element("Synchronisation"), basePath);
            }
            finally
            {
                Manager.globalChoice = PrioritaryChoice.CHOICE_NONE;
            }
        }

        static string Value(string basePath, string table, string column, string idColumn, string id)
        {
            // Returns, as text, the column of the row whose idColumn equals id; the tests compare
            // it with strings, including empty.
            return XMLAccess.searchDataForColumn(basePath, table, column, idColumn, id, false);
        }

        static string[] Sent(XElement sent, string key)
        {
            // Takes the value of key from each element DoSynchro returned, in order.
            return sent.Elements().Select(element => element.Element(key).Value).ToArray();
        }

        [Fact]
        public void Prescripteur()
        {
            string basePath = Stubs.MakeBases();
            XElement sent = Synchronise(new Prescripteur(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // When the service wins, its two-line address is split across the base's two address
            // columns.
            Assert.Equal("12 rue de la Paix", Value(basePath, "Prescripteur", "Adresse1Prescripteur", "CodePrescripteur", "750000003"));
            Assert.Equal("Bâtiment B", Value(basePath, "Prescripteur", "Adresse2Prescripteur", "CodePrescripteur", "750000003"));
            Assert.Equal("0140000099", Value(basePath, "Prescripteur", "TelPrescripteur", "CodePrescripteur", "750000002"));
            // With the service's choice only 750000001 is returned for sending; with the base's
            // choice below, the conflicting 750000002 is returned as well.
            Assert.Equal(new[] { "750000001" }, Sent(sent, "Pre1"));
            // The row returned for sending has an empty Flag afterwards.
            Assert.Equal("", Value(basePath, "Prescripteur", "Flag", "CodePrescripteur", "750000001"));

            // A new copy, so the second choice starts from the untouched base.
            basePath = Stubs.MakeBases();
            sent = Synchronise(new Prescripteur(), basePath, PrioritaryChoice.CHOICE_SORAYA);

            Assert.Equal("0140000002", Value(basePath, "Prescripteur", "TelPrescripteur", "CodePrescripteur", "750000002"));
            Assert.Equal(new[] { "750000001", "750000002" }, Sent(sent, "Pre1"));
        }

        [Fact]
        public void ATableWhoseNameBeginsWithTheTablesIsLeftAside()
        {
            string basePath = Stubs.MakeBases();
            // Python's sqlite3 writes to the base directly, since the sample bases are SQLite
            // files; the copied table repeats every Prescripteur row.
            Stubs.Python("-c", "import sqlite3, sys; db = sqlite3.connect(sys.argv[1]); "
                + "db.execute('CREATE TABLE PrescripteurArchive AS SELECT * FROM Prescripteur'); db.commit()", basePath).WaitForExit();

            XElement sent = Synchronise(new Prescripteur(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // The same single key as in the Prescripteur test shows that the copied table's rows
            // were not read.
            Assert.Equal(new[] { "750000001" }, Sent(sent, "Pre1"));
        }

        [Fact]
        public void Organisme()
        {
            string basePath = Stubs.MakeBases();
            XElement sent = Synchronise(new Organisme(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // The service's organism address is split into two columns, and 021690000 takes the
            // service's telephone.
            Assert.Equal("3 quai du Port", Value(basePath, "Organisme", "AdresseOrganisme", "CodeOrganisme", "031330000"));
            Assert.Equal("CS 10001", Value(basePath, "Organisme", "Adresse2Organisme", "CodeOrganisme", "031330000"));
            Assert.Equal("0474459999", Value(basePath, "Organisme", "TelOrganisme", "CodeOrganisme", "021690000"));
            Assert.Equal(new[] { "011750000" }, Sent(sent, "Org1"));

            basePath = Stubs.MakeBases();
            sent = Synchronise(new Organisme(), basePath, PrioritaryChoice.CHOICE_SORAYA);

            // When the base wins, 021690000 keeps its telephone and is returned for sending with
            // 011750000.
            Assert.Equal("0474450000", Value(basePath, "Organisme", "TelOrganisme", "CodeOrganisme", "021690000"));
            Assert.Equal(new[] { "011750000", "021690000" }, Sent(sent, "Org1"));
        }

        [Fact]
        public void Complementaire()
        {
            string basePath = Stubs.MakeBases();
            XElement sent = Synchronise(new Complementaire(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // Complementaire rows are found by NumeroTeleDefaut.
            Assert.Equal("2 cours Mirabeau", Value(basePath, "Complementaire", "CompAdresse", "NumeroTeleDefaut", "0800333333"));
            Assert.Equal("BP 12", Value(basePath, "Complementaire", "CompAdresse2", "NumeroTeleDefaut", "0800333333"));
            Assert.Equal("ROUBAIX", Value(basePath, "Complementaire", "CompVille", "NumeroTeleDefaut", "0800222222"));
            Assert.Equal(new[] { "0800111111" }, Sent(sent, "Com1"));

            basePath = Stubs.MakeBases();
            sent = Synchronise(new Complementaire(), basePath, PrioritaryChoice.CHOICE_SORAYA);

            Assert.Equal("LILLE", Value(basePath, "Complementaire", "CompVille", "NumeroTeleDefaut", "0800222222"));
            Assert.Equal(new[] { "0800111111", "0800222222" }, Sent(sent, "Com1"));
        }

        [Fact]
        public void Patient()
        {
            string basePath = Stubs.MakeBases();
            XElement sent = Synchronise(new Patient(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // the foreign birth date 1960-02-30, the organism code, the defaults of empty fields
            string[] inserted = { "DateNaissEtr", "Etranger", "GrandRégime", "CaisseCAS", "CentreCAS", "JustifExo", "NatureAssurance", "Taux", "Adresse2Assuré" };
            // Expected values follow the order of inserted, one column each, for the row with N°SS
            // 160021300000303.
            Assert.Equal(new[] { "600230", "1", "03", "133", "000", "4", "10", "100", "Appartement 12" },
                inserted.Select(column => Value(basePath, "Assurés", column, "N°SS", "160021300000303")));
            // Index 3 after splitting on the opening tag is the third row's text; its first ten
            // characters are the yyyy-MM-dd date stored in DateNaissance.
            Assert.Equal("1960-01-01", XMLAccess.GetXMLFromDB(basePath, "Assurés", false).Split(new[] { "<DateNaissance>" }, 0)[3].Substring(0, 10));
            Assert.Equal("0602020299", Value(basePath, "Assurés", "NuméroTélAssuré", "N°SS", "275036900000202"));
            Assert.Equal("999", Value(basePath, "Assurés", "CentreCAS", "N°SS", "275036900000202"));
            Assert.Equal(new[] { "180017500000101" }, Sent(sent, "Pat1"));

            basePath = Stubs.MakeBases();
            sent = Synchronise(new Patient(), basePath, PrioritaryChoice.CHOICE_SORAYA);

            Assert.Equal("0602020202", Value(basePath, "Assurés", "NuméroTélAssuré", "N°SS", "275036900000202"));
            Assert.Equal(new[] { "180017500000101", "275036900000202" }, Sent(sent, "Pat1"));
            // Pat9 is in dd/MM/yyyy, the form the OleDb layer binds as a date.
            Assert.Equal("08/03/1975", sent.Elements().Last().Element("Pat9").Value);
        }

        [Fact]
        public void AyantDroit()
        {
            string basePath = Stubs.MakeBases();
            // Patients go first so that the new ayant droit's assuré is already in Assurés.
            Synchronise(new Patient(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);
            XElement sent = Synchronise(new AyantDroit(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            // the CodeAssuré of the inserted patient, looked up from the N°SS, and the default rate
            Assert.Equal("Léa", Value(basePath, "Ayant Droit", "PrenomAyantdroit", "CodeAssuré", "3"));
            Assert.Equal("100", Value(basePath, "Ayant Droit", "TauxAyantdroit", "CodeAssuré", "3"));
            Assert.Equal("Hugues", Value(basePath, "Ayant Droit", "PrenomAyantdroit", "CodeAssuré", "2"));
            Assert.Equal(new[] { "180017500000101" }, Sent(sent, "Aya1"));

            basePath = Stubs.MakeBases();
            sent = Synchronise(new AyantDroit(), basePath, PrioritaryChoice.CHOICE_SORAYA);

            Assert.Equal("Hugo", Value(basePath, "Ayant Droit", "PrenomAyantdroit", "CodeAssuré", "2"));
            Assert.Equal(new[] { "180017500000101", "275036900000202" }, Sent(sent, "Aya1"));
            // Aya2 is the date in dd/MM/yyyy.
            Assert.Equal("05/03/2005", sent.Elements().Last().Element("Aya2").Value);
        }

        [Fact]
        public void ACompleteSynchroSendsEveryRowOnce()
        {
            string basePath = Stubs.MakeBases();
            // SynchroComplete makes every row be returned, not only the flagged ones; the test
            // expects the synchronisation to reset it.
            Properties.Settings.Default.SynchroComplete = true;

            XElement sent = Synchronise(new Complementaire(), basePath, PrioritaryChoice.CHOICE_SMARTVITALE);

            Assert.Equal(new[] { "0800111111", "0800222222", "0800333333" }, Sent(sent, "Com1"));
            Assert.False(Properties.Settings.Default.SynchroComplete);
        }

        [Fact]
        public void ASynchroKeepsTheVersionAtItsDefault()
        {
            Synchronise(new Complementaire(), Stubs.MakeBases(), PrioritaryChoice.CHOICE_SMARTVITALE);

            // A new Settings reads the saved values rather than Default in memory, so this checks
            // what was saved for Version.
            Assert.Equal("1.0.0", new Properties.Settings().Version);
        }
    }
}
