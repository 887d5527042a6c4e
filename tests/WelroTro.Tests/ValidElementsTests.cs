/*
 * Checks GetOnlyValidElements for four tables, each given a NewDataSet root of rows and returning
 * the rows it keeps, which are the ones that may be sent to the service. Each table has its own
 * key rules: code lengths for Prescripteur and Organisme, a 15-character number plus a rate for
 * Patient, and number, date and rank for AyantDroit. A separate test checks which fields survive
 * in a kept row.
 */
using System.Linq;
using System.Xml.Linq;
using WelroTro.Controller;
using Xunit;

namespace WelroTro.Tests
{
    /// <summary>
    /// GetOnlyValidElements: the rows that may be sent to the service.
    /// </summary>
    public class ValidElementsTests
    {
        /// <summary>
        /// Each nested subclass only makes the inherited GetOnlyValidElements callable from the
        /// tests and changes nothing else.
        /// </summary>
        class ValidPrescripteur : Prescripteur { public XElement Valid(XElement root) { return GetOnlyValidElements(root); } }
        class ValidOrganisme : Organisme { public XElement Valid(XElement root) { return GetOnlyValidElements(root); } }
        class ValidPatient : Patient { public XElement Valid(XElement root) { return GetOnlyValidElements(root); } }
        class ValidAyantDroit : AyantDroit { public XElement Valid(XElement root) { return GetOnlyValidElements(root); } }

        /// <summary>
        /// Field names are the table name's first three letters plus a 1-based index, so "Patient"
        /// gives Pat1, Pat2 and so on, and a twelfth value lands in Pat12.
        /// </summary>
        static XElement Rows(string name, params string[][] rows)
        {
            return new XElement("NewDataSet", rows.Select(fields =>
                new XElement(name, fields.Select((value, i) => new XElement(name.Substring(0, 3) + (i + 1), value)))));
        }

        /// <summary>
        /// The first field of each kept row is its key, returned in the order the rows come back.
        /// </summary>
        static string[] Keys(XElement valid)
        {
            return valid.Elements().Select(row => row.Elements().First().Value).ToArray();
        }

        [Fact]
        public void PrescripteurAndOrganismeCodesHaveEightOrNineCharacters()
        {
            // Lengths 7 to 10 bracket the accepted range, so only the 8- and 9-character codes
            // should survive in both tables.
            string[][] codes = { new[] { "1234567" }, new[] { "12345678" }, new[] { "123456789" }, new[] { "1234567890" } };

            Assert.Equal(new[] { "12345678", "123456789" }, Keys(new ValidPrescripteur().Valid(Rows("Prescripteur", codes))));
            Assert.Equal(new[] { "12345678", "123456789" }, Keys(new ValidOrganisme().Valid(Rows("Organisme", codes))));
        }

        [Fact]
        public void PatientNeedsAFifteenCharacterNumberAndARateFrom0To100()
        {
            // Eleven empty fields place the rate in Pat12; only the number and the rate carry
            // values.
            XElement rows = Rows("Patient",
                new[] { "18001750000010", "", "", "", "", "", "", "", "", "", "", "50" },
                new[] { "180017500000101", "", "", "", "", "", "", "", "", "", "", "120" },
                new[] { "180017500000102", "", "", "", "", "", "", "", "", "", "", "-5" },
                new[] { "180017500000103", "", "", "", "", "", "", "", "", "", "", "abc" });

            XElement valid = new ValidPatient().Valid(rows);

            // The 14-character number and the non-numeric rate drop their rows.
            Assert.Equal(new[] { "180017500000101", "180017500000102" }, Keys(valid));
            // Out-of-range rates keep their rows but come back clamped: 120 becomes 100 and -5
            // becomes 0.
            Assert.Equal(new[] { "100", "0" }, valid.Elements().Select(row => row.Element("Pat12").Value));
        }

        [Fact]
        public void AyantDroitNeedsItsKeysAndARankFrom1To9()
        {
            // Ranks 0 and 10 fall outside 1 to 9, the fifth row has a 14-character number and the
            // sixth an empty date, so only rows two and three pass.
            XElement rows = Rows("AyantDroit",
                new[] { "180017500000101", "15/06/2010", "0" },
                new[] { "180017500000102", "15/06/2010", "1" },
                new[] { "180017500000103", "15/06/2010", "9" },
                new[] { "180017500000104", "15/06/2010", "10" },
                new[] { "18001750000010", "15/06/2010", "1" },
                new[] { "180017500000106", "", "1" });

            Assert.Equal(new[] { "180017500000102", "180017500000103" }, Keys(new ValidAyantDroit().Valid(rows)));
        }

        [Fact]
        public void OnlyTheNumberedFieldsOfTheTableWithAValueAreKept()
        {
            // Aya4 holds only a space and Aya5 nothing, so both are dropped. Aya2Etr has text
            // after its number, Pat7 carries another table's prefix and Flag has no number, so
            // none of them are kept.
            XElement row = new XElement("AyantDroit",
                new XElement("Aya1", "180017500000101"), new XElement("Aya2", "15/06/2010"), new XElement("Aya3", "1"),
                new XElement("Aya4", " "), new XElement("Aya5", ""), new XElement("Aya12", "x"),
                new XElement("Aya2Etr", "100615"), new XElement("Pat7", "x"), new XElement("Flag", "A"));

            XElement valid = new ValidAyantDroit().Valid(new XElement("NewDataSet", row));

            Assert.Equal(new[] { "Aya1", "Aya2", "Aya3", "Aya12" }, valid.Element("AyantDroit").Elements().Select(field => field.Name.LocalName));
        }
    }
}
