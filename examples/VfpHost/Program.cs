/*
 * Creates one VFPMainManager and runs the single command named by the first argument, reading any
 * number or invoice number it needs from the next arguments. A known command exits with 0;
 * anything else, including no argument at all, prints the usage line and exits with 1.
 */
using System;
using vfponlineszamla;

namespace VfpHost
{
    /// <summary>
    /// Does the desktop host's part and no more: creates VFPMainManager and calls the method named
    /// by the first word, printing what comes back.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            var m = new VFPMainManager();
            switch (args.Length > 0 ? args[0] : "")
            {
                case "token": Console.WriteLine(m.GetExchangeToken()); break;
                // QueryAllStatus returns nothing to print, so "OK" only shows that it returned
                // without throwing.
                case "status": m.QueryAllStatus(); Console.WriteLine("OK"); break;
                case "panel": m.ControlPanel(); break;
                case "send": m.SendInvoice(int.Parse(args[1])); break;
                case "tranid": Console.WriteLine(m.GetTransactionId(args[1])); break;
                case "taxpayer":
                    var t = m.GetTaxpayerInfo(args[1]);
                    Console.WriteLine(t.taxpayername + "; " + t.postalcode + " " + t.city + ", " + t.utca);
                    break;
                case "szam":
                    m.InvoiceNumber = int.Parse(args[1]);
                    Console.WriteLine(m.getszam(int.Parse(args[2])));
                    break;
                case "diag":
                    var d = m.CreateDiagnostics();
                    Console.WriteLine(string.Join(", ", d.hibak) + "; " + d.OtherCount);
                    break;
                default:
                    Console.WriteLine("token | status | panel | send ID | tranid NUMBER | taxpayer NUMBER | szam NUMBER I | diag");
                    return 1;
            }
            return 0;
        }
    }
}
