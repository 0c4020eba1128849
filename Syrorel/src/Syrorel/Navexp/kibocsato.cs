/*
 * A plain holder of thirteen string fields with no constructor or logic; each stays null until a
 * caller assigns it.
 */
namespace Syrorel.Navexp {
    public class kibocsato {
        public string nev;
        public string adoszam;
        public string cim_irsz;
        public string cim_telepules;
        public string cim_kozterulet_neve;
        public string cim_kozterulet_jellege;
        public string cim_hazszam;
        public string cim_kerulet;
        public string cim_ajto;
        public string cim_epulet;
        public string cim_lepcsohaz;
        public string cim_szint;
        public string penznem;
    }
}
