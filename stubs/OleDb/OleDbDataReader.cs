// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// 只进读取器, 行已全部在内存中; 枚举时给出 DbDataRecord (可绑定 Repeater, DataBinder.Eval)
	/// </summary>
	public sealed class OleDbDataReader : DbDataReader
	{
		internal readonly List<string> Names;
		internal readonly List<Type> Types;
		internal readonly List<object[]> Rows;
		private int index = -1;
		private bool closed;

		internal OleDbDataReader(List<string> names, List<Type> types, List<object[]> rows)
		{
			Names = names;
			Types = types;
			Rows = rows;
		}

		public override bool Read()
		{
			if (closed) throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
			if (index >= Rows.Count) return false;
			index++;
			return index < Rows.Count;
		}

		public override void Close()
		{
			closed = true;
		}

		public override bool HasRows
		{
			get { return Rows.Count > 0; }
		}

		public override int FieldCount
		{
			get { return Names.Count; }
		}

		public override string GetName(int ordinal)
		{
			return Names[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			if (closed || index < 0 || index >= Rows.Count)
				throw new InvalidOperationException("No data exists for the row/column.");
			return Rows[index][ordinal];
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, Names.Count);
			for (int i = 0; i < n; i++) values[i] = GetValue(i);
			return n;
		}

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < Names.Count; i++)
				if (String.Equals(Names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
			throw new IndexOutOfRangeException(name);
		}

		/// <summary>
		/// 列类型: 取该列第一个非空值的类型, 没有则按声明的类型
		/// </summary>
		public override Type GetFieldType(int ordinal)
		{
			foreach (object[] row in Rows)
				if (!(row[ordinal] is DBNull)) return row[ordinal].GetType();
			return Types[ordinal];
		}

		/// <summary>
		/// The real OleDbDataReader returns the provider's type name here, such as DBTYPE_I4; this
		/// stub returns the .NET type name of GetFieldType, such as Int32.
		/// </summary>
		public override string GetDataTypeName(int ordinal)
		{
			return GetFieldType(ordinal).Name;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		// 以下为 DbDataReader 要求的其余成员
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override int Depth { get { return 0; } }
		public override bool IsClosed { get { return closed; } }
		public override int RecordsAffected { get { return -1; } }
		public override bool NextResult() { return false; }
		/// <summary>
		/// The real OleDbDataReader returns a schema table; this stub throws NotSupportedException,
		/// as it also does for GetBytes and GetChars.
		/// </summary>
		public override DataTable GetSchemaTable() { throw new NotSupportedException(); }
		public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
	}
}
