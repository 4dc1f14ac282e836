// Stands in for the Jet OLE DB provider (Mono has no System.Data.OleDb):
// the work is handed to SQLite through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 做 Jet 对 SQL 做的事: 参数按位置, Top n, Now()/Date()/DateValue()/#日期#, '字符串'+名字;
	/// 以及取值、绑定值的换算 (日期一律为可排序的本地时间文本)
	/// </summary>
	internal static class JetSql
	{
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		private enum Kind { Space, Text, Name, Bracket, Param, DateLit, Number, Symbol }

		private struct Token
		{
			public readonly Kind Kind;
			public readonly string Text;

			public Token(Kind kind, string text)
			{
				Kind = kind;
				Text = text;
			}
		}

		private static readonly HashSet<string> keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"Select", "Distinct", "Top", "From", "Where", "And", "Or", "Not", "In", "Is", "Null", "Like", "Exists",
			"Order", "Group", "By", "Asc", "Desc", "Having", "As", "On", "Left", "Right", "Inner", "Outer", "Join",
			"Insert", "Into", "Values", "Update", "Set", "Delete", "Between", "Union", "All"
		};

		/// <summary>
		/// 库中所有的表名和列名 (按 sqlite_master 的内容缓存)
		/// </summary>
		private sealed class Schema
		{
			public readonly HashSet<string> Tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		}

		private static readonly Dictionary<string, Schema> schemas = new Dictionary<string, Schema>();

		private static Schema GetSchema(SqliteConnection con)
		{
			string key;
			using (SqliteCommand cmd = new SqliteCommand("SELECT group_concat(name || ':' || ifnull(sql, ''), ';') FROM sqlite_master", con))
				key = Convert.ToString(cmd.ExecuteScalar());
			Schema schema;
			lock (schemas)
				if (schemas.TryGetValue(key, out schema)) return schema;
			schema = new Schema();
			using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type IN ('table', 'view')", con))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read()) schema.Tables.Add(r.GetString(0));
			foreach (string table in schema.Tables)
			{
				using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info([" + table + "])", con))
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read()) schema.Columns.Add(r.GetString(1));
			}
			lock (schemas) schemas[key] = schema;
			return schema;
		}

		/// <summary>
		/// 改写 Jet SQL; names 得到按首次出现排序的参数名 (对应 @p1, @p2 ...)
		/// </summary>
		internal static string Translate(string sql, OleDbConnection con, out List<string> names)
		{
			Schema schema = GetSchema(con.Sqlite);
			List<Token> t = Lex(sql);
			names = new List<string>();

			// 别名: As 之后的名字, 以及紧跟表名的名字 (From DB_USER U)
			HashSet<string> aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < t.Count; i++)
			{
				int p = Prev(t, i);
				if (t[i].Kind == Kind.Name && p >= 0 && !keywords.Contains(t[i].Text)
					&& (Is(t[p], "As") || (t[p].Kind == Kind.Name || t[p].Kind == Kind.Bracket) && schema.Tables.Contains(t[p].Text.Trim('[', ']'))))
					aliases.Add(t[i].Text);
			}

			StringBuilder sb = new StringBuilder();
			bool[] skip = new bool[t.Count];
			Dictionary<int, string> limits = new Dictionary<int, string>();
			int depth = 0;
			for (int i = 0; i < t.Count; i++)
			{
				if (skip[i]) continue;
				int p = Prev(t, i), n = Next(t, i);
				string text = t[i].Text;
				switch (t[i].Kind)
				{
					case Kind.Text:
						// "..." 在 Jet 中也是字符串
						if (text[0] == '"' && text.Length > 1)
							text = "'" + text.Substring(1, text.Length - 2).Replace("\"\"", "\"").Replace("'", "''") + "'";
						break;
					case Kind.DateLit:
						text = Quote(ParseDate(text.Trim('#')));
						break;
					case Kind.Param:
						text = Param(names, text);
						break;
					case Kind.Symbol:
						// 紧挨字符串的 + 是字符串连接
						if (text == "+" && (p >= 0 && t[p].Kind == Kind.Text || n >= 0 && t[n].Kind == Kind.Text))
							text = "||";
						else if (text == "(")
							depth++;
						else if (text == ")")
							text = Limit(limits, depth--) + text;
						break;
					case Kind.Name:
						if (Is(t[i], "Select"))
						{
							// Select [Distinct] Top n: 去掉 Top n, 在这一层末尾加 LIMIT n
							int j = n >= 0 && Is(t[n], "Distinct") ? Next(t, n) : n;
							int m = j >= 0 ? Next(t, j) : -1;
							// Only Top followed by digits turns into LIMIT. Jet's Top n also keeps
							// every row that ties with the nth row on the Order By columns,
							// whereas LIMIT n stops at exactly n rows. Jet's Top n Percent is not
							// treated as a percentage here.
							if (j >= 0 && Is(t[j], "Top") && m >= 0 && Regex.IsMatch(t[m].Text, @"^\d+$"))
							{
								limits[depth] = t[m].Text;
								skip[j] = skip[m] = true;
							}
						}
						else if (n >= 0 && t[n].Text == "(")
						{
							int close = Next(t, n);
							if ((Is(t[i], "Now") || Is(t[i], "Date")) && close >= 0 && t[close].Text == ")")
							{
								text = Quote(Is(t[i], "Now") ? DateTime.Now : DateTime.Today);
								skip[n] = skip[close] = true;
							}
							else if (Is(t[i], "DateValue"))
							{
								text = "strftime('%Y-%m-%d 00:00:00', ";
								skip[n] = true;
								depth++;
							}
						}
						else if (!keywords.Contains(text) && !schema.Tables.Contains(text) && !schema.Columns.Contains(text) && !aliases.Contains(text)
							&& !(n >= 0 && t[n].Text == ".") && !(p >= 0 && (t[p].Text == "." || Is(t[p], "From") || Is(t[p], "Join") || Is(t[p], "Into") || Is(t[p], "Update"))))
						{
							// 不是表名、列名、别名的名字, Jet 当作参数
							text = Param(names, text);
						}
						break;
				}
				sb.Append(text);
			}
			sb.Append(Limit(limits, 0));
			return sb.ToString();
		}

		private static List<Token> Lex(string sql)
		{
			List<Token> list = new List<Token>();
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int start = i++;
				Kind kind;
				if (Char.IsWhiteSpace(c))
				{
					while (i < sql.Length && Char.IsWhiteSpace(sql[i])) i++;
					kind = Kind.Space;
				}
				else if (c == '\'' || c == '"')
				{
					// 两个引号表示一个引号
					while (i < sql.Length && (sql[i] != c || i + 1 < sql.Length && sql[i + 1] == c))
						i += sql[i] == c ? 2 : 1;
					i = Math.Min(i + 1, sql.Length);
					kind = Kind.Text;
				}
				else if (c == '[' || c == '#')
				{
					int end = sql.IndexOf(c == '[' ? ']' : '#', i);
					i = end < 0 ? sql.Length : end + 1;
					kind = c == '[' ? Kind.Bracket : Kind.DateLit;
				}
				else if (c == '@' || c == '_' || Char.IsLetter(c))
				{
					while (i < sql.Length && (sql[i] == '_' || Char.IsLetterOrDigit(sql[i]))) i++;
					kind = c == '@' ? Kind.Param : Kind.Name;
				}
				else if (Char.IsDigit(c))
				{
					while (i < sql.Length && (sql[i] == '.' || Char.IsDigit(sql[i]))) i++;
					kind = Kind.Number;
				}
				else
					kind = Kind.Symbol;
				list.Add(new Token(kind, sql.Substring(start, i - start)));
			}
			return list;
		}

		private static int Prev(List<Token> t, int i)
		{
			for (i--; i >= 0; i--)
				if (t[i].Kind != Kind.Space) return i;
			return -1;
		}

		private static int Next(List<Token> t, int i)
		{
			for (i++; i < t.Count; i++)
				if (t[i].Kind != Kind.Space) return i;
			return -1;
		}

		private static bool Is(Token token, string word)
		{
			return token.Kind == Kind.Name && String.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 同名参数是同一个; 返回 SQLite 的位置名
		/// </summary>
		private static string Param(List<string> names, string name)
		{
			int at = names.FindIndex(x => String.Equals(x, name, StringComparison.OrdinalIgnoreCase));
			if (at < 0)
			{
				names.Add(name);
				at = names.Count - 1;
			}
			return "@p" + (at + 1);
		}

		private static string Limit(Dictionary<int, string> limits, int depth)
		{
			string n;
			if (!limits.TryGetValue(depth, out n)) return "";
			limits.Remove(depth);
			return " LIMIT " + n;
		}

		/// <summary>
		/// #日期#: 按服务器区域设置写出, 先按当前区域解析, 再按固定区域
		/// </summary>
		private static DateTime ParseDate(string s)
		{
			DateTime d;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
				|| DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return d;
			throw new FormatException("Syntax error in date in query expression '#" + s + "#'.");
		}

		private static string Quote(DateTime d)
		{
			return "'" + d.ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
		}

		/// <summary>
		/// 列名; 未命名的表达式同 Jet 叫 Expr1000, Expr1001 ...
		/// </summary>
		internal static string ColumnName(string name, ref int expr)
		{
			return Regex.IsMatch(name ?? "", @"^[^\W\d]\w*$") ? name : "Expr" + expr++;
		}

		/// <summary>
		/// 声明的列类型对应的 .NET 类型 (表达式列没有声明, 作 String)
		/// </summary>
		internal static Type DeclaredType(string decl)
		{
			decl = (decl ?? "").ToUpperInvariant();
			if (decl.Contains("INT")) return typeof(int);
			if (decl.Contains("DATE") || decl.Contains("TIME")) return typeof(DateTime);
			if (decl.Contains("REAL") || decl.Contains("FLOA") || decl.Contains("DOUB")) return typeof(double);
			return typeof(string);
		}

		/// <summary>
		/// 取值如 Jet: 整数为 Int32 (放得下时), 无布尔, 日期为 DateTime, NULL 为 DBNull
		/// </summary>
		internal static object ReadValue(SqliteDataReader r, int i)
		{
			if (r.IsDBNull(i)) return DBNull.Value;
			string decl = (r.GetDataTypeName(i) ?? "").ToUpperInvariant();
			bool dateColumn = decl.Contains("DATE") || decl.Contains("TIME");
			object v;
			try
			{
				v = r.GetValue(i);
			}
			catch (FormatException)
			{
				// 日期列中不合格式的文本
				v = r.GetString(i);
			}
			string s = v as string;
			DateTime d;
			if (s != null && (dateColumn || decl == "")
				&& (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
					|| dateColumn && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)))
				return d;
			// Jet gives Yes/No columns as Boolean; here, a boolean value from SQLite is returned
			// as the integer 1 or 0.
			if (v is bool) return (bool)v ? 1 : 0;
			if (v is long && (long)v >= Int32.MinValue && (long)v <= Int32.MaxValue) return (int)(long)v;
			if (v is short || v is byte) return Convert.ToInt32(v);
			return v;
		}

		/// <summary>
		/// 绑定值: 按参数类型换算, 日期写成可排序文本
		/// </summary>
		internal static object BindValue(OleDbParameter p)
		{
			object v = p.Value;
			if (v == null || v is DBNull) return DBNull.Value;
			try
			{
				if (p.Type == OleDbType.Integer && !(v is DateTime)) v = Convert.ToInt64(v, CultureInfo.InvariantCulture);
				else if (p.Type == OleDbType.Date && v is string) v = DateTime.Parse((string)v);
			}
			catch (Exception)
			{
				// 换算不了就按原值交给 SQLite
			}
			if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
			// Jet stores True in a Yes/No column as -1; this stub binds true as 1 and false as 0.
			if (v is bool) return (bool)v ? 1 : 0;
			return v;
		}
	}
}
