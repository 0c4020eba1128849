#pragma warning disable 1591

namespace Syrorel.Navexp.DataModel
{
	/// <summary>
	/// Maps one row of dbo.SystemPrefs: a setting's code and its value as text.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SystemPrefs")]
	public class SystemPref
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Char(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string code { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(254)")]
		public string ertek { get; set; }
	}
}
#pragma warning restore 1591
