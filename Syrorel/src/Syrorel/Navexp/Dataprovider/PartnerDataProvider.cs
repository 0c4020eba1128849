/*
 * Reads and updates partner rows through a new MyDataContext on each call. Savepartner copies only
 * the address fields of a given partner onto the stored row with the same code and submits them.
 * GetById fetches one row by code.
 */
using Syrorel.Navexp.Baseclass;
using System.Linq;
using Syrorel.Navexp.DataModel;

namespace Syrorel.Navexp.Dataprovider
{
    public class PartnerDataProvider
    {
        /// <summary>
        /// Does nothing when no stored partner has item.code; every field of item other than the
        /// ten nav_ address fields is ignored.
        /// </summary>
        public static void Savepartner(DataModel.Partner item)
        {
           
            using (var cr = new MyDataContext())
            {
                var partner = cr.Partners.FirstOrDefault(p => p.code == item.code);
                if (partner != null)
                {
                    partner.nav_irsz = item.nav_irsz;
                    partner.nav_telepules = item.nav_telepules;
                    partner.nav_ajto = item.nav_ajto;
                    partner.nav_epulet = item.nav_epulet;
                    partner.nav_hazszam = item.nav_hazszam;
                    partner.nav_kerulet = item.nav_kerulet;
                    partner.nav_kozterulet_jellege = item.nav_kozterulet_jellege;
                    partner.nav_kozterulet_neve = item.nav_kozterulet_neve;
                    partner.nav_lepcsohaz = item.nav_lepcsohaz;
                    partner.nav_szint = item.nav_szint;

                    cr.SubmitChanges();
                }
            }

        }

        public static Partner GetById(int itemid)
        {
            using (var cr = new MyDataContext())
            {
                // Returns null when no partner has that code.
                return cr.Partners.FirstOrDefault(p => p.code == itemid);
            }
        }

    }

}
