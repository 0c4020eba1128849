using System;
using System.Xml.Serialization;
using ExtensionMethods;
using Microsoft.Win32;
using System.Data.SqlClient;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class gyujto_szla_tipus
{

	private string gyujtocsopo_osszField;

	private decimal gyujtocsopo_nosszField;

	private decimal gyujtocsopo_bosszField;

	/// <remarks/>
	public string gyujtocsopo_ossz
	{
		get
		{
			return this.gyujtocsopo_osszField;
		}
		set
		{
			this.gyujtocsopo_osszField = value;
		}
	}

	/// <remarks/>
	public decimal gyujtocsopo_nossz
	{
		get
		{
			return this.gyujtocsopo_nosszField;
		}
		set
		{
			this.gyujtocsopo_nosszField = value;
		}
	}

	/// <remarks/>
	public decimal gyujtocsopo_bossz
	{
		get
		{
			return this.gyujtocsopo_bosszField;
		}
		set
		{
			this.gyujtocsopo_bosszField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class modosito_szla_tipus
{
	private string eredeti_sorszamField;

	/// <remarks/>
	public string eredeti_sorszam
	{
		get
		{
			return this.eredeti_sorszamField;
		}
		set
		{
			this.eredeti_sorszamField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class asvanyolaj_tipus
{
	private decimal homersekletField;
	private bool homersekletFieldSpecified;
	private decimal tomegField;
	private bool tomegFieldSpecified;
	private string tomeg_mertField;
	private decimal surusegField;
	private bool surusegFieldSpecified;
	private string suruseg_mertField;
	private decimal terfogatField;
	private bool terfogatFieldSpecified;
	private string terfogat_mertField;
	private string minosegField;
	private string tanusitasField;

	/// <remarks/>
	public decimal homerseklet
	{
		get
		{
			return this.homersekletField;
		}
		set
		{
			this.homersekletField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool homersekletSpecified
	{
		get
		{
			return this.homersekletFieldSpecified;
		}
		set
		{
			this.homersekletFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal tomeg
	{
		get
		{
			return this.tomegField;
		}
		set
		{
			this.tomegField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool tomegSpecified
	{
		get
		{
			return this.tomegFieldSpecified;
		}
		set
		{
			this.tomegFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string tomeg_mert
	{
		get
		{
			return this.tomeg_mertField;
		}
		set
		{
			this.tomeg_mertField = value;
		}
	}

	/// <remarks/>
	public decimal suruseg
	{
		get
		{
			return this.surusegField;
		}
		set
		{
			this.surusegField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool surusegSpecified
	{
		get
		{
			return this.surusegFieldSpecified;
		}
		set
		{
			this.surusegFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string suruseg_mert
	{
		get
		{
			return this.suruseg_mertField;
		}
		set
		{
			this.suruseg_mertField = value;
		}
	}

	/// <remarks/>
	public decimal terfogat
	{
		get
		{
			return this.terfogatField;
		}
		set
		{
			this.terfogatField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool terfogatSpecified
	{
		get
		{
			return this.terfogatFieldSpecified;
		}
		set
		{
			this.terfogatFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string terfogat_mert
	{
		get
		{
			return this.terfogat_mertField;
		}
		set
		{
			this.terfogat_mertField = value;
		}
	}

	/// <remarks/>
	public string minoseg
	{
		get
		{
			return this.minosegField;
		}
		set
		{
			this.minosegField = value;
		}
	}

	/// <remarks/>
	public string tanusitas
	{
		get
		{
			return this.tanusitasField;
		}
		set
		{
			this.tanusitasField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class vizikozl_tipus
{

	private decimal hajo_hosszField;

	private bool hajo_hosszFieldSpecified;

	private string vizitevField;

	private System.DateTime forgba_datumField;

	private bool forgba_datumFieldSpecified;

	private decimal hajozott_oraField;

	private bool hajozott_oraFieldSpecified;

	/// <remarks/>
	public decimal hajo_hossz
	{
		get
		{
			return this.hajo_hosszField;
		}
		set
		{
			this.hajo_hosszField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool hajo_hosszSpecified
	{
		get
		{
			return this.hajo_hosszFieldSpecified;
		}
		set
		{
			this.hajo_hosszFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string vizitev
	{
		get
		{
			return this.vizitevField;
		}
		set
		{
			this.vizitevField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
	public System.DateTime forgba_datum
	{
		get
		{
			return this.forgba_datumField;
		}
		set
		{
			this.forgba_datumField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool forgba_datumSpecified
	{
		get
		{
			return this.forgba_datumFieldSpecified;
		}
		set
		{
			this.forgba_datumFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal hajozott_ora
	{
		get
		{
			return this.hajozott_oraField;
		}
		set
		{
			this.hajozott_oraField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool hajozott_oraSpecified
	{
		get
		{
			return this.hajozott_oraFieldSpecified;
		}
		set
		{
			this.hajozott_oraFieldSpecified = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class legikozl_tipus
{

	private decimal felsztomegField;

	private bool felsztomegFieldSpecified;

	private bool legikerField;

	private bool legikerFieldSpecified;

	private System.DateTime forgba_datumField;

	private bool forgba_datumFieldSpecified;

	private decimal repultoraField;

	private bool repultoraFieldSpecified;

	/// <remarks/>
	public decimal felsztomeg
	{
		get
		{
			return this.felsztomegField;
		}
		set
		{
			this.felsztomegField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool felsztomegSpecified
	{
		get
		{
			return this.felsztomegFieldSpecified;
		}
		set
		{
			this.felsztomegFieldSpecified = value;
		}
	}

	/// <remarks/>
	public bool legiker
	{
		get
		{
			return this.legikerField;
		}
		set
		{
			this.legikerField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool legikerSpecified
	{
		get
		{
			return this.legikerFieldSpecified;
		}
		set
		{
			this.legikerFieldSpecified = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
	public System.DateTime forgba_datum
	{
		get
		{
			return this.forgba_datumField;
		}
		set
		{
			this.forgba_datumField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool forgba_datumSpecified
	{
		get
		{
			return this.forgba_datumFieldSpecified;
		}
		set
		{
			this.forgba_datumFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal repultora
	{
		get
		{
			return this.repultoraField;
		}
		set
		{
			this.repultoraField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool repultoraSpecified
	{
		get
		{
			return this.repultoraFieldSpecified;
		}
		set
		{
			this.repultoraFieldSpecified = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class foldikozl_tipus
{

	private decimal hengerurField;

	private bool hengerurFieldSpecified;

	private decimal teljesitmenyField;

	private bool teljesitmenyFieldSpecified;

	private System.DateTime forgba_datumField;

	private bool forgba_datumFieldSpecified;

	private decimal futottkmField;

	private bool futottkmFieldSpecified;

	/// <remarks/>
	public decimal hengerur
	{
		get
		{
			return this.hengerurField;
		}
		set
		{
			this.hengerurField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool hengerurSpecified
	{
		get
		{
			return this.hengerurFieldSpecified;
		}
		set
		{
			this.hengerurFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal teljesitmeny
	{
		get
		{
			return this.teljesitmenyField;
		}
		set
		{
			this.teljesitmenyField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool teljesitmenySpecified
	{
		get
		{
			return this.teljesitmenyFieldSpecified;
		}
		set
		{
			this.teljesitmenyFieldSpecified = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
	public System.DateTime forgba_datum
	{
		get
		{
			return this.forgba_datumField;
		}
		set
		{
			this.forgba_datumField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool forgba_datumSpecified
	{
		get
		{
			return this.forgba_datumFieldSpecified;
		}
		set
		{
			this.forgba_datumFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal futottkm
	{
		get
		{
			return this.futottkmField;
		}
		set
		{
			this.futottkmField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool futottkmSpecified
	{
		get
		{
			return this.futottkmFieldSpecified;
		}
		set
		{
			this.futottkmFieldSpecified = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class kozl_eszk_inf_tipus
{

	private foldikozl_tipus foldikozlField;

	private legikozl_tipus legikozlField;

	private vizikozl_tipus vizikozlField;

	/// <remarks/>
	public foldikozl_tipus foldikozl
	{
		get
		{
			return this.foldikozlField;
		}
		set
		{
			this.foldikozlField = value;
		}
	}

	/// <remarks/>
	public legikozl_tipus legikozl
	{
		get
		{
			return this.legikozlField;
		}
		set
		{
			this.legikozlField = value;
		}
	}

	/// <remarks/>
	public vizikozl_tipus vizikozl
	{
		get
		{
			return this.vizikozlField;
		}
		set
		{
			this.vizikozlField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class termek_szolgaltatas_tetelek_tipus
{

	private string termeknevField;

	private string gyujto_szla_csoportField;

	private eloleg_tipus elolegField;

	private bool elolegFieldSpecified;

	private string besorszamField;

	private decimal mennyField;

	private string mertekegysField;

	private bool kozv_szolgaltatasField;

	private bool kozv_szolgaltatasFieldSpecified;

	private decimal nettoarField;

	private bool nettoarFieldSpecified;

	private decimal nettoegysarField;

	private bool nettoegysarFieldSpecified;

	private decimal dohany_arField;

	private bool dohany_arFieldSpecified;

	private decimal adokulcsField;

	private bool adokulcsFieldSpecified;

	private decimal adoertekField;

	private bool adoertekFieldSpecified;

	private decimal szazalekertekField;

	private bool szazalekertekFieldSpecified;

	private decimal bruttoarField;

	private bool bruttoarFieldSpecified;

	private decimal arengedmField;

	private bool arengedmFieldSpecified;

	private decimal vellenertekField;

	private bool vellenertekFieldSpecified;

	private decimal vkozteherField;

	private bool vkozteherFieldSpecified;

	private decimal vktgField;

	private bool vktgFieldSpecified;

	private decimal vkistagField;

	private bool vkistagFieldSpecified;

	private kozl_eszk_inf_tipus kozl_eszk_infField;

	private asvanyolaj_tipus asvanyolajField;

	/// <remarks/>
	public string termeknev
	{
		get
		{
			return this.termeknevField;
		}
		set
		{
			this.termeknevField = value;
		}
	}

	/// <remarks/>
	public string gyujto_szla_csoport
	{
		get
		{
			return this.gyujto_szla_csoportField;
		}
		set
		{
			this.gyujto_szla_csoportField = value;
		}
	}

	/// <remarks/>
	public eloleg_tipus eloleg
	{
		get
		{
			return this.elolegField;
		}
		set
		{
			this.elolegField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool elolegSpecified
	{
		get
		{
			return this.elolegFieldSpecified;
		}
		set
		{
			this.elolegFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string besorszam
	{
		get
		{
			return this.besorszamField;
		}
		set
		{
			this.besorszamField = value;
		}
	}

	/// <remarks/>
	public decimal menny
	{
		get
		{
			return this.mennyField;
		}
		set
		{
			this.mennyField = value;
		}
	}

	/// <remarks/>
	public string mertekegys
	{
		get
		{
			return this.mertekegysField;
		}
		set
		{
			this.mertekegysField = value;
		}
	}

	/// <remarks/>
	public bool kozv_szolgaltatas
	{
		get
		{
			return this.kozv_szolgaltatasField;
		}
		set
		{
			this.kozv_szolgaltatasField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool kozv_szolgaltatasSpecified
	{
		get
		{
			return this.kozv_szolgaltatasFieldSpecified;
		}
		set
		{
			this.kozv_szolgaltatasFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal nettoar
	{
		get
		{
			return this.nettoarField;
		}
		set
		{
			this.nettoarField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool nettoarSpecified
	{
		get
		{
			return this.nettoarFieldSpecified;
		}
		set
		{
			this.nettoarFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal nettoegysar
	{
		get
		{
			return this.nettoegysarField;
		}
		set
		{
			this.nettoegysarField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool nettoegysarSpecified
	{
		get
		{
			return this.nettoegysarFieldSpecified;
		}
		set
		{
			this.nettoegysarFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal dohany_ar
	{
		get
		{
			return this.dohany_arField;
		}
		set
		{
			this.dohany_arField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool dohany_arSpecified
	{
		get
		{
			return this.dohany_arFieldSpecified;
		}
		set
		{
			this.dohany_arFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal adokulcs
	{
		get
		{
			return this.adokulcsField;
		}
		set
		{
			this.adokulcsField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool adokulcsSpecified
	{
		get
		{
			return this.adokulcsFieldSpecified;
		}
		set
		{
			this.adokulcsFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal adoertek
	{
		get
		{
			return this.adoertekField;
		}
		set
		{
			this.adoertekField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool adoertekSpecified
	{
		get
		{
			return this.adoertekFieldSpecified;
		}
		set
		{
			this.adoertekFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal szazalekertek
	{
		get
		{
			return this.szazalekertekField;
		}
		set
		{
			this.szazalekertekField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool szazalekertekSpecified
	{
		get
		{
			return this.szazalekertekFieldSpecified;
		}
		set
		{
			this.szazalekertekFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal bruttoar
	{
		get
		{
			return this.bruttoarField;
		}
		set
		{
			this.bruttoarField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool bruttoarSpecified
	{
		get
		{
			return this.bruttoarFieldSpecified;
		}
		set
		{
			this.bruttoarFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal arengedm
	{
		get
		{
			return this.arengedmField;
		}
		set
		{
			this.arengedmField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool arengedmSpecified
	{
		get
		{
			return this.arengedmFieldSpecified;
		}
		set
		{
			this.arengedmFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal vellenertek
	{
		get
		{
			return this.vellenertekField;
		}
		set
		{
			this.vellenertekField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool vellenertekSpecified
	{
		get
		{
			return this.vellenertekFieldSpecified;
		}
		set
		{
			this.vellenertekFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal vkozteher
	{
		get
		{
			return this.vkozteherField;
		}
		set
		{
			this.vkozteherField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool vkozteherSpecified
	{
		get
		{
			return this.vkozteherFieldSpecified;
		}
		set
		{
			this.vkozteherFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal vktg
	{
		get
		{
			return this.vktgField;
		}
		set
		{
			this.vktgField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool vktgSpecified
	{
		get
		{
			return this.vktgFieldSpecified;
		}
		set
		{
			this.vktgFieldSpecified = value;
		}
	}

	/// <remarks/>
	public decimal vkistag
	{
		get
		{
			return this.vkistagField;
		}
		set
		{
			this.vkistagField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool vkistagSpecified
	{
		get
		{
			return this.vkistagFieldSpecified;
		}
		set
		{
			this.vkistagFieldSpecified = value;
		}
	}

	/// <remarks/>
	public kozl_eszk_inf_tipus kozl_eszk_inf
	{
		get
		{
			return this.kozl_eszk_infField;
		}
		set
		{
			this.kozl_eszk_infField = value;
		}
	}

	/// <remarks/>
	public asvanyolaj_tipus asvanyolaj
	{
		get
		{
			return this.asvanyolajField;
		}
		set
		{
			this.asvanyolajField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class kepviselo_tipus
{
	private string adoszamField;
	/// <remarks/>
	public string adoszam
	{
		get
		{
			return this.adoszamField;
		}
		set
		{
			this.adoszamField = value;
		}
	}

	/// <remarks/>
	private string nevField;

	/// <remarks/>
	public string nev
	{
		get
		{
			return this.nevField;
		}
		set
		{
			this.nevField = value;
		}
	}

	/// <remarks/>
	private cim_tipus cimField;

	/// <remarks/>
	public cim_tipus cim
	{
		get
		{
			return this.cimField;
		}
		set
		{
			this.cimField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class vevo_tipus
{
	private string adoszamField;
	/// <remarks/>
	public string adoszam
	{
		get
		{
			return this.adoszamField;
		}
		set
		{
			this.adoszamField = value;
		}
	}

	/// <remarks/>
	private string kozadoszamField;

	/// <remarks/>
	public string kozadoszam
	{
		get
		{
			return this.kozadoszamField;
		}
		set
		{
			this.kozadoszamField = value;
		}
	}

	/// <remarks/>
	private string nevField;

	/// <remarks/>
	public string nev
	{
		get
		{
			return this.nevField;
		}
		set
		{
			this.nevField = value;
		}
	}

	/// <remarks/>
	private cim_tipus cimField;

	/// <remarks/>
	public cim_tipus cim
	{
		get
		{
			return this.cimField;
		}
		set
		{
			this.cimField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class szamlakibocsato_tipus
{

	private string adoszamField;

	private string kozadoszamField;

	private bool kisadozoField;

	private bool kisadozoFieldSpecified;

	private string nevField;

	private cim_tipus cimField;

	private bool egyeni_vallalkozoField;

	private bool egyeni_vallalkozoFieldSpecified;

	private string ev_nyilv_tart_szamField;

	private string ev_neveField;

	/// <remarks/>
	public string adoszam
	{
		get
		{
			return this.adoszamField;
		}
		set
		{
			this.adoszamField = value;
		}
	}

	/// <remarks/>
	public string kozadoszam
	{
		get
		{
			return this.kozadoszamField;
		}
		set
		{
			this.kozadoszamField = value;
		}
	}

	/// <remarks/>
	public bool kisadozo
	{
		get
		{
			return this.kisadozoField;
		}
		set
		{
			this.kisadozoField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool kisadozoSpecified
	{
		get
		{
			return this.kisadozoFieldSpecified;
		}
		set
		{
			this.kisadozoFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string nev
	{
		get
		{
			return this.nevField;
		}
		set
		{
			this.nevField = value;
		}
	}

	/// <remarks/>
	public cim_tipus cim
	{
		get
		{
			return this.cimField;
		}
		set
		{
			this.cimField = value;
		}
	}

	/// <remarks/>
	public bool egyeni_vallalkozo
	{
		get
		{
			return this.egyeni_vallalkozoField;
		}
		set
		{
			this.egyeni_vallalkozoField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool egyeni_vallalkozoSpecified
	{
		get
		{
			return this.egyeni_vallalkozoFieldSpecified;
		}
		set
		{
			this.egyeni_vallalkozoFieldSpecified = value;
		}
	}

	/// <remarks/>
	public string ev_nyilv_tart_szam
	{
		get
		{
			return this.ev_nyilv_tart_szamField;
		}
		set
		{
			this.ev_nyilv_tart_szamField = value;
		}
	}

	/// <remarks/>
	public string ev_neve
	{
		get
		{
			return this.ev_neveField;
		}
		set
		{
			this.ev_neveField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/2013/szamla")]
public class cim_tipus
{
}
