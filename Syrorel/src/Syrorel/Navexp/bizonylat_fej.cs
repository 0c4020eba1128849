/*
 * Carries one record's dates, identifiers, partner address parts and two totals as public, mutable
 * fields, all filled once by the constructor. Values are stored exactly as passed: no string is
 * trimmed or null-checked, and the two decimal totals are neither compared nor derived from each
 * other.
 */
namespace Syrorel.Navexp {
    public class bizonylat_fej {

        public int bizonylat_id;
        public System.DateTime kelt;
        public System.DateTime fizhat;
        public System.DateTime teljdatum;
        public string szamlaszam;
        public int PartnerId;
        public string PartnerNev;
        public string irsz;
        public string telepules;
        public string kozterulet_jellege;
        public string kozterulet_nev;
        public string hazszam;
        public string kerulet;
        public string szint;
        public string epulet;
        public string lepcsohaz;
        public string ajto;
        public decimal netto_ertek;
        public decimal brutto_ertek;
        public string adoszam;

        /// <summary>
        /// Parameter order differs from field order, and many neighbours share a type, so
        /// positional calls can swap values without a compile error: _teljdatum precedes _fizhat,
        /// _kozterulet_neve precedes _kozterulet_jellege, and _lepcsohaz, _epulet, _szint, _ajto
        /// run in a different order from the fields. Named arguments avoid this.
        /// </summary>
        public bizonylat_fej(
            int id,
            System.DateTime _kelt,
            System.DateTime _teljdatum,
            System.DateTime _fizhat,
            string _szamlaszam,
            int pid,
            string partnerNev,
            string _adoszam,
            string _irsz,
            string _telepules,
            string _kozterulet_neve,
            string _kozterulet_jellege,
            string _hazszam,
            string _kerulet,
            string _lepcsohaz,
            string _epulet,
            string _szint,
            string _ajto,
            decimal nettoErtek,
            decimal bruttoErtek
            ) {
            bizonylat_id = id;
            kelt = _kelt;
            fizhat = _fizhat;
            teljdatum = _teljdatum;
            szamlaszam = _szamlaszam;
            PartnerNev = partnerNev;
            adoszam = _adoszam;
            hazszam = _hazszam;
            kerulet = _kerulet;
            PartnerId = pid;
            kozterulet_nev = _kozterulet_neve;
            kozterulet_jellege = _kozterulet_jellege;
            irsz = _irsz;
            telepules = _telepules;
            ajto = _ajto;
            lepcsohaz = _lepcsohaz;
            epulet = _epulet;
            szint = _szint;
            netto_ertek = nettoErtek;
            brutto_ertek = bruttoErtek;
        }
    }
}
