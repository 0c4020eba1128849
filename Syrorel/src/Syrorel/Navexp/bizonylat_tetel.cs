/*
 * Builds one line item from unit price, quantity and a percentage rate, deriving net, VAT and
 * gross in the constructor with a VAT precision read from a shared preference.
 */
namespace Syrorel.Navexp {
    public class bizonylat_tetel {
        public int id;
        public string cikknev;
        public int bizfej_id;
        public decimal mennyiseg;
        public decimal egysegar;
        public string megyseg;
        public decimal afakulcs;
        public decimal nettoertek;
        public decimal afatartalom;
        public decimal bruttoertek;

        /// <summary>
        /// Being static, the preference is fetched once, when the type is first used; if that call
        /// throws, every later construction throws TypeInitializationException.
        /// </summary>
        private static Syrorel.Navexp.Baseclass.SystemPrefsRounding RoundingInfo =
            Syrorel.Navexp.Dataprovider.SystemPrefs_DataProvider.GetKerekiteSystemPref();

        public bizonylat_tetel(
            int id,
            string cikknev,
            int bizfejId,
            decimal mennyiseg,
            decimal egysegar,
            string megy,
            decimal akulcs,
            decimal nertek,
            decimal afatart,
            decimal brut
            ) {
            this.id = id;
            this.cikknev = cikknev;
            bizfej_id = bizfejId;
            this.mennyiseg = mennyiseg;
            this.egysegar = egysegar;
            megyseg = megy;
            afakulcs = akulcs;
            // Net keeps full precision: 3 × 33.333 gives 99.999, and it is not rounded here.
            nettoertek = egysegar * mennyiseg;
            // Only VAT is rounded, half away from zero. With 3 × 33.33 at 27%, VAT is 26.9973 and
            // rounds to 27.00 at two decimals, so gross is 99.99 + 27.00 = 126.99.
            afatartalom = System.Math.Round(egysegar*mennyiseg*akulcs/100, RoundingInfo.KerekitesAFA, System.MidpointRounding.AwayFromZero);
            // Gross adds an unrounded net to a rounded VAT, so it can carry more decimals than the
            // VAT precision.
            bruttoertek = nettoertek + afatartalom;
        }
    }
}
