// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
namespace System.Data.OleDb
{
	/// <summary>
	/// 命令参数; 按位置绑定, 名字不起作用 (同 Jet)
	/// </summary>
	public sealed class OleDbParameter
	{
		internal readonly OleDbType Type;

		public OleDbParameter(string name, OleDbType dataType)
		{
			Type = dataType;
		}

		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
		{
		}

		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		public object Value { get; set; }
	}
}
