/*
 * Holds four decimal amounts; nothing here computes or checks them.
 */
namespace Syrorel.Navexp {
    public class afainfo {
        public decimal nettoar;
        public decimal adokulcs;
        public decimal adoertek;
        public decimal bruttoar;

        public afainfo() {
        }

        /// <summary>
        /// Arguments come in a different order from the fields: adokulcs first, then nettoar.
        /// </summary>
        public afainfo(decimal adokulcs, decimal nettoar, decimal adoertek, decimal bruttoar) {
            this.adokulcs = adokulcs;
            this.nettoar = nettoar;
            this.adoertek = adoertek;
            this.bruttoar = bruttoar;
        }
    }
}
