/*
 * Reads export data through MyDataContext. GetData runs two stored procedures with the
 * screen_filter values, turns each row into a bizonylat_fej or bizonylat_tetel object, and hands
 * both lists to ExportViewModel, which pairs them. GetPartnerByCode looks up one Partner row. Each
 * call opens and disposes its own context, so every result is materialised before the method
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using Syrorel.Navexp.Exporter;
using Syrorel.Navexp.DataModel;

namespace Syrorel.Navexp.Dataprovider
{
    public class ExportDataprovider
    {
        public static ExportViewModel GetData(screen_filter filter)
        {
            using (MyDataContext db = new MyDataContext())
            {
                List<bizonylat_fej> retLista = new List<bizonylat_fej>();
                // Sorting by teljdatum fixes the order of Szamlak later on, so the first and last
                // Szamla that XMLGenerator uses to fill blank start and end SzlaSzam values are
                // the earliest and latest by teljdatum.
                var result = db.sp_navexport_bizfej(filter.DateFilterActiv,filter.StartDate,filter.EndDate,filter.StartSzlaSzam,filter.EndSzlaSzam,filter.Ev)
                    .OrderBy(p => p.teljdatum)
                    .ToList();
                // A row with a null kelt, teljdatum, fizhat or partner makes .Value throw
                // InvalidOperationException, which aborts the whole export.
                result.ForEach(p => retLista.Add(new bizonylat_fej(p.code, p.kelt.Value, p.teljdatum.Value,p.fizhat.Value, p.bizszam, p.partner.Value, p.partnernev, p.adoszam, p.nav_irsz,p.nav_telepules,p.nav_kozterulet_neve,p.nav_kozterulet_jellege,p.nav_hazszam,p.nav_kerulet,p.nav_lepcsohaz,p.nav_epulet,p.nav_szint,p.nav_ajto, 0, 0)));
                List<bizonylat_tetel> retTet = new List<bizonylat_tetel>();
                // Items come back unsorted, and Ev is not passed to this procedure.
                // ExportViewModel matches them to headers by id, not by position.
                var tetelek = db.sp_navexport_biztet(filter.DateFilterActiv, filter.StartDate, filter.EndDate, filter.StartSzlaSzam, filter.EndSzlaSzam).ToList();
                // The same .Value rule holds here: a null bizfej, mennyiseg, egysegar or afa in
                // any row throws.
                tetelek.ForEach(x =>retTet.Add(new bizonylat_tetel(x.code,x.megnevezes,x.bizfej.Value,x.mennyiseg.Value,x.egysegar.Value,x.megyseg,x.afa.Value,0,0,0)));
                
                return new ExportViewModel(filter.StartDate, filter.EndDate, filter.StartSzlaSzam, filter.EndSzlaSzam, retLista, retTet);
            }
        }

        public static Partner GetPartnerByCode(int pid)
        {
            using (MyDataContext db = new MyDataContext())
            {
                // Returns null when no Partner has this code. FirstOrDefault runs the query before
                // the context is disposed.
                return db.Partners.FirstOrDefault(p => p.code == pid);
            }
        }
    }
}
