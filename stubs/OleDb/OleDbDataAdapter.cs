// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
namespace System.Data.OleDb
{
	/// <summary>
	/// 把查询结果装入 DataSet 的表 "Table", 列名即结果的列名
	/// </summary>
	public sealed class OleDbDataAdapter : IDisposable
	{
		private readonly OleDbCommand command;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			command = new OleDbCommand(selectCommandText, selectConnection);
		}

		public int Fill(DataSet dataSet)
		{
			OleDbDataReader reader = command.ExecuteReader(CommandBehavior.Default);
			DataTable table = dataSet.Tables.Add("Table");
			DataColumn[] columns = new DataColumn[reader.FieldCount];
			for (int i = 0; i < columns.Length; i++)
			{
				// 重名的列同 DataAdapter 一样加序号
				string name = reader.Names[i];
				for (int n = 1; table.Columns.Contains(name); n++) name = reader.Names[i] + n;
				columns[i] = table.Columns.Add(name, ColumnType(reader, i));
			}
			foreach (object[] row in reader.Rows)
			{
				DataRow dr = table.NewRow();
				for (int i = 0; i < row.Length; i++)
					dr[columns[i]] = row[i];
				table.Rows.Add(dr);
			}
			reader.Close();
			return reader.Rows.Count;
		}

		/// <summary>
		/// 列类型: 值类型一致就用它; 整数混合用 Int64, 数值混合用 Double, 否则 String; 无值按声明的类型
		/// </summary>
		private static Type ColumnType(OleDbDataReader reader, int ordinal)
		{
			Type type = null;
			foreach (object[] row in reader.Rows)
			{
				object v = row[ordinal];
				if (v is DBNull || v.GetType() == type) continue;
				if (type == null) type = v.GetType();
				else if ((type == typeof(int) || type == typeof(long)) && (v is int || v is long)) type = typeof(long);
				else if ((type == typeof(int) || type == typeof(long) || type == typeof(double)) && (v is int || v is long || v is double)) type = typeof(double);
				else return typeof(string);
			}
			return type ?? reader.Types[ordinal];
		}

		public void Dispose()
		{
		}
	}
}
