// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
namespace System.Data.OleDb
{
	/// <summary>
	/// 参数类型 (只有数据层用到的几种, 值同 OLE DB)
	/// </summary>
	public enum OleDbType
	{
		Integer = 3,
		Date = 7,
		VarChar = 200,
		LongVarChar = 201
	}
}
