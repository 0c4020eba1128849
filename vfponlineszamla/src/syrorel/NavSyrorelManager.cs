/*
 * Static entry points for the WPF windows. Each API call builds a new NavMainManager from five
 * SystemPrefs values, and sent invoices are tracked in NavOnlineSzamla rows keyed by bizfej.
 * SendInvoice reads today's export, converts one invoice and its lines to navSzamla and sends it;
 * only when a transaction id comes back does it insert or update the row with status RECEIVED.
 * QueryAllInvoiceState later replaces that status with what the API reports for each unfinished
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using navonline.core.NAVClasses;
using navonline.DTO;
using navonline.Managers;
using Syrorel.Navexp;
using Syrorel.Navexp.Dataprovider;
using Syrorel.Navexp.DataModel;

namespace navonline.syrorel.Managers
{
    /// <summary>
    /// Joins the invoicing database and the online invoice API: the API user comes from
    /// SystemPrefs, invoices are read through the export, and sent ones are recorded in
    /// dbo.NavOnlineSzamla.
    /// </summary>
    public static class NavSyrorelManager
    {
        static NavMainManager CreateManager()
        {
            // The indexes on the next line pick the values by position, so they follow the order
            // of the names passed here.
            var v = SystemPrefs_DataProvider.GetPrefValues("NAV_LOGIN", "NAV_PASSWORD", "NAV_ALAIROKULCS", "NAV_CSEREKULCS", "CEGADO");
            return new NavMainManager(v[0], v[1], v[2], v[3], v[4]);
        }

        public static ExchangeTokenResult GetExchangetoken()
        {
            return CreateManager().GetExchangetoken();
        }

        public static string QueryInvoiceData(string szamlaszam)
        {
            return CreateManager().GetInvoiceData(szamlaszam);
        }

        public static QueryTaxpayerResponse QueryTaxPayer(string adoszam)
        {
            return CreateManager().QueryTaxpayer(adoszam);
        }

        public static List<NavOnlineSzamla> GetSentInvoices()
        {
            using (var db = new MyDataContext())
            {
                // ToList runs the query before the context is disposed, so callers get a loaded
                // list sorted by bizfej.
                return db.NavOnlineSzamlas.OrderBy(r => r.bizfej).ToList();
            }
        }

        /// <summary>
        /// Asks the status of every sent invoice whose stored status is not final, and stores it.
        /// </summary>
        public static void QueryAllInvoiceState()
        {
            using (var db = new MyDataContext())
            {
                var open = db.NavOnlineSzamlas.Where(r => r.allapot != "DONE" && r.allapot != "ABORTED").ToList();
                var nav = CreateManager();
                foreach (var rec in open)
                {
                    var status = nav.GetInvoicestatus(rec.tranzid);
                    // An empty or missing status keeps the stored one, so a failed query never
                    // overwrites a known state with nothing.
                    if (!string.IsNullOrEmpty(status?.invoiceStatus))
                    {
                        rec.allapot = status.invoiceStatus;
                    }
                }
                // A single SubmitChanges writes all changed rows after every query has run; an
                // exception in any query leaves none of them saved.
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Sends invoice id (a bizfej code) and records its transaction id when one comes back.
        /// </summary>
        public static SendInvoiceResult SendInvoice(int id)
        {
            // The number range with both ends open selects every invoice.
            var evm = ExportDataprovider.GetData(new screen_filter { StartDate = DateTime.Today, EndDate = DateTime.Today });
            // First throws InvalidOperationException when the export read with today's dates has
            // no invoice with this id.
            var szamla = evm.Szamlak.First(s => s.Bizfej.bizonylat_id == id);
            var fej = szamla.Bizfej;
            var k = evm.KibocsatoInfo;

            // A blank currency falls back to HUF and the rate is fixed at 1; a blank buyer tax
            // number makes the buyer a private person, any other makes it domestic.
            var nav = new navSzamla
            {
                Szamlaszam = fej.szamlaszam,
                Kelt = fej.kelt,
                Teljesites = fej.teljdatum,
                Devizanem = string.IsNullOrWhiteSpace(k.penznem) ? "HUF" : k.penznem.Trim(),
                Arfolyam = 1,
                Elado = new navElado { Nev = k.nev, Adoszam = k.adoszam, Iranyitoszam = k.cim_irsz, Varos = k.cim_telepules, Utca = Address(k.cim_kozterulet_neve, k.cim_kozterulet_jellege, k.cim_hazszam, k.cim_epulet, k.cim_lepcsohaz, k.cim_szint, k.cim_ajto) },
                Vevo = new navVevo
                {
                    Nev = fej.PartnerNev,
                    Adoszam = fej.adoszam?.Trim(),
                    Iranyitoszam = fej.irsz,
                    Varos = fej.telepules ?? "",
                    Utca = Address(fej.kozterulet_nev, fej.kozterulet_jellege, fej.hazszam, fej.epulet, fej.lepcsohaz, fej.szint, fej.ajto),
                    CustomerVatStatus = string.IsNullOrWhiteSpace(fej.adoszam) ? CustomerVatStatusEnum.PrivatePerson : CustomerVatStatusEnum.Domestic
                }
            };
            // The (int) cast drops any fraction of the VAT rate, e.g. 27.5 becomes 27; lines keep
            // the export's order.
            nav.Tetelek.AddRange(szamla.Biztet.Select(t => new navTetel { Cikknev = t.cikknev, Mennyiseg = t.mennyiseg, Egysegar = t.egysegar, MEgyseg = t.megyseg, Afa = (int)t.afakulcs }));

            var result = CreateManager().SendInvoice(nav);
            // Without a transaction id nothing is stored, so a failed send leaves the table
            // unchanged.
            if (!string.IsNullOrEmpty(result.TransactionID))
            {
                using (var db = new MyDataContext())
                {
                    // An existing row for this bizfej is updated rather than duplicated, so a
                    // resend replaces its transaction id and resets its status.
                    var rec = db.NavOnlineSzamlas.FirstOrDefault(r => r.bizfej == id);
                    if (rec == null)
                    {
                        rec = new NavOnlineSzamla { bizfej = id };
                        db.NavOnlineSzamlas.InsertOnSubmit(rec);
                    }
                    rec.szamlaszam = fej.szamlaszam.Trim();
                    rec.tranzid = result.TransactionID;
                    // RECEIVED is not a final status, so QueryAllInvoiceState picks this row up on
                    // its next run.
                    rec.allapot = "RECEIVED";
                    rec.kuldve = DateTime.Now;
                    db.SubmitChanges();
                }
            }
            return result;
        }

        static string Address(params string[] parts)
        {
            // Blank or null parts are skipped and the rest are trimmed and joined by single
            // spaces, e.g. ("Fő ", "utca", "12", null, "", " ", "3") gives "Fő utca 12 3".
            return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }
    }
}
