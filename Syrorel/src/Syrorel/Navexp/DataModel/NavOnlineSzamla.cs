#pragma warning disable 1591

namespace Syrorel.Navexp.DataModel
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	/// <summary>
	/// Maps one row of dbo.NavOnlineSzamla (see sql/NavOnlineSzamla.sql): an invoice sent to the
	/// online invoice API, with its transaction id and the last status the API gave.
	/// </summary>
	[Table(Name="dbo.NavOnlineSzamla")]
	public class NavOnlineSzamla
	{
		[Column(DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int bizfej { get; set; }

		[Column(DbType="NVarChar(32)")]
		public string szamlaszam { get; set; }

		[Column(DbType="NVarChar(50)")]
		public string tranzid { get; set; }

		[Column(DbType="NVarChar(20)")]
		public string allapot { get; set; }

		[Column(DbType="DateTime")]
		public System.Nullable<System.DateTime> kuldve { get; set; }
	}

	public partial class NavExpDataClassesDataContext
	{
		public Table<NavOnlineSzamla> NavOnlineSzamlas
		{
			get
			{
				return this.GetTable<NavOnlineSzamla>();
			}
		}
	}
}
#pragma warning restore 1591
