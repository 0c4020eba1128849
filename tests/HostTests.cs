using System.Linq;
using navonline.syrorel.Managers;
using vfponlineszamla;
using Xunit;

namespace tests
{
    /// <summary>Needs both stand-ins (stubs/start.sh): the host's calls through VFPMainManager.</summary>
    public class HostTests
    {
        [Fact]
        public void SentInvoiceIsRecordedQueriedAndFound()
        {
            var host = new VFPMainManager();
            var sent = NavSyrorelManager.SendInvoice(1);
            Assert.False(sent.ErrorResponse.IsAnyError);
            // bizfej is the primary key of NavOnlineSzamla, so Single finds at most one row for
            // invoice 1.
            var rec = NavSyrorelManager.GetSentInvoices().Single(r => r.bizfej == 1);
            Assert.Equal(sent.TransactionID, rec.tranzid);
            Assert.Equal("SZ-2026-0001", rec.szamlaszam);

            // A private person without a tax number goes out too.
            Assert.False(string.IsNullOrEmpty(NavSyrorelManager.SendInvoice(3).TransactionID));

            host.QueryAllStatus();
            Assert.All(NavSyrorelManager.GetSentInvoices(), r => Assert.Equal("DONE", r.allapot));
            Assert.Equal(sent.TransactionID, host.GetTransactionId("SZ-2026-0001"));
        }

        [Fact]
        public void ExchangeTokenWithTheStoredApiUser()
        {
            var token = NavSyrorelManager.GetExchangetoken();
            Assert.False(token.ErrorResponse.IsAnyError);
            Assert.False(string.IsNullOrEmpty(token.ExchToken));
        }

        [Fact]
        public void NumberAndDiagnosticsNeedNoServer()
        {
            var host = new VFPMainManager { InvoiceNumber = 10 };
            Assert.Equal(16, host.getszam(3));
            Assert.Equal(new[] { "proba1", "proba2" }, host.CreateDiagnostics().hibak);
        }

        [Fact]
        public void TaxpayerInfoUsesTheFirstEightDigits()
        {
            var tp = new VFPMainManager().GetTaxpayerInfo("12345678-2-42");
            Assert.Equal("Minta Kereskedelmi Kft.", tp.taxpayername);
        }
    }
}
