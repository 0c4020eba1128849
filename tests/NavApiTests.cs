/*
 * Integration tests against a running invoice API service whose address comes from App.config.
 * They cover token exchange, sending an invoice and reading its status back, the rejection of an
 * invoice whose summary disagrees with its lines, and a taxpayer query. Each test builds its own
 * manager from the same fixed credentials.
 */
using System;
using navonline.Managers;
using Xunit;

namespace tests
{
    /// <summary>Needs the online invoice API stand-in (stubs/start.sh); its address is in App.config.</summary>
    public class NavApiTests
    {
        static NavMainManager Manager(string password = "Teszt-Jelszo-2026")
        {
            // The arguments are login, password, signing key, exchange key and seller tax number,
            // in the same order that NavSyrorelManager reads them from SystemPrefs.
            return new NavMainManager("szmteszt01", password, "ab-cdef-0123-4567-89ab-cdef0123ABCD", "3A0E57AF2B440DDD", "11111111-2-42");
        }

        [Fact]
        public void TokenExchangeDecodesTokenAndRejectsWrongPassword()
        {
            var token = Manager().GetExchangetoken();
            Assert.False(token.ErrorResponse.IsAnyError);
            Assert.False(string.IsNullOrEmpty(token.ExchToken));

            // A wrong password must come back as an error reply with an empty string token,
            // neither null nor an exception.
            var bad = Manager("rossz").GetExchangetoken();
            Assert.True(bad.ErrorResponse.IsAnyError);
            Assert.Equal("", bad.ExchToken);
        }

        [Fact]
        public void SentInvoiceIsDoneAndFoundByNumber()
        {
            var nav = Manager();
            var sz = InvoiceXmlTests.Invoice(InvoiceXmlTests.Line(2, 45000, 27), InvoiceXmlTests.Line(3, 5990, 5));
            // Ten hex digits of a new GUID give each run an invoice number that has not been sent
            // before.
            sz.Szamlaszam = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var sent = nav.SendInvoice(sz);
            Assert.False(sent.ErrorResponse.IsAnyError);
            Assert.False(string.IsNullOrEmpty(sent.TransactionID));

            var status = nav.GetInvoicestatus(sent.TransactionID);
            Assert.Equal("DONE", status.invoiceStatus);
            Assert.Empty(status.BusinessValidationMessages);
            // GetInvoiceData maps an invoice number to its transaction id and returns an empty
            // string for an unknown number.
            Assert.Equal(sent.TransactionID, nav.GetInvoiceData(sz.Szamlaszam));
            Assert.Equal("", nav.GetInvoiceData("NINCS-ILYEN"));
        }

        [Fact]
        public void SummaryThatDisagreesWithLinesIsAborted()
        {
            var nav = Manager();
            // Each line rounds 0.005 up to 0.01, while the summary rounds their 0.010 sum to 0.01.
            var sz = InvoiceXmlTests.Invoice(InvoiceXmlTests.Line(1, 0.005m, 27), InvoiceXmlTests.Line(1, 0.005m, 27));
            sz.Szamlaszam = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var status = nav.GetInvoicestatus(nav.SendInvoice(sz).TransactionID);
            Assert.Equal("ABORTED", status.invoiceStatus);
            Assert.Equal("ERROR", Assert.Single(status.BusinessValidationMessages).validationResultCode);
        }

        [Fact]
        public void TaxpayerQueryAnswersNameAndAddress()
        {
            // The query uses the eight-digit core of the buyer tax number in the invoice fixture;
            // the street comes back joined into one string.
            var tp = Manager().QueryTaxpayer("12345678");
            Assert.Equal("Minta Kereskedelmi Kft.", tp.taxpayername);
            Assert.Equal("1051", tp.postalcode);
            Assert.Equal("Budapest", tp.city);
            Assert.Equal("Fő utca 12", tp.utca);
        }
    }
}
