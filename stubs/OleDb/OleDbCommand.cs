// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 参数表
	/// </summary>
	public sealed class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value)
		{
			Items.Add(value);
			return value;
		}
	}

	/// <summary>
	/// SQL 命令: Jet 的 SQL 先改写成 SQLite 能执行的 SQL
	/// </summary>
	public sealed class OleDbCommand
	{
		private readonly string sql;
		private readonly OleDbConnection con;
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			sql = cmdText;
			con = connection;
		}

		public CommandType CommandType { get; set; } = CommandType.Text;

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = Prepare())
				return cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 一次读完所有行, 随即释放 SQLite 语句 (不占锁);
		/// CloseConnection 时连接也马上关闭
		/// </summary>
		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			List<string> names = new List<string>();
			List<Type> types = new List<Type>();
			List<object[]> rows = new List<object[]>();
			try
			{
				using (SqliteCommand cmd = Prepare())
				using (SqliteDataReader r = cmd.ExecuteReader())
				{
					int expr = 1000;
					for (int i = 0; i < r.FieldCount; i++)
					{
						names.Add(JetSql.ColumnName(r.GetName(i), ref expr));
						types.Add(JetSql.DeclaredType(r.GetDataTypeName(i)));
					}
					while (r.Read())
					{
						object[] row = new object[r.FieldCount];
						for (int i = 0; i < row.Length; i++)
							row[i] = JetSql.ReadValue(r, i);
						rows.Add(row);
					}
				}
			}
			finally
			{
				// In System.Data.OleDb, CommandBehavior.CloseConnection closes the connection only
				// when the returned reader is closed. This stub has already read every row by this
				// point, so it closes the connection here, before the reader is returned.
				if ((behavior & CommandBehavior.CloseConnection) != 0 && con != null)
					con.Close();
			}
			return new OleDbDataReader(names, types, rows);
		}

		/// <summary>
		/// 改写 SQL, 按位置绑定参数
		/// </summary>
		private SqliteCommand Prepare()
		{
			if (con == null || con.Sqlite == null)
				throw new InvalidOperationException("The connection is not open.");
			List<string> names;
			string text = JetSql.Translate(sql, con, out names);
			if (names.Count > parameters.Items.Count)
				throw new InvalidOperationException("No value given for one or more required parameters.");
			SqliteCommand cmd = new SqliteCommand(text, con.Sqlite);
			for (int i = 0; i < names.Count; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + (i + 1), JetSql.BindValue(parameters.Items[i])));
			return cmd;
		}
	}
}
