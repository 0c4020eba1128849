using System.IO;
using System.Linq;
using System.Xml.Linq;
using Syrorel.Navexp;
using Syrorel.Navexp.Dataprovider;
using Syrorel.Navexp.Exporter;
using Xunit;

namespace tests
{
    /// <summary>Needs the SQL Server stand-in (stubs/start.sh) and szamlamester.ini in the working folder.</summary>
    public class ExportTests
    {
        static readonly XNamespace ns = "http://schemas.nav.gov.hu/2013/szamla";

        /// <summary>
        /// Parses with the invariant culture so the decimal point in the XML is read the same under
        /// any machine culture.
        /// </summary>
        static decimal N(XElement e, string name) => decimal.Parse(e.Element(ns + name).Value, System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void ExportByDateRangeWritesInvoicesItemsAndSummary()
        {
            var filter = new screen_filter { DateFilterActiv = true, StartDate = new System.DateTime(2026, 11, 1), EndDate = new System.DateTime(2026, 11, 30) };
            var x = XElement.Parse(XMLGenerator.GenerateXML(ExportDataprovider.GetData(filter)));

            Assert.Equal("2", x.Element(ns + "export_szla_db").Value);
            Assert.Equal("2026-11-01", x.Element(ns + "kezdo_ido").Value);
            Assert.Equal("SZ-2026-0001", x.Element(ns + "kezdo_szla_szam").Value);
            Assert.Equal("SZ-2026-0002", x.Element(ns + "zaro_szla_szam").Value);
            var szamla = x.Elements(ns + "szamla").First();
            Assert.Equal("11111111-2-42", szamla.Element(ns + "szamlakibocsato").Element(ns + "adoszam").Value);
            Assert.Equal("Minta Kereskedelmi Kft.", szamla.Element(ns + "vevo").Element(ns + "nev").Value);
            var items = szamla.Elements(ns + "termek_szolgaltatas_tetelek").ToList();
            Assert.Equal(new[] { "Irodaszék", "Szakkönyv" }, items.Select(i => i.Element(ns + "termeknev").Value));
            // Second line: a net of 17970 at 5% gives 898.50 VAT and 18868.50 gross.
            Assert.Equal(898.50m, N(items[1], "adoertek"));
            Assert.Equal(18868.50m, N(items[1], "bruttoar"));
            var osszesites = szamla.Element(ns + "osszesites");
            Assert.Equal(2, osszesites.Elements(ns + "afarovat").Count());
            var vegosszeg = osszesites.Element(ns + "vegosszeg");
            // The other line adds 90000 net and 24300 VAT (27%). So 90000 + 17970 = 107970 net,
            // 24300 + 898.50 = 25198.50 VAT and 133168.50 gross. The two different rates give the
            // two afarovat sections above.
            Assert.Equal(107970m, N(vegosszeg, "nettoarossz"));
            Assert.Equal(25198.50m, N(vegosszeg, "afaertekossz"));
            Assert.Equal(133168.50m, N(vegosszeg, "bruttoarossz"));
            Assert.Equal("HUF", szamla.Element(ns + "nem_kotelezo").Element(ns + "penznem").Value);
            Assert.Equal(new[] { "fiz_hatarido", "penznem" }, szamla.Element(ns + "nem_kotelezo").Elements().Select(e => e.Name.LocalName));

            // The expected values fit 3 × 33.33 = 99.99 net at 27%: 26.9973 rounds to 27.00 VAT,
            // and 99.99 + 27.00 = 126.99 gross.
            var tetel = new bizonylat_tetel(1, "Toll", 1, 3, 33.33m, "db", 27, 0, 0, 0);
            Assert.Equal(27.00m, tetel.afatartalom);
            Assert.Equal(126.99m, tetel.bruttoertek);
        }

        [Fact]
        public void ExportByNumberRangeKeepsTheYear()
        {
            var file = Path.GetTempFileName();
            // The range starts at a 2025 number, but year 2026 keeps only the 2026 invoices.
            // Because "numbers" is given, the date range does not filter.
            Assert.Equal(0, Program.Main(new[] { "export", file, "2026-01-01", "2026-12-31", "numbers", "SZ-2025-0001", "SZ-2026-0002", "year", "2026" }));
            var x = XElement.Load(file);
            Assert.Equal(new[] { "SZ-2026-0001", "SZ-2026-0002" }, x.Descendants(ns + "szlasorszam").Select(e => e.Value));
            Assert.Equal("Tanácsadás", x.Descendants(ns + "termeknev").Last().Value);
        }

        [Fact]
        public void PartnerCheckListsIncompleteAddressUntilItIsSaved()
        {
            var file = Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted here to let File.Exists show
            // whether the export wrote it.
            File.Delete(file);
            var check = new[] { "export", file, "2026-11-01", "2026-11-30", "check" };
            var filter = new screen_filter { DateFilterActiv = true, StartDate = new System.DateTime(2026, 11, 1), EndDate = new System.DateTime(2026, 11, 30), PartnerCheck = true };
            var wrong = Assert.Single(ExportDataprovider.GetData(filter).CheckAddress());
            Assert.Equal(2, wrong.PartnerID);
            Assert.Equal(2, Program.Main(check));
            Assert.False(File.Exists(file));

            Assert.Equal(0, Program.Main(new[] { "partner", "2", "nav_irsz=6720", "nav_kozterulet_jellege=utca" }));
            var partner = PartnerDataProvider.GetById(2);
            Assert.Equal("6720", partner.nav_irsz);
            Assert.Equal("utca", partner.nav_kozterulet_jellege);
            // A field not named on the command line keeps its stored value, so the save does not
            // clear the rest of the address.
            Assert.Equal("Kárász", partner.nav_kozterulet_neve);
            Assert.Equal(0, Program.Main(check));
            Assert.True(File.Exists(file));
        }
    }
}
