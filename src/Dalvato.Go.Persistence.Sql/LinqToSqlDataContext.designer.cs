#pragma warning disable 1591

namespace Dalvato.Go.Persistence.Sql
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Televis5")]
	public partial class LinqToSqlDataContext : System.Data.Linq.DataContext
	{
		
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		partial void OnCreated();
		
		public LinqToSqlDataContext() : 
				base(global::Dalvato.Go.Persistence.Sql.Properties.Settings.Default.Televis5ConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public LinqToSqlDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public LinqToSqlDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public LinqToSqlDataContext(string connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public LinqToSqlDataContext(System.Data.IDbConnection connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ExpressMaint")]
		public int ExpressMaint([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(128)")] string database, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(7)")] string optype, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(500)")] string backupwith, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(200)")] string backupfldr, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(200)")] string reportfldr, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> verify, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(500)")] string verifywith, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string dbretainunit, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> dbretainval, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> report, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string rptretainunit, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> rptretainval, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> checkattrib, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> delfirst, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> debug, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> compression)
		{
			return ((int)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), database, optype, backupwith, backupfldr, reportfldr, verify, verifywith, dbretainunit, dbretainval, report, rptretainunit, rptretainval, checkattrib, delfirst, debug, compression).ReturnValue));
		}
	}
}
#pragma warning restore 1591
