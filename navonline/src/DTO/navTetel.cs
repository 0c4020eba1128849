/*
 * One invoice item; Afa is a whole percent, so 27 is written as vatPercentage 0.27.
 */
namespace navonline.DTO
{
    public class navTetel
    {
        public decimal Mennyiseg { set; get; }
        public string Cikknev { set; get; }
        public decimal Egysegar { set; get; }
        public string MEgyseg { set; get; }
        public int Afa { set; get; }
        public string atorlokod { set; get; }
    }
}
