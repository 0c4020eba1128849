/*
 * Holds one invoice as it is turned into XML. Vevo, Elado and Tetelek feed the head and the lines,
 * Storno and Modosito choose the operation and the line references, and Arfolyam multiplies every
 * amount into its HUF counterpart.
 */
using System;
using System.Collections.Generic;

namespace navonline.DTO
{
    public class navSzamla
    {
        public navVevo Vevo { get; set; }
        public navElado Elado { get; set; }
        public string Szamlaszam { get; set; }
        public DateTime Kelt { get; set; }
        public List<navTetel> Tetelek { get; set; }
        public DateTime Teljesites { get; set; }
        public bool Storno { get; set; }
        public DateTime EredetiKelt { get; set; }
        public string EredetiSzamlaszam { get; set; }
        public bool Modosito { get; set; }
        public int EredetiTetelSzam { get; set; }
        public string NullasAfaIndoklas { get; set; }
        public string Devizanem { get; set; }
        public decimal Arfolyam { get; set; }

        /// <summary>
        /// Creates the nested objects so the builders can read Vevo, Elado and Tetelek without null
        /// checks.
        /// </summary>
        public navSzamla()
        {
            Tetelek = new List<navTetel>();
            Vevo = new navVevo();
            Elado = new navElado();
        }
    }

    public enum CustomerVatStatusEnum
    {
        Domestic,
        Other,
        PrivatePerson
    }
}
