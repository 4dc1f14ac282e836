/*
 * Reads and updates rows of the DB_TAG table through DbProvider, mapping each row to a TagResults
 * object whose Name_Html property supplies HTML markup for the tag name. Every public method opens
 * its own DbProvider, runs its SQL, then closes the reader and disposes the provider. SetStyle,
 * Vouch and UnVouch change rows, and when at least one row changes they also run the vouched-tag
 * query with a file path under Base.sysLocal. Add calls Detail first, to find an existing tag by
 * name, and again after inserting, to read the new ID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// 分类标签
	/// </summary>
	public class Tag
	{
		public Tag()
		{

		}

		/// <summary>
		/// 前几个 Tag 标签
		/// </summary>
		/// <param name="length">所取数量</param>
		/// <param name="order">排序 - Order By Vouch Desc, TCount Desc</param>
		/// <returns></returns>
		public TagResults[] GetAll(int length, string order)
		{
			string sql;
			int index = 0;
			// The array is sized to the requested count, and any slots left unfilled are trimmed
			// off before returning.
			TagResults[] results = new TagResults[length];
			DbProvider db = new DbProvider();
			OleDbDataReader reader = null;

			// Every character other than word characters, whitespace, commas and square brackets
			// is stripped before order is put into the SQL text, so "Vouch Desc, TCount Desc"
			// passes unchanged; a null order becomes empty and no Order By clause is added.
			order = Regex.Replace(order == null ? "" : order, @"[^\w\s,\[\]]", "");
			sql = "Select Top " + length + " ID, Name, Name_Html, Vouch, TCount From DB_TAG" + (Base.isNull(order) ? "" : " Order By " + order);
			db.RunProc(sql, out reader);
			while ( reader.Read() )
			{
				results[index] = new TagResults();
				results[index].ID = Base.toInt( reader.GetValue(0) );
				results[index].Name = Base.toString( reader.GetValue(1) );
				results[index].Name_Html = Base.toString( reader.GetValue(2) );
				results[index].Vouch = Base.toInt( reader.GetValue(3) );
				results[index].TCount = Base.toInt( reader.GetValue(4) );
				index++;
			}
			reader.Close();
			db.Dispose();
			
			// 保证返回数组长度的准确
			if ( index >= length )
				return results;
			else
			{
				// With length 10 and only 4 rows read, a new 4-element array is returned.
				TagResults[] results_r = new TagResults[index];
				Array.Copy( results, results_r, index );
				return results_r;
			}
		}

		/// <summary>
		/// 被保证的标签
		/// </summary>
		/// <param name="numResults"></param>
		/// <returns></returns>
		public TagResults[] GetVouchAll(ref int numResults)
		{
			int index = 0;
			// The vouched rows are counted by a separate query before the rows are read, and that
			// count sizes the buffer.
			int num = GetVouchCount();
			TagResults[] results = new TagResults[num];
			DbProvider db = new DbProvider();
			OleDbDataReader reader = null;

			db.RunProc("Select ID, Name, Name_Html, Vouch, TCount From DB_TAG Where Vouch=1", out reader);
			while ( reader.Read() )
			{
				results[index] = new TagResults();
				results[index].ID = Base.toInt( reader.GetValue(0) );
				results[index].Name = Base.toString( reader.GetValue(1) );
				results[index].Name_Html = Base.toString( reader.GetValue(2) );
				results[index].Vouch = Base.toInt( reader.GetValue(3) );
				results[index].TCount = Base.toInt( reader.GetValue(4) );
				index++;
			}
			reader.Close();
			db.Dispose();
			// numResults receives the number of rows actually read, which is also the length of
			// the returned array.
			numResults = index;

			// 保证返回数组长度的准确
			if ( index >= num )
			{
				TagResults[] results_r = new TagResults[index];
				Array.Copy( results, results_r, num );
				return results_r;
			}
			else
			{
				TagResults[] results_r = new TagResults[index];
				Array.Copy( results, results_r, index );
				return results_r;
			}
		}

		/// <summary>
		/// 被保证的标签数量
		/// </summary>
		/// <returns></returns>
		public int GetVouchCount()
		{
			int num = 0;
			DbProvider db = new DbProvider();
			OleDbDataReader reader = null;

			db.RunProc("Select Count(*) From DB_TAG Where Vouch=1", out reader);

			if ( reader.Read() )
				num = Base.toInt( reader.GetValue(0) );
			reader.Close();
			db.Dispose();
			return num;
		}

		/// <summary>
		/// 设置标签样式
		/// </summary>
		/// <param name="ids">标签ID</param>
		/// <param name="blod">是否加粗</param>
		/// <param name="color">样式颜色</param>
		/// <param name="size">样式大小</param>
		/// <returns></returns>
		public int SetStyle(string ids, int blod, string color, int size)
		{
			string st = "<font";
			string et = "</font>";
			
			if (size > 0)
				st += " size=" + size;
			if (!Base.isNull(color))
				st += " color=\"" + HttpUtility.HtmlAttributeEncode(color) + "\"";
			st += ">";
			// With no size and no color the tag is just "<font>", so both the font open and close
			// tags are dropped rather than wrapping the name in an empty font element.
			if (st == "<font>")
			{
				st = "";
				et = "";
			}
			// With size 0, an empty color and blod 1, st ends as "<b>" and et as "</b>".
			if (blod > 0)
			{
				st += "<b>";
				et += "</b>";
			}

			int num = 0;
			DbProvider db = new DbProvider();

			// Name_Html is rebuilt from the stored Name with st before it and et after it, with
			// single quotes doubled inside the SQL literals; ids are reduced by SafeIds to numeric
			// entries.
			num = db.RunProc( "Update DB_TAG Set Name_Html='" + st.Replace("'", "''") + "'+Name+'" + et.Replace("'", "''") + "'" + " Where ID In (" + SafeIds(ids) + ")" );

			// 更新保证标签的静态化页面
			if ( num > 0 )
				db.RunProc( "Select ID, Name, Name_Html, Vouch, TCount From DB_TAG Where Vouch=1", Base.sysLocal + "/resource/includes/xmls/tag_vouch.xml" );
			db.Dispose();
			return num;
		}

		/// <summary>
		/// 将标签标为被保证的
		/// </summary>
		/// <param name="tags">标签</param>
		/// <returns></returns>
		public int Vouch(string tags)
		{
			string[] arr;
			string sql;
			// Spaces and commas both act as separators, and quotes are doubled before the names go
			// into SQL literals.
			tags = Base.toString(tags, "").Replace(" ", ","); // 标签间用逗号分开
			tags = tags.Replace("'", "''");
			arr = tags.Split(Convert.ToChar(","));
			// Joining with "','" turns "a b,c" into a','b','c, which the next statement wraps as
			// In ('a','b','c').
			string vtags = string.Join("','", arr);
			
			DbProvider db = new DbProvider();

			// Vouching also sets Name_Html back to the plain Name, which drops any markup that
			// SetStyle added.
			sql = "Update DB_TAG Set Vouch=1, Name_Html=Name Where Name In ('" + vtags + "')";
			int num = db.RunProc( sql );
			
			// 更新保证标签的静态化页面
			if ( num > 0 )
			{
				sql = "Select ID, Name, Name_Html, Vouch, TCount From DB_TAG Where Vouch=1";
				db.RunProc( sql, Base.sysLocal + "/resource/includes/xmls/tag_vouch.xml" );
			}
			
			db.Dispose();
			return num;
		}
		
		/// <summary>
		/// 取消保证
		/// </summary>
		/// <param name="ids">标签ID</param>
		/// <returns></returns>
		public int UnVouch(string ids)
		{
			string sql;
			DbProvider db = new DbProvider();
			
			// Only the numeric IDs kept by SafeIds reach the In list.
			sql = "Update DB_TAG Set Vouch=0 Where ID In (" + SafeIds(ids) + ")";
			int num = db.RunProc( sql );

			// 更新保证标签的静态化页面
			if ( num > 0 )
			{
				sql = "Select ID, Name, Name_Html, Vouch, TCount From DB_TAG Where Vouch=1";
				db.RunProc( sql, Base.sysLocal + "/resource/includes/xmls/tag_vouch.xml" );
			}

			db.Dispose();
			return num;
		}


		/// <summary>
		/// 获得一个 TAG 的详细信息
		/// </summary>
		/// <param name="name">TAG NAME</param>
		/// <returns>Hashtable</returns>
		public Hashtable Detail(string name)
		{
			Hashtable result;

			name = Base.formatSql(name);
			DbProvider db = new DbProvider();

			OleDbDataReader reader;
			OleDbParameter[] parms = 
					{
						db.MakeInParam( "@Name", OleDbType.VarChar, 255, name )
					};

			// The name is passed as a parameter, and Select * means the Hashtable keys are the
			// table's column names.
			db.RunProc( "Select * From DB_TAG Where Name=@Name",
						parms ,
						out reader );
			// Returns null when no row matches; otherwise only the first row is copied.
			if ( reader.HasRows )
			{
				result = new Hashtable();
				reader.Read();
				for ( int i = 0; i < reader.FieldCount; i++ )
					result.Add( reader.GetName(i), reader.GetValue(i) );
			}
			else
				result = null;

			reader.Close();
			db.Dispose();

			return result;
		}

		/// <summary>
		/// 添加一个 TAG
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public int Add(string name)
		{
			// An existing tag's ID is returned without inserting, so a name is only inserted when
			// Detail finds no row.
			Hashtable detail = Detail(name);
			if ( detail == null )
			{
				string sql;
				DbProvider db = new DbProvider();

				OleDbParameter[] parms = 
						{
							db.MakeInParam( "@Name", OleDbType.VarChar, 255, Base.formatSql(name) )
						};

				sql = "Insert Into DB_TAG ([Name], [TCount]) Values(@TagName, 0)";
				int rowNum = db.RunProc( sql, parms );
				// A new tag starts with TCount 0; its ID is read back through Detail, and 0 is
				// returned if the insert changed no rows.
				if ( rowNum > 0 )
				{
					Hashtable detail_new = Detail(name);
					return Base.toInt( detail_new["ID"] );
				}
				else
					return 0;
			}
			else
				return Base.toInt( detail["ID"] );
		}

		/// <summary>
		/// 只保留数字形式的标签ID
		/// </summary>
		/// <param name="ids">逗号分隔的标签ID</param>
		/// <returns></returns>
		private static string SafeIds(string ids)
		{
			// Each comma-separated entry is trimmed and kept only if it parses as an int, so "3,
			// x,5" becomes "3,5"; a null input gives an empty string.
			ArrayList list = new ArrayList();
			if ( ids != null )
			{
				foreach ( string id in ids.Split(',') )
				{
					int value;
					if ( int.TryParse( id.Trim(), out value ) )
						list.Add( value.ToString() );
				}
			}
			return string.Join( ",", (string[])list.ToArray(typeof(string)) );
		}
	}

	/// <summary>
	/// TAG 结果结构
	/// </summary>
	public class TagResults
	{
		private int m_id;
		private string m_name;
		private string m_name_html;
		private int m_vouch;
		private int m_tcount;
		
		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Name_Html
		{
			get 
			{ 
				// An empty stored value falls back to markup chosen by TCount: above 5000 orange
				// size 3, above 1000 green size 2 bold, above 200 red bold, otherwise the plain
				// name. For example, TCount 5000 is not above 5000, so it gets the green bold
				// form.
				if ( Base.isNull( m_name_html ) )
					if ( m_tcount > 5000 )
						return "<font color=\"#FF9900\" size=\"3\">" + m_name + "</font>";
					else if ( m_tcount > 1000 )
						return "<font color=\"#009900\" size=\"2\"><b>" + m_name + "</b></font>";
					else if ( m_tcount > 200 )
						return "<font color=\"#CC0000\"><b>" + m_name + "</b></font>";
					else
						return m_name;
				else
					return m_name_html;
			}
			set { m_name_html = value; }
		}

		public int Vouch
		{
			get { return m_vouch; }
			set { m_vouch = value; }
		}

		public int TCount
		{
			get { return m_tcount; }
			set { m_tcount = value; }
		}
	}

}
