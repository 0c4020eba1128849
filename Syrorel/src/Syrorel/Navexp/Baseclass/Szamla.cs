using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace Syrorel.Navexp.Baseclass
{
    public class Szamla
    {
        public bizonylat_fej Bizfej { get; set; }
        public List<bizonylat_tetel> Biztet { get; set; }
        public Osszesito OsszesitoInfo { get; set; }
        public Szamla(bizonylat_fej bf, List<bizonylat_tetel> tetelek)
        {
            Biztet = tetelek.Where(p => p.bizfej_id == bf.bizonylat_id).ToList();
            Bizfej = bf;
            OsszesitoInfo = new Osszesito(this.Biztet);
        }
    }
}

#region változatlan

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public enum eloleg_tipus
{
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1,

    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public enum kulonb_szer_szab_tipus
{

    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1,

    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2,

    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3")]
    Item3,

    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("4")]
    Item4,
}
#endregion
