/*
 * Buyer data for an invoice; CustomerVatStatus decides whether the address and tax number are
 * written or only PRIVATE_PERSON.
 */
namespace navonline.DTO
{
    public class navVevo
    {
        public string Nev { set; get; }
        public string Adoszam { set; get; }
        public string Iranyitoszam { set; get; }
        public string Varos { set; get; }
        public string Utca { set; get; }
        public string Bankszamlaszam { set; get; }

        public CustomerVatStatusEnum CustomerVatStatus { set; get; }
    }
}
