/*
 * Wraps one lazily opened OLE DB connection to a Jet database file and runs SQL text against it.
 * Every command is built by CreateCommand, which opens the connection first. Non-query calls close
 * the connection right after running. Reader calls return a reader that closes the connection when
 * the reader is closed, and the export overload fills a DataSet and writes it to XML files. One
 * instance can be reused because Open recreates or reopens the connection as needed, and Dispose
 * releases it.
 */
using System;

using System.Data;
using System.Data.OleDb;

namespace Obnomex.Components.Data
{
	public class DbProvider : IDisposable
	{
		/// <summary>
		/// Created on the first Open and kept until Dispose; Close only closes it, so later calls
		/// reopen the same object.
		/// </summary>
		private OleDbConnection con;

		/// <summary>
		/// 执行不返回记录级的SQL命令
		/// </summary>
		public int RunProc(string sql)
		{
			OleDbCommand command = CreateCommand(sql, null);
			int rtn = command.ExecuteNonQuery();
			Close();
			return rtn;
		}

		/// <summary>
		/// 执行参数不返回记录级的SQL命令
		/// </summary>
		public int RunProc(string sql, OleDbParameter[] prams)
		{
			OleDbCommand command = CreateCommand(sql, prams);
			int rtn = command.ExecuteNonQuery();
			Close();
			return rtn;
		}

		/// <summary>
		/// 执行一条返回记录级的SQL命令
		/// </summary>
		public void RunProc(string sql, out OleDbDataReader dataReader)
		{
			OleDbCommand command = CreateCommand(sql,null);
			// CloseConnection ties the connection to the reader, so the caller must close the
			// reader to release the connection.
			dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// 执行参数返回记录级的SQL命令
		/// </summary>
		public void RunProc(string sql, OleDbParameter[] prams, out OleDbDataReader dataReader)
		{
			OleDbCommand command = CreateCommand(sql,prams);
			dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
		}
		/// <summary>
		/// 将查询结果集写入静态文件
		/// </summary>
		public void RunProc(string sql, string virual)
		{
			// The connection is not closed here, so a run of exports on one instance shares it
			// until Dispose. The schema goes to the mapped path plus ".schema" and the rows go to
			// the mapped path itself.
			Open();
			DataSet ds = new DataSet();
			OleDbDataAdapter adapter = new OleDbDataAdapter(sql, con);
			adapter.Fill(ds);
			ds.WriteXmlSchema(Base.mapPath(virual + ".schema"));
			ds.WriteXml(Base.mapPath(virual));
			ds.Dispose();
			adapter.Dispose();
			adapter = null;
			ds = null;
		}

		/// <summary>
		/// 根据SQL和参数生成一个OleDbCommand对象
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="prams"></param>
		/// <returns></returns>
		private OleDbCommand CreateCommand(string sql,OleDbParameter[] prams)
		{
			OleDbCommand command;
			Open();
			command = new OleDbCommand(sql, con);
			command.CommandType = CommandType.Text;
			if (prams != null)
			{
				foreach(OleDbParameter parameter in prams)
					command.Parameters.Add(parameter);
			}
			return command;
		}

		/// <summary>
		/// 打开数据库连接通道
		/// </summary>
		private void Open()
		{
			if (con == null) {
				// The database path and password come from Config; opening here means every
				// command from CreateCommand starts on an open connection.
				con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Mode=Share Deny None; Data Source=" + Base.mapPath(Base.sysLocal + Config.adoDatabase) + ";Jet OLEDB:Database Password=" + Config.adoPassword + ";");
				con.Open();
			} else {
				if (con.State != System.Data.ConnectionState.Open)
					con.Open();
			}
		}
		
		/// <summary>
		/// 关闭数据库连接
		/// </summary>
		public void Close()
		{
			if (con != null) con.Close();
		}
		
		/// <summary>
		/// 构造一个OleDbParameter
		/// </summary>
		/// <param name="ParamName">变量名</param>
		/// <param name="DbType">变量类型</param>
		/// <param name="Size">变量长度</param>
		/// <param name="Value">变量值</param>
		/// <returns></returns>
		public OleDbParameter MakeInParam(string ParamName, OleDbType DbType, Int32 Size, Object Value)
		{
			// Values that Base.isNull flags are sent as DBNull instead of the raw object.
			return MakeParam(ParamName, DbType, Size, ParameterDirection.Input, Base.isNull(Value) ? System.DBNull.Value : Value);
		}

		/// <summary>
		/// 构造一个OleDbParameter
		/// </summary>
		/// <param name="ParamName">变量名</param>
		/// <param name="DbType">变量类型</param>
		/// <param name="Size">变量长度</param>
		/// <returns></returns>
		public OleDbParameter MakeOutParam(string ParamName, OleDbType DbType, Int32 Size)
		{
			return MakeParam(ParamName, DbType, Size, ParameterDirection.Output, null);
		}

		/// <summary>
		/// 构造一个OleDbParameter
		/// </summary>
		/// <param name="ParamName">变量名</param>
		/// <param name="DbType">变量类型</param>
		/// <param name="Size">变量长度</param>
		/// <param name="Direction">参数方向</param>
		/// <param name="Value">变量值</param>
		/// <returns></returns>
		public OleDbParameter MakeParam(string ParamName, OleDbType DbType, Int32 Size, ParameterDirection Direction, Object Value)
		{
			OleDbParameter param;
			// A size of zero or less uses the constructor without a size, leaving the provider
			// default.
			if (Size > 0)
				param = new OleDbParameter(ParamName, DbType, Size);
			else
				param = new OleDbParameter(ParamName, DbType);

			param.Direction = Direction;
			// Only an output parameter with a null value is left unset; every other case,
			// including an input of null, assigns Value.
			if (!(Direction == ParameterDirection.Output && Value == null))
				param.Value = Value;
			return param;
		}

		public void Dispose()
		{
			if (con != null) {
				if (con.State == ConnectionState.Open) con.Close();
				con.Dispose();
				// Nulling the field lets a later call on this instance build a fresh connection in
				// Open.
				con=null;
			}
		}
	}
}
