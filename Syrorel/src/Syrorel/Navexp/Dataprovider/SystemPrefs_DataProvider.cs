/*
 * Reads the SystemPrefs table as code/value rows and turns chosen codes into typed settings. Each
 * public method loads the whole table once through GetAllPrefLista, which trims the codes. It then
 * looks up every key in that in-memory list, so there is one database read per call, not one per
 * key.
 */
using System.Collections.Generic;
using Syrorel.Navexp.Baseclass;
using Syrorel.Navexp.DataModel;
using System.Linq;

namespace Syrorel.Navexp.Dataprovider
{
    public class SystemPrefs_DataProvider
    {


        /// <summary>
        /// Codes of the rounding preferences read by GetKerekiteSystemPref.
        /// </summary>
        private const string PREF_ROUND0 = "ROUND0";
        private const string PREF_ROUND1 = "ROUND1";
        private const string PREF_ROUND2 = "ROUND2";
        private const string PREF_ROUND3 = "ROUND3";
        private const string PREF_ROUNDAFA = "ROUNDAFA";

        /// <summary>
        /// Codes of the company preferences read by GetKibocsato.
        /// </summary>
        private const string PREF_CEGNEV = "CEGNEV";
        private const string PREF_CEGADO = "CEGADO";
        private const string PREF_NAV_TELEPULES = "NAV_TELEPULES";
        private const string PREF_NAV_IRSZ = "NAV_IRSZ";
        private const string PREF_NAV_AJTO = "NAV_AJTO";
        private const string PREF_NAV_EPULET = "NAV_EPULET";
        private const string PREF_NAV_HAZSZAM = "NAV_HAZSZAM";
        private const string PREF_NAV_KERULET = "NAV_KERULET";
        private const string PREF_NAV_KOZTERULET_JELLEGE = "NAV_KOZTERULET_JELLEGE";
        private const string PREF_NAV_KOZTERULET_NEVE = "NAV_KOZTERULET_NEVE";
        private const string PREF_NAV_LEPCSOHAZ = "NAV_LEPCSOHAZ";
        private const string PREF_NAV_SZINT = "NAV_SZINT";

        public static kibocsato GetKibocsato()
        {
            var kibocsato = new kibocsato();
            var all = GetAllPrefLista();

            // Each of these codes must have a row: for a missing one FirstOrDefault returns null,
            // and reading ertek throws NullReferenceException.
            kibocsato.adoszam = all.FirstOrDefault(p => p.code == PREF_CEGADO).ertek;
            kibocsato.nev = all.FirstOrDefault(p => p.code == PREF_CEGNEV).ertek;

            kibocsato.cim_telepules = all.FirstOrDefault(p => p.code == PREF_NAV_TELEPULES).ertek;
            kibocsato.cim_irsz = all.FirstOrDefault(p => p.code == PREF_NAV_IRSZ).ertek;
            kibocsato.cim_hazszam = all.FirstOrDefault(p => p.code == PREF_NAV_HAZSZAM).ertek;
            kibocsato.cim_kozterulet_neve = all.FirstOrDefault(p => p.code == PREF_NAV_KOZTERULET_NEVE).ertek;
            kibocsato.cim_kozterulet_jellege = all.FirstOrDefault(p => p.code == PREF_NAV_KOZTERULET_JELLEGE).ertek;
            kibocsato.cim_ajto = all.FirstOrDefault(p => p.code == PREF_NAV_AJTO).ertek;
            kibocsato.cim_epulet = all.FirstOrDefault(p => p.code == PREF_NAV_EPULET).ertek;
            kibocsato.cim_kerulet = all.FirstOrDefault(p => p.code == PREF_NAV_KERULET).ertek;
            kibocsato.cim_lepcsohaz = all.FirstOrDefault(p => p.code == PREF_NAV_LEPCSOHAZ).ertek;
            kibocsato.cim_szint = all.FirstOrDefault(p => p.code == PREF_NAV_SZINT).ertek;

            // DEVIZANEM is the one optional key here; without its row, penznem becomes an empty
            // string instead of throwing.
            var devizanem = all.FirstOrDefault(p => p.code == "DEVIZANEM");
            kibocsato.penznem = devizanem != null ? devizanem.ertek : "";

            return kibocsato;

        }

        /// <summary>
        /// The values of the given codes, in their order, from one read of the table; every code
        /// must exist.
        /// </summary>
        public static string[] GetPrefValues(params string[] codes)
        {
            var all = GetAllPrefLista();
            // Example: GetPrefValues("CEGNEV", "CEGADO") returns those two values in that order; a
            // repeated code repeats its value, and a code with no row throws
            // NullReferenceException.
            return codes.Select(c => all.FirstOrDefault(p => p.code == c).ertek).ToArray();
        }

        private static List<SystemPref> GetAllPrefLista()
        {
            List<SystemPref> prefinfo;
            using (var cr = new MyDataContext())
            {
                // ToList runs the query while the context is still open, so the list stays usable
                // after the context is disposed.
                prefinfo = cr.SystemPrefs.ToList();
            }
            // Codes are trimmed so that padded values still match the constants; no SubmitChanges
            // follows, so only the in-memory copies change. Every row needs a non-null code.
            foreach (var item in prefinfo)
            {
                item.code = item.code.Trim();
            }
            return prefinfo;
        }

        public static SystemPrefsRounding GetKerekiteSystemPref()
        {
            var prefs = new SystemPrefsRounding();
            var prefinfo = GetAllPrefLista();
            // Convert.ToInt32 turns "2" into 2 and a null ertek into 0; a non-numeric value throws
            // FormatException, and a missing row throws NullReferenceException.
            prefs.Kerekites0 = System.Convert.ToInt32(prefinfo.FirstOrDefault(p => p.code == PREF_ROUND0).ertek);
            prefs.Kerekites1 = System.Convert.ToInt32(prefinfo.FirstOrDefault(p => p.code == PREF_ROUND1).ertek);
            prefs.Kerekites2 = System.Convert.ToInt32(prefinfo.FirstOrDefault(p => p.code == PREF_ROUND2).ertek);
            prefs.Kerekites3 = System.Convert.ToInt32(prefinfo.FirstOrDefault(p => p.code == PREF_ROUND3).ertek);
            prefs.KerekitesAFA = System.Convert.ToInt32(prefinfo.FirstOrDefault(p => p.code == PREF_ROUNDAFA).ertek);
            return prefs;
        }
    }
}
