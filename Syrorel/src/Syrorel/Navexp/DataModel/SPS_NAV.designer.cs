#pragma warning disable 1591

namespace Syrorel.Navexp.DataModel
{
	public partial class sp_navexport_biztetResult
	{
		
		private int _code;
		
		private System.Nullable<int> _bizfej;
		
		private System.Nullable<int> _cikkcode;
		
		private string _cikkszam;
		
		private string _megnevezes;
		
		private System.Nullable<decimal> _mennyiseg;
		
		private string _megyseg;
		
		private System.Nullable<decimal> _egysegar;
		
		private System.Nullable<decimal> _kedvezmeny;
		
		private System.Nullable<decimal> _eladar;
		
		private System.Nullable<decimal> _afa;
		
		private System.Nullable<decimal> _ertek;
		
		private System.Nullable<int> _raktar;
		
		private System.Nullable<decimal> _beszar;
		
		private System.Nullable<decimal> _karton;
		
		private System.Nullable<int> _garancia;
		
		private string _egyebinfo;
		
		public sp_navexport_biztetResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_code", DbType="Int NOT NULL")]
		public int code
		{
			get
			{
				return this._code;
			}
			set
			{
				if ((this._code != value))
				{
					this._code = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bizfej", DbType="Int")]
		public System.Nullable<int> bizfej
		{
			get
			{
				return this._bizfej;
			}
			set
			{
				if ((this._bizfej != value))
				{
					this._bizfej = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cikkcode", DbType="Int")]
		public System.Nullable<int> cikkcode
		{
			get
			{
				return this._cikkcode;
			}
			set
			{
				if ((this._cikkcode != value))
				{
					this._cikkcode = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cikkszam", DbType="Char(32)")]
		public string cikkszam
		{
			get
			{
				return this._cikkszam;
			}
			set
			{
				if ((this._cikkszam != value))
				{
					this._cikkszam = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_megnevezes", DbType="NVarChar(64)")]
		public string megnevezes
		{
			get
			{
				return this._megnevezes;
			}
			set
			{
				if ((this._megnevezes != value))
				{
					this._megnevezes = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mennyiseg", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> mennyiseg
		{
			get
			{
				return this._mennyiseg;
			}
			set
			{
				if ((this._mennyiseg != value))
				{
					this._mennyiseg = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_megyseg", DbType="Char(10)")]
		public string megyseg
		{
			get
			{
				return this._megyseg;
			}
			set
			{
				if ((this._megyseg != value))
				{
					this._megyseg = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_egysegar", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> egysegar
		{
			get
			{
				return this._egysegar;
			}
			set
			{
				if ((this._egysegar != value))
				{
					this._egysegar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kedvezmeny", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> kedvezmeny
		{
			get
			{
				return this._kedvezmeny;
			}
			set
			{
				if ((this._kedvezmeny != value))
				{
					this._kedvezmeny = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eladar", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> eladar
		{
			get
			{
				return this._eladar;
			}
			set
			{
				if ((this._eladar != value))
				{
					this._eladar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_afa", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> afa
		{
			get
			{
				return this._afa;
			}
			set
			{
				if ((this._afa != value))
				{
					this._afa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ertek", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> ertek
		{
			get
			{
				return this._ertek;
			}
			set
			{
				if ((this._ertek != value))
				{
					this._ertek = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_raktar", DbType="Int")]
		public System.Nullable<int> raktar
		{
			get
			{
				return this._raktar;
			}
			set
			{
				if ((this._raktar != value))
				{
					this._raktar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_beszar", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> beszar
		{
			get
			{
				return this._beszar;
			}
			set
			{
				if ((this._beszar != value))
				{
					this._beszar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_karton", DbType="Decimal(19,4)")]
		public System.Nullable<decimal> karton
		{
			get
			{
				return this._karton;
			}
			set
			{
				if ((this._karton != value))
				{
					this._karton = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_garancia", DbType="Int")]
		public System.Nullable<int> garancia
		{
			get
			{
				return this._garancia;
			}
			set
			{
				if ((this._garancia != value))
				{
					this._garancia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_egyebinfo", DbType="NVarChar(127)")]
		public string egyebinfo
		{
			get
			{
				return this._egyebinfo;
			}
			set
			{
				if ((this._egyebinfo != value))
				{
					this._egyebinfo = value;
				}
			}
		}
	}
	
	public partial class sp_navexport_bizfejResult
	{
		
		private int _code;
		
		private string _adoszam;
		
		private System.Nullable<System.DateTime> _kelt;
		
		private System.Nullable<System.DateTime> _teljdatum;
		
		private System.Nullable<System.DateTime> _fizhat;
		
		private string _partnernev;
		
		private string _bizszam;
		
		private System.Nullable<int> _partner;
		
		private string _nav_irsz;
		
		private string _nav_telepules;
		
		private string _nav_kozterulet_jellege;
		
		private string _nav_kozterulet_neve;
		
		private string _nav_hazszam;
		
		private string _nav_ajto;
		
		private string _nav_epulet;
		
		private string _nav_kerulet;
		
		private string _nav_lepcsohaz;
		
		private string _nav_szint;
		
		public sp_navexport_bizfejResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_code", DbType="Int NOT NULL")]
		public int code
		{
			get
			{
				return this._code;
			}
			set
			{
				if ((this._code != value))
				{
					this._code = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adoszam", DbType="Char(20)")]
		public string adoszam
		{
			get
			{
				return this._adoszam;
			}
			set
			{
				if ((this._adoszam != value))
				{
					this._adoszam = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kelt", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> kelt
		{
			get
			{
				return this._kelt;
			}
			set
			{
				if ((this._kelt != value))
				{
					this._kelt = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_teljdatum", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> teljdatum
		{
			get
			{
				return this._teljdatum;
			}
			set
			{
				if ((this._teljdatum != value))
				{
					this._teljdatum = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fizhat", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> fizhat
		{
			get
			{
				return this._fizhat;
			}
			set
			{
				if ((this._fizhat != value))
				{
					this._fizhat = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_partnernev", DbType="NVarChar(64)")]
		public string partnernev
		{
			get
			{
				return this._partnernev;
			}
			set
			{
				if ((this._partnernev != value))
				{
					this._partnernev = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bizszam", DbType="Char(32)")]
		public string bizszam
		{
			get
			{
				return this._bizszam;
			}
			set
			{
				if ((this._bizszam != value))
				{
					this._bizszam = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_partner", DbType="Int")]
		public System.Nullable<int> partner
		{
			get
			{
				return this._partner;
			}
			set
			{
				if ((this._partner != value))
				{
					this._partner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_irsz", DbType="NVarChar(100)")]
		public string nav_irsz
		{
			get
			{
				return this._nav_irsz;
			}
			set
			{
				if ((this._nav_irsz != value))
				{
					this._nav_irsz = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_telepules", DbType="NVarChar(100)")]
		public string nav_telepules
		{
			get
			{
				return this._nav_telepules;
			}
			set
			{
				if ((this._nav_telepules != value))
				{
					this._nav_telepules = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_kozterulet_jellege", DbType="NVarChar(100)")]
		public string nav_kozterulet_jellege
		{
			get
			{
				return this._nav_kozterulet_jellege;
			}
			set
			{
				if ((this._nav_kozterulet_jellege != value))
				{
					this._nav_kozterulet_jellege = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_kozterulet_neve", DbType="NVarChar(100)")]
		public string nav_kozterulet_neve
		{
			get
			{
				return this._nav_kozterulet_neve;
			}
			set
			{
				if ((this._nav_kozterulet_neve != value))
				{
					this._nav_kozterulet_neve = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_hazszam", DbType="NVarChar(100)")]
		public string nav_hazszam
		{
			get
			{
				return this._nav_hazszam;
			}
			set
			{
				if ((this._nav_hazszam != value))
				{
					this._nav_hazszam = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_ajto", DbType="NVarChar(100)")]
		public string nav_ajto
		{
			get
			{
				return this._nav_ajto;
			}
			set
			{
				if ((this._nav_ajto != value))
				{
					this._nav_ajto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_epulet", DbType="NVarChar(100)")]
		public string nav_epulet
		{
			get
			{
				return this._nav_epulet;
			}
			set
			{
				if ((this._nav_epulet != value))
				{
					this._nav_epulet = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_kerulet", DbType="NVarChar(100)")]
		public string nav_kerulet
		{
			get
			{
				return this._nav_kerulet;
			}
			set
			{
				if ((this._nav_kerulet != value))
				{
					this._nav_kerulet = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_lepcsohaz", DbType="NVarChar(100)")]
		public string nav_lepcsohaz
		{
			get
			{
				return this._nav_lepcsohaz;
			}
			set
			{
				if ((this._nav_lepcsohaz != value))
				{
					this._nav_lepcsohaz = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nav_szint", DbType="NVarChar(100)")]
		public string nav_szint
		{
			get
			{
				return this._nav_szint;
			}
			set
			{
				if ((this._nav_szint != value))
				{
					this._nav_szint = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
