/*
 * Parses the command line and runs one of two jobs, returning the exit code. An export builds a
 * screen_filter from the arguments, loads the invoices through ExportDataprovider, stops with code
 * 2 and no file when the address check finds incomplete partners, and otherwise writes
 * XMLGenerator's output to FILE. A partner edit loads a partner by number, sets the named
 * properties by reflection and saves it. Usage errors and unknown partners give 1.
 */
using System;
using System.IO;
using System.Linq;
using Syrorel.Navexp.Dataprovider;
using Syrorel.Navexp.Exporter;

namespace Syrorel.Navexp
{
    /// <summary>
    /// Command-line start of the export:
    ///   export FILE FROM TO [numbers FIRST LAST] [year YYYY] [check]
    ///   partner CODE nav_field=value ...
    /// FROM and TO are dates; "numbers" selects by invoice number instead of fulfilment date, "-"
    /// leaving that side open. "/appname:" is read by FoxproCompatiblity.
    /// </summary>
    public class Program
    {
        public static int Main(string[] argv)
        {
            var args = argv.Where(a => !a.StartsWith("/appname:")).ToList();
            if (args.Count >= 4 && args[0] == "export")
            {
                // Keywords are matched as whole words anywhere in the list. Giving "numbers"
                // switches the date filter off, yet FROM and TO are still parsed, so they must be
                // valid dates.
                int n = args.IndexOf("numbers");
                var filter = new screen_filter
                {
                    DateFilterActiv = n < 0,
                    StartDate = DateTime.Parse(args[2]),
                    EndDate = DateTime.Parse(args[3]),
                    PartnerCheck = args.Contains("check")
                };
                if (n > 0)
                {
                    filter.StartSzlaSzam = args[n + 1] == "-" ? null : args[n + 1];
                    filter.EndSzlaSzam = args[n + 2] == "-" ? null : args[n + 2];
                }
                int y = args.IndexOf("year");
                if (y > 0)
                {
                    filter.Ev = int.Parse(args[y + 1]);
                }

                ExportViewModel evm = ExportDataprovider.GetData(filter);
                if (filter.PartnerCheck)
                {
                    var wrong = evm.CheckAddress();
                    if (wrong.Count > 0)
                    {
                        Console.WriteLine("Hiányos partnercímek:");
                        wrong.ForEach(p => Console.WriteLine(p.PartnerID + "\t" + p.PartnerNev.Trim()));
                        // Returns before the file is written, so a failed check leaves FILE
                        // untouched.
                        return 2;
                    }
                }
                File.WriteAllText(args[1], XMLGenerator.GenerateXML(evm));
                Console.WriteLine(evm.SzamlaDarabszam + " számla: " + args[1]);
                return 0;
            }
            if (args.Count >= 3 && args[0] == "partner")
            {
                var partner = PartnerDataProvider.GetById(int.Parse(args[1]));
                if (partner == null)
                {
                    Console.WriteLine("Nincs ilyen partner: " + args[1]);
                    return 1;
                }
                // Each NAME=VALUE is split at the first '=' only, so a value may itself contain
                // '='. NAME must be a string property of DataModel.Partner.
                foreach (var field in args.Skip(2).Select(a => a.Split(new[] { '=' }, 2)))
                {
                    typeof(DataModel.Partner).GetProperty(field[0]).SetValue(partner, field[1]);
                }
                PartnerDataProvider.Savepartner(partner);
                Console.WriteLine("Partner mentve: " + partner.code);
                return 0;
            }
            Console.WriteLine("export FILE FROM TO [numbers FIRST LAST] [year YYYY] [check]\npartner CODE nav_field=value ...");
            return 1;
        }
    }
}
