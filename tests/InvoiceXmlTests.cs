/*
 * Unit tests for building invoice XML. Each test fills an invoice object with a fixed seller,
 * buyer and dates, lets XMLInvoiceUtil build the invoice element, and reads values back by local
 * name in the data namespace. The tests check grouping and rounding by VAT rate, zero-rate
 * exemption reasons, unit-of-measure mapping, and how storno and modify invoices refer to the
 * original, including the operation hash. Invoice and Line are public so that the API tests reuse
 * the same fixture.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using navonline.DTO;
using navonline.Managers;
using Xunit;

namespace tests
{
    public class InvoiceXmlTests
    {
        /// <summary>
        /// Every lookup below uses this namespace; Build moves elements that have no namespace into
        /// it, so one name form finds them all.
        /// </summary>
        static readonly XNamespace d = NavMainManager.nsData;

        /// <summary>
        /// Builds a domestic HUF invoice at rate 1 with zero-rate reason AAM and appends the given
        /// lines in order, so line numbers follow the argument order.
        /// </summary>
        public static navSzamla Invoice(params navTetel[] lines)
        {
            var sz = new navSzamla
            {
                Szamlaszam = "SZ-1", Kelt = new DateTime(2026, 11, 2), Teljesites = new DateTime(2026, 11, 3),
                Devizanem = "HUF", Arfolyam = 1, NullasAfaIndoklas = "AAM",
                Elado = new navElado { Nev = "Elado", Adoszam = "11111111-2-42", Iranyitoszam = "1111", Varos = "Budapest", Utca = "Fo utca 1" },
                Vevo = new navVevo { Nev = "Vevo", Adoszam = "12345678-2-42", Iranyitoszam = "1051", Varos = "Budapest", Utca = "Fo utca 12", CustomerVatStatus = CustomerVatStatusEnum.Domestic }
            };
            sz.Tetelek.AddRange(lines);
            return sz;
        }

        /// <summary>
        /// afa is the VAT rate as a whole percent, e.g. 27 for 27%.
        /// </summary>
        public static navTetel Line(decimal qty, decimal price, int afa, string unit = "db")
        {
            return new navTetel { Cikknev = "Cikk", Mennyiseg = qty, Egysegar = price, Afa = afa, MEgyseg = unit };
        }

        static XElement Build(navSzamla sz)
        {
            var doc = XMLInvoiceUtil.createInvoiceElement(sz);
            // Elements built without a namespace are renamed into the data namespace, so V and N,
            // which search by d plus the local name, also find them.
            foreach (var e in doc.Root.DescendantsAndSelf().Where(e => e.Name.Namespace == ""))
                e.Name = d + e.Name.LocalName;
            return doc.Root;
        }

        /// <summary>
        /// Returns the text of the first descendant with that local name; First throws when there
        /// is none, so a missing element fails the test.
        /// </summary>
        static string V(XElement e, string name) => e.Descendants(d + name).First().Value;

        /// <summary>
        /// Parsing with the invariant culture reads the decimal point the same way under any
        /// machine locale.
        /// </summary>
        static decimal N(XElement e, string name) => decimal.Parse(V(e, name), System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void SummaryGroupsByVatRateAndTotalsLines()
        {
            // Worked numbers: 2×45000 gives 90000 net and 24300 VAT at 27%; 3×5990 gives 17970 net
            // and 898.50 VAT at 5%; 1×0.125 gives 0.125 net on the third line.
            var x = Build(Invoice(Line(2, 45000, 27), Line(3, 5990, 5), Line(1, 0.125m, 27)));
            var groups = x.Descendants(d + "summaryByVatRate").ToList();
            Assert.Equal(2, groups.Count);
            Assert.Equal(0.27m, N(groups[0], "vatPercentage"));
            // The 27% group net of 90000.13 is 90000 plus the third line's rounded 0.13; its VAT
            // of 24300.03 is 24300 plus 0.125×0.27 = 0.03375, rounded to 0.03.
            Assert.Equal(90000.13m, N(groups[0], "vatRateNetAmount"));
            Assert.Equal(24300.03m, N(groups[0], "vatRateVatAmount"));
            Assert.Equal(17970.00m, N(groups[1], "vatRateNetAmount"));
            Assert.Equal(898.50m, N(groups[1], "vatRateVatAmount"));
            Assert.Equal(107970.13m, N(x, "invoiceNetAmount"));
            // Gross is total net plus both group VAT amounts: 107970.13 + 24300.03 + 898.50 =
            // 133168.66.
            Assert.Equal(133168.66m, N(x, "invoiceGrossAmount"));

            var lines = x.Descendants(d + "line").ToList();
            Assert.Equal(new[] { "1", "2", "3" }, lines.Select(l => V(l, "lineNumber")));
            Assert.Equal(90000m, N(lines[0], "lineNetAmount"));
            Assert.Equal(24300m, N(lines[0], "lineVatAmount"));
            Assert.Equal(114300m, N(lines[0], "lineGrossAmountNormal"));
            // 0.125 is expected as 0.13, so a midpoint rounds up here and not to the even 0.12.
            Assert.Equal(0.13m, N(lines[2], "lineNetAmount"));
            // A plain invoice, with neither the storno nor the modify flag set, must carry no
            // reference to an original.
            Assert.Empty(x.Descendants(d + "invoiceReference"));
        }

        [Fact]
        public void ZeroRateUsesExemptionAndUnknownReasonThrows()
        {
            var sz = Invoice(Line(1, 100, 0));
            // The same invoice object is changed and rebuilt for each reason, so every step keeps
            // all earlier settings except NullasAfaIndoklas.
            sz.NullasAfaIndoklas = "TAM";
            var x = Build(sz);
            Assert.Equal("TAM", V(x.Descendants(d + "lineVatRate").First(), "case"));
            Assert.Equal("TAM", V(x.Descendants(d + "summaryByVatRate").First(), "case"));
            sz.NullasAfaIndoklas = "FORD";
            // FORD is expected to set the domestic reverse-charge flag.
            Assert.Equal("true", V(Build(sz), "vatDomesticReverseCharge"));
            sz.NullasAfaIndoklas = "XYZ";
            // An unknown reason must fail while the element is being built, so no XML comes back.
            Assert.Throws<ArgumentException>(() => XMLInvoiceUtil.createInvoiceElement(sz));
        }

        [Theory]
        [InlineData("db", "PIECE")]
        [InlineData("kg ", "KILOGRAM")]
        [InlineData("doboz", "CARTON")]
        [InlineData("csomag", "PACK")]
        [InlineData("rekesz", "OWN")]
        public void UnitsMapToTheApiList(string unit, string expected)
        {
            // Each case builds a one-line invoice with that unit; the case 'kg ' checks that the
            // trailing space is removed before mapping.
            var line = Build(Invoice(Line(1, 10, 27, unit))).Descendants(d + "line").First();
            Assert.Equal(expected, V(line, "unitOfMeasure"));
            // The own-unit field keeps the trimmed unit as written, even when it maps to a
            // standard code; rekesz has no standard code and maps to OWN.
            Assert.Equal(unit.Trim(), V(line, "unitOfMeasureOwn"));
        }

        [Fact]
        public void StornoAndModifyReferToTheOriginal()
        {
            var sz = Invoice(Line(-1, 100, 27), Line(-2, 50, 27));
            sz.Storno = true;
            // The trailing space checks that the original invoice number is trimmed.
            sz.EredetiSzamlaszam = "SZ-0 ";
            var x = Build(sz);
            Assert.Equal("SZ-0", V(x, "originalInvoiceNumber"));
            // With EredetiTetelSzam not set, the two lines are expected to refer to 3 and 4.
            Assert.Equal(new[] { "3", "4" }, x.Descendants(d + "lineNumberReference").Select(e => e.Value));

            sz.Modosito = true;
            sz.EredetiTetelSzam = 5;
            // With EredetiTetelSzam set to 5, the references continue after it: 6 and 7 for the
            // two lines.
            Assert.Equal(new[] { "6", "7" }, Build(sz).Descendants(d + "lineNumberReference").Select(e => e.Value));

            string hash;
            // The returned operation element is searched without a namespace, and the hash comes
            // back through the out parameter.
            var op = XMLInvoiceUtil.createInvoiceXML(sz, out hash);
            var data = op.Descendants("invoiceData").First().Value;
            Assert.Equal("MODIFY", op.Descendants("invoiceOperation").Last().Value);
            // The hash is the SHA3-512 of the operation name followed by the invoiceData text,
            // both as found in the returned element.
            Assert.Equal(SHA3Util.calcsha3_512("MODIFY" + data), hash);
        }
    }
}
