// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Jet 连接串中的 Data Source 即 SQLite 文件; 密码等其余部分不用
	/// </summary>
	public sealed class OleDbConnection : IDisposable
	{
		internal readonly string Path;
		internal SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
					Path = part.Substring(eq + 1).Trim();
			}
		}

		public ConnectionState State
		{
			get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public void Open()
		{
			if (Sqlite != null) return;
			// Jet 不会新建库文件: 文件不在就报错, 而不是让 SQLite 建个空库
			if (String.IsNullOrEmpty(Path) || !File.Exists(Path))
				throw new FileNotFoundException("Could not find file '" + Path + "'.", Path);
			SqliteConnection con = new SqliteConnection("Data Source=" + Path + ";Default Timeout=30");
			con.Open();
			// 多个连接共用一个文件: 写时等待, 不立即失败
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA busy_timeout=30000", con))
				cmd.ExecuteNonQuery();
			Sqlite = con;
		}

		public void Close()
		{
			if (Sqlite == null) return;
			Sqlite.Dispose();
			Sqlite = null;
		}

		public void Dispose()
		{
			Close();
		}
	}
}
