/*
 * Reads and changes the staff list: users whose grade sets at least one of six permission flags to
 * 1. GetList(order) builds the user/grade join and returns an open reader. The paging overload
 * walks that reader, counts every row for the total and copies one page into ManagerResults
 * objects. SetGradeID and Add change a user's grade by id list or by email. Caller text that must
 * be spliced into SQL passes through safeIds or safeOrder first.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Obnomex.Components.Data
{
	public class Manager
	{
		public Manager()
		{
		}

		public OleDbDataReader GetList(string order)
		{
			string SQLString;

			DbProvider db = new DbProvider();

			OleDbDataReader r = null;

			SQLString =  "Select U.ID, U.Email, U.Nick, U.Sex, U.Header, G.Name, G.canTopic, G.canSpecial, G.canUser, G.canFile, G.canStyle, G.canConfig, U.Last ";
			SQLString += "From DB_USER U Left Join DB_GRADE G On U.GradeID=G.ID ";

			// The ORDER BY text comes from the caller, so safeOrder strips it to identifier-like
			// characters before it is appended.
			SQLString += "Where G.canTopic=1 Or G.canSpecial=1 Or G.canUser=1 Or G.canFile=1 Or G.canStyle=1 Or G.canConfig=1 Order By " + safeOrder(order);

			db.RunProc(SQLString,out r);

			return r;
		}

		public ManagerResults[] GetList(string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;

			OleDbDataReader r = GetList(order);

			ManagerResults[] results = new ManagerResults[pageSize];

			// idx is the number of rows to skip. Example: page 3 with 10 per page gives idx 20;
			// the loop reads 19 rows and the check below reads one more, so storing starts at row
			// 21. Page 1 or below gives 0 or less, forced to 1, and skips nothing.
			int i=0, idx=(currentPage-1)*pageSize;

			if (idx<=0) idx=1;

			for (int c=0; c<idx-1; c++)
				if (r.Read()) numResults++;

			if (idx>1) {
				if (r.Read()) numResults++;
			}
			
			// Reading goes on past the page so numResults ends as the total row count; only the
			// first pageSize rows after the skip are stored.
			while (r.Read()) {
				numResults++;
				if (i < pageSize) {
					results[i]             = new ManagerResults();
					results[i].ID          = Base.toInt(r.GetValue(0));
					results[i].Email       = Base.toString(r.GetValue(1));
					results[i].Nick        = Base.toString(r.GetValue(2));
					results[i].Sex         = Base.toInt(r.GetValue(3));
					results[i].Header      = Base.toString(r.GetValue(4));
					results[i].Grade       = Base.toString(r.GetValue(5));
					results[i].canTopic    = Base.toInt(r.GetValue(6));
					results[i].canSpecial  = Base.toInt(r.GetValue(7));
					results[i].canUser     = Base.toInt(r.GetValue(8));
					results[i].canFile     = Base.toInt(r.GetValue(9));
					results[i].canStyle    = Base.toInt(r.GetValue(10));
					results[i].canConfig   = Base.toInt(r.GetValue(11));
					results[i].Last        = Base.toDateTime(r.GetValue(12));
					i++;
				}
			}
			r.Close();

			// A short last page is copied into a smaller array so it holds no null slots.
			if (i == pageSize) {
				return results;
			} else {
				ManagerResults[] results2 = new ManagerResults[i];
				Array.Copy(results, results2, i);
				return results2;
			}
		}

		public int SetGradeID(string ids, int gradeid)
		{
			int rtn = 0;

			DbProvider db = new DbProvider();

			// OleDb binds parameters by position, so the array follows the order of the
			// placeholders in the statement.
			OleDbParameter[] prams = {	
									  db.MakeInParam("@GradeID", OleDbType.Integer, 8, gradeid)
									 };

			// The id list is spliced in after safeIds keeps only integers; the result is the
			// number of users updated.
			rtn = db.RunProc("Update DB_USER Set [GradeID]=@GradeID Where ID In (" + safeIds(ids) + ")", prams);

			db.Dispose();

			return rtn;
		}

		public int Add(string email, int gradeid)
		{
			int rtn = 0;

			DbProvider db = new DbProvider();

			OleDbParameter[] prams = {	
									  db.MakeInParam("@GradeID", OleDbType.Integer, 8, gradeid),
									  db.MakeInParam("@Email", OleDbType.VarChar, 255, Base.formatSql(email))
									 };

			// Gives the grade to the user with this email; a result of 0 means no user matched.
			rtn = db.RunProc("Update DB_USER Set [GradeID]=@GradeID Where Email=@Email", prams);

			db.Dispose();

			return rtn;
		}

		private static string safeIds(string ids)
		{
			// Null yields an empty string. Example: " 3, x,07" becomes "3,7", since tokens that
			// fail int parsing are dropped and the rest are re-printed from the parsed value.
			if (ids == null) return "";
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (string s in ids.Split(',')) {
				int n;
				if (int.TryParse(s.Trim(), out n)) list.Add(n.ToString());
			}
			return string.Join(",", (string[])list.ToArray(typeof(string)));
		}

		private static string safeOrder(string order)
		{
			if (order == null) return order;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char ch in order) {
				// Letters, digits, underscore, dot, comma, space and square brackets survive, so
				// "U.Nick Desc; --" becomes "U.Nick Desc ".
				if (char.IsLetterOrDigit(ch) || ch == '_' || ch == '.' || ch == ',' || ch == ' ' || ch == '[' || ch == ']')
					sb.Append(ch);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Manager返回结果集
	/// </summary>
	public class ManagerResults
	{
		private int m_id;
		private string m_email;
		private string m_nick;
		private int m_sex;
		private string m_header;
		private string m_grade;
		private int m_cantopic;
		private int m_canspecial;
		private int m_canuser;
		private int m_canfile;
		private int m_canstyle;
		private int m_canconfig;
		private DateTime m_last;

		public int ID { 
			get { return m_id; }
			set { m_id = value; }
		}

		public string Email { 
			get { return m_email; }
			set { m_email = value; }
		}

		public string Nick { 
			get { return m_nick; }
			set { m_nick = value; }
		}

		public int Sex { 
			get { return m_sex; }
			set { m_sex = value; }
		}

		public string Header { 
			get { 
				string rtn;
				if (!Base.isNull(m_header)) {
					rtn = m_header;
				} else {
					// With no stored header the default image is chosen by sex, so Sex 1 gives
					// noheader_1.gif under the skins path.
					rtn = Base.sysLocal + "/resource/skins/default/noheader_" + Sex.ToString() + ".gif";
				}
				return rtn; 
			}
			set { m_header = value; }
		}

		public string Grade { 
			get { return m_grade; }
			set { m_grade = value; }
		}

		public int canTopic { 
			get { return m_cantopic; }
			set { m_cantopic = value; }
		}

		public int canSpecial { 
			get { return m_canspecial; }
			set { m_canspecial = value; }
		}

		public int canUser { 
			get { return m_canuser; }
			set { m_canuser = value; }
		}

		public int canFile { 
			get { return m_canfile; }
			set { m_canfile = value; }
		}

		public int canStyle { 
			get { return m_canstyle; }
			set { m_canstyle = value; }
		}

		public int canConfig { 
			get { return m_canconfig; }
			set { m_canconfig = value; }
		}

		public DateTime Last { 
			get { return m_last; }
			set { m_last = value; }
		}
	}
}
