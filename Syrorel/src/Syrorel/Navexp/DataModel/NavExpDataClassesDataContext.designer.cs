#pragma warning disable 1591

namespace Syrorel.Navexp.DataModel
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="szamlamester")]
	public partial class NavExpDataClassesDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		partial void OnCreated();
		
    public NavExpDataClassesDataContext() : 
				base(global::Syrorel.Navexp.Properties.Settings.Default.szamlamesterConnectionString1, mappingSource)
		{
			OnCreated();
		}
		
		public NavExpDataClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public NavExpDataClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public NavExpDataClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public NavExpDataClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<SystemPref> SystemPrefs
		{
			get
			{
				return this.GetTable<SystemPref>();
			}
		}
		
		public System.Data.Linq.Table<Partner> Partners
		{
			get
			{
				return this.GetTable<Partner>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_navexport_biztet")]
		public ISingleResult<sp_navexport_biztetResult> sp_navexport_biztet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> datefilter, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> datum1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> datum2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string szla1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string szla2)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), datefilter, datum1, datum2, szla1, szla2);
			return ((ISingleResult<sp_navexport_biztetResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_navexport_bizfej")]
		public ISingleResult<sp_navexport_bizfejResult> sp_navexport_bizfej([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> datefilter, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> datum1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> datum2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string szla1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string szla2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ev)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), datefilter, datum1, datum2, szla1, szla2, ev);
			return ((ISingleResult<sp_navexport_bizfejResult>)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
