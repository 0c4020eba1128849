/*
 * Bridges a host application to NavSyrorelManager queries and WPF dialogs. Token retrieval reports
 * any error response or exception to the user in a dialog instead of throwing. Other queries pass
 * results straight through, and the window methods block until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using navonline.core.NAVClasses;
using navonline.syrorel.Managers;
using navonline.wpf;


namespace vfponlineszamla
{
    public class VFPMainManager
    {
        public string GetExchangeToken()
        {
                        
            try
            {
                ExchangeTokenResult token = navonline.syrorel.Managers.NavSyrorelManager.GetExchangetoken();
                // Error details are shown modally, yet the token value is still returned
                // afterwards.
                if (token.ErrorResponse.IsAnyError)
                {
                    ShowErrorWindow w = new ShowErrorWindow();
                    w.SetData(token.ErrorResponse);
                    w.ShowDialog();
                }
                return token.ExchToken;
            }
            catch (Exception ex)
            {

                MessageBox.Show("Hiba a token lekérdezése közben:" + ex.Message, "Figyelem", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Reached only after an exception, so callers get an empty string.
            return "";


        }

        public void QueryAllStatus()
        {
            NavSyrorelManager.QueryAllInvoiceState();

        }

        public void ControlPanel()
        {
            MainWindow w = new MainWindow();
            w.ShowDialog();
        }

        public void SendInvoice(int id)
        {
            SendWindow w = new SendWindow();
            // Assigned before ShowDialog so the value is already set while the window is open.
            w.ID = id;
            w.ShowDialog();
        }

        public string GetTransactionId(string szamlaszam)
        {
            return navonline.syrorel.Managers.NavSyrorelManager.QueryInvoiceData(szamlaszam);
        }


        public QueryTaxpayerResponse GetTaxpayerInfo(string adoszam)
        {

            // Keeps the first eight characters, e.g. "12345678-2-42" becomes "12345678"; shorter
            // input passes unchanged.
            if (adoszam.Length > 8)
            {
                adoszam = adoszam.Substring(0, 8);
            }
            return navonline.syrorel.Managers.NavSyrorelManager.QueryTaxPayer(adoszam);

        }

        public int InvoiceNumber { get; set; }
        /// <summary>
        /// Example: InvoiceNumber 10 and i 3 give 16.
        /// </summary>
        public int getszam(int i)
        { return InvoiceNumber + i * 2; }

        public DiagnosticInfo CreateDiagnostics()
        {

            return new DiagnosticInfo();
        }
    }

    public class DiagnosticInfo
    {
        public List<string> hibak { get; set; }
        public int OtherCount = 123;
        /// <summary>
        /// Starts with two fixed entries in hibak.
        /// </summary>
        public DiagnosticInfo()
        {
            hibak = new List<string>();
            hibak.Add("proba1");
            hibak.Add("proba2");
        }
    }
}
