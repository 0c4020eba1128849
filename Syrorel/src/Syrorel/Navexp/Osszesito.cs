/*
 * Summarises a list of bizonylat_tetel items. The items are grouped by afakulcs into afainfo
 * entries that hold the summed nettoertek, bruttoertek and afatartalom, and the totals are then
 * summed over those groups. The parameterless constructor leaves an empty group list and zero
 * totals.
 */
using System.Collections.Generic;
using System.Linq;

namespace Syrorel.Navexp
{
    public class Osszesito
    {
        public List<afainfo> AfaInfo { get; set; }
        public decimal nettoarossz { get; set; }
        public decimal afaertekossz { get; set; }
        public decimal bruttoarossz { get; set; }
        public decimal afa_tartalom { get; set; }

        public Osszesito()
        {
            AfaInfo = new List<afainfo>();
        }

        /// <summary>
        /// Example: afakulcs values 10, 10 and 20 with nettoertek 100, 200 and 50 give a group for
        /// 10 holding 300 and a group for 20 holding 50, so nettoarossz is 350. An empty list gives
        /// no groups and zero totals.
        /// </summary>
        public Osszesito(List<bizonylat_tetel> BizTetelek)
        {
            AfaInfo = new List<afainfo>();
            var akulcsok = BizTetelek.Select(x => x.afakulcs).Distinct();
            foreach (var akulcs in akulcsok)
            {
                var ainfo = new afainfo();
                ainfo.adokulcs = akulcs;
                var aTetelek = BizTetelek.Where(x => x.afakulcs == akulcs).ToList();
                ainfo.nettoar = aTetelek.Sum(x => x.nettoertek);
                ainfo.bruttoar = aTetelek.Sum(x => x.bruttoertek);
                ainfo.adoertek = aTetelek.Sum(x => x.afatartalom);
                AfaInfo.Add(ainfo);
            }
            nettoarossz = AfaInfo.Sum(x => x.nettoar);
            bruttoarossz = AfaInfo.Sum(x => x.bruttoar);
            afaertekossz = AfaInfo.Sum(x => x.adoertek);
        }
    }
}
