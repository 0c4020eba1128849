/*
 * Carries the seller's data for one invoice and derives the three tax-number parts from Adoszam by
 * fixed character positions.
 */
namespace navonline.DTO
{
    public class navElado
    {
        public string Nev { set; get; }
        public string Adoszam { set; get; }
        public string Iranyitoszam { set; get; }
        public string Varos { set; get; }
        public string Utca { set; get; }
        public string Bankszamlaszam { set; get; }

        /// <summary>
        /// Characters 0–7, so "12345678-2-41" gives 12345678, 2 and 41; an Adoszam shorter than 13
        /// characters makes these getters throw.
        /// </summary>
        public string TaxPayerID { get { return Adoszam.Substring(0, 8); } }
        public string VatCode { get { return Adoszam.Substring(9, 1); } }
        /// <summary>
        /// The county part of the tax number, positions 11 and 12.
        /// </summary>
        public string CountyCode { get { return Adoszam.Substring(11, 2); } }

    }
}
