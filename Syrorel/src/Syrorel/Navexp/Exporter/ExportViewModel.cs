/*
 * Holds one export run: the filter bounds, KibocsatoInfo loaded from
 * SystemPrefs_DataProvider.GetKibocsato, and the Szamla list built by pairing each bizonylat_fej
 * with its bizonylat_tetel items. The constructor does all of this work eagerly, so Szamlak and
 * SzamlaDarabszam are set by the time it returns. XMLGenerator reads this object, and CheckAddress
 * reports partners whose address fields are incomplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrorel.Navexp.Baseclass;
using Syrorel.Navexp.Dataprovider;

namespace Syrorel.Navexp.Exporter
{
    public class ExportViewModel
    {
        public DateTime ExportDateTime { get; set; }
        public int SzamlaDarabszam { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string StartSzlaSzam { get; set; }
        public string EndSzlaSzam { get; set; }
        public List<Szamla> Szamlak { get; set; }
        public kibocsato KibocsatoInfo { get; set; }
        List<bizonylat_fej> _bizonylatLista;
        List<bizonylat_tetel> _bizonylatTetelek;

        public ExportViewModel(DateTime startDate, DateTime endDate, string startSzlaSzam, string endSzlaSzam, List<bizonylat_fej> bizonylatLista, List<bizonylat_tetel> bizonylatTetel)
        {
            StartDate = startDate;
            EndDate = endDate;
            StartSzlaSzam = startSzlaSzam;
            EndSzlaSzam = endSzlaSzam;
            KibocsatoInfo = SystemPrefs_DataProvider.GetKibocsato();
            // Keeps only the local date at midnight. It is written out as export_datuma.
            ExportDateTime = DateTime.Now.Date;
            _bizonylatLista = bizonylatLista;
            _bizonylatTetelek = bizonylatTetel;
            // Both lists must be stored before this call. Szamlak must exist before its Count is
            // read on the next line.
            CreateSzamlakFromBizrecords();
            SzamlaDarabszam = Szamlak.Count;
        }

        /// <summary>
        /// Returns each partner at most once, in order of first appearance, when a header lacks
        /// irsz, telepules, kozterulet_jellege or kozterulet_nev. For example, three Szamla for
        /// PartnerId 5 that all have a blank telepules give one entry, carrying the first one's
        /// PartnerNev.
        /// </summary>
        public List<ShortPartnerInfo> CheckAddress()
        {
            List<ShortPartnerInfo> ret = new List<ShortPartnerInfo>();
            foreach (var szamla in Szamlak)
            {
                bool wrongAddress = string.IsNullOrWhiteSpace(szamla.Bizfej.irsz)
                    || string.IsNullOrWhiteSpace(szamla.Bizfej.telepules)
                    || string.IsNullOrWhiteSpace(szamla.Bizfej.kozterulet_jellege)
                    || string.IsNullOrWhiteSpace(szamla.Bizfej.kozterulet_nev);
                if (wrongAddress)
                {
                    var ad = new ShortPartnerInfo()
                    {
                        PartnerID = szamla.Bizfej.PartnerId
                        ,
                        PartnerNev = szamla.Bizfej.PartnerNev
                    };
                    if (!ret.Exists(x => x.PartnerID == szamla.Bizfej.PartnerId))
                    {
                        ret.Add(ad);
                    }
                }
            }
            return ret;
        }

        public class ShortPartnerInfo
        {
            public int PartnerID { get; set; }
            public string PartnerNev { get; set; }
        }

        /// <summary>
        /// Each header gets a list of the items whose bizfej_id equals its bizonylat_id. A header
        /// with no items still yields a Szamla, and items with no matching header are dropped. All
        /// items are scanned once per header.
        /// </summary>
        void CreateSzamlakFromBizrecords()
        {
            Szamlak = new List<Szamla>();
            foreach (var fej in _bizonylatLista)
            {
                Szamlak.Add(new Szamla(fej, _bizonylatTetelek.Where(p => p.bizfej_id == fej.bizonylat_id).ToList()));
            }
        }
    }
}
