/*
 * Data access for private messages between users. GetList, Summary, News and Detail read messages
 * addressed to a user, FindRecvs lists possible recipients by one of several methods, and Post,
 * Delete and Read write. The reading methods follow one pattern: a method returns an open reader
 * over the full query, and a paging overload skips to the requested page, counts all rows and
 * copies one page into MessageResults or UserResults. Comma-separated id lists from callers go
 * through safeIds before being spliced into IN clauses.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;

namespace Obnomex.Components.Data
{
	public class Message
	{
		public Message()
		{
		}

		public OleDbDataReader GetList(int userid, string key)
		{
			string SQLString;

			DbProvider db = new DbProvider();

			OleDbDataReader r = null;
			// With no search key only the recipient filter applies; otherwise the key, wrapped in
			// % wildcards, is matched against the title or the sender's nick.
			if (Base.isNull(key)) {
				OleDbParameter[] prams = {	
									     db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
				                         };

				SQLString =  "Select ID, Title, SendID, RecvID, isRead, PDate, ";
				// The correlated subquery adds the sender's nick as a seventh column, Sender, at
				// index 6.
				SQLString += "(Select Nick From DB_USER Where ID=DB_USER_MESSAGE.SendID) As Sender ";
				SQLString += "From DB_USER_MESSAGE Where RecvID=@UserID ";
				SQLString += "Order By PDate Desc ";

				db.RunProc(SQLString,prams,out r);
			} else {
				OleDbParameter[] prams = {	
									     db.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
									     db.MakeInParam("@SearchKey", OleDbType.VarChar, 250, "%" + key + "%")
				                         };

				SQLString =  "Select ID, Title, SendID, RecvID, isRead, PDate, ";
				SQLString += "(Select Nick From DB_USER Where ID=DB_USER_MESSAGE.SendID) As Sender ";
				SQLString += "From DB_USER_MESSAGE Where RecvID=@UserID And (Title Like @SearchKey Or Exists(Select * From DB_USER Where Nick Like @SearchKey And ID=DB_USER_MESSAGE.SendID)) ";
				SQLString += "Order By PDate Desc ";

				db.RunProc(SQLString,prams,out r);
			}

			return r;
		}

		public MessageResults[] GetList(int userid, string key, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;

			OleDbDataReader r = GetList(userid, key);

			MessageResults[] results = new MessageResults[pageSize];

			// Page 2 of 20 per page gives idx 20, so 19 reads plus one more skip the first 20
			// rows; page 1 and below skip nothing.
			int i=0, idx=(currentPage-1)*pageSize;

			if (idx<=0) idx=1;

			for (int c=0; c<idx-1; c++)
				if (r.Read()) numResults++;

			if (idx>1) {
				if (r.Read()) numResults++;
			}
			
			// numResults keeps counting after the page fills, giving the total number of matching
			// messages.
			while (r.Read()) {
				numResults++;
				if (i < pageSize) {
					results[i]             = new MessageResults();
					results[i].ID          = Base.toInt(r.GetValue(0));
					results[i].Title       = Base.toString(r.GetValue(1));
					results[i].SendID      = Base.toInt(r.GetValue(2));
					// Sender is the subquery column at index 6, not the next column in order.
					results[i].Sender      = Base.toString(r.GetValue(6));
					results[i].RecvID      = Base.toInt(r.GetValue(3));
					results[i].isRead      = Base.toInt(r.GetValue(4));
					results[i].PDate       = Base.toDateTime(r.GetValue(5));
					i++;
				}
			}
			r.Close();

			if (i == pageSize) {
				return results;
			} else {
				MessageResults[] results2 = new MessageResults[i];
				Array.Copy(results,results2,i);
				return results2;
			}

		}

		public MessageResults[] Summary(int userid, int length)
		{
			int count = 0;
			// Top length in the query lets at most length rows arrive, so this array is large
			// enough.
			MessageResults[] results = new MessageResults[length];

			DbProvider db = new DbProvider();

			OleDbDataReader r = null;

			OleDbParameter[] prams = {	
									  db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
									 };

			// length is an int, so splicing it into Top adds no caller text; only unread messages
			// are taken, newest first.
			db.RunProc("Select Top " + length.ToString() + " ID, Title, [isRead], PDate From DB_USER_MESSAGE Where RecvID=@UserID And isRead=0 Order By PDate Desc",prams, out r);

			while (r.Read()) {
				results[count] = new MessageResults();
				results[count].ID = Base.toInt(r.GetValue(0));
				results[count].Title = Base.toString(r.GetValue(1));
				results[count].isRead = Base.toInt(r.GetValue(2));
				results[count].PDate = Base.toDateTime(r.GetValue(3));
				count++;
			}
			r.Close();
			db.Dispose();

			// Both branches return an array sized to the rows actually read.
			if (count >= length) {
				MessageResults[] results2 = new MessageResults[count];
				Array.Copy(results,results2,length);
				return results2;
			}

			MessageResults[] results3 = new MessageResults[count];
			Array.Copy(results,results3,count);
			return results3;
		}

		public OleDbDataReader FindRecvs(string method, int userid, int gradeid, string nick)
		{
			string SQLString;

			DbProvider db = new DbProvider();

			OleDbDataReader r = null;

			SQLString =  "Select ID, Email, Nick, Sex, Birthday, GradeID, Last, Mood, ";
			SQLString += "(Select Name From DB_GRADE Where ID=DB_USER.GradeID) As GradeName ";
			SQLString += "From DB_USER ";

			// Any method other than the three named cases looks up a user by exact nick.
			switch (method) {
				case "Latest":
					// Users who have sent at least one message to userid.
					SQLString += "Where Exists(Select * From DB_USER_MESSAGE Where RecvID=@UserID And SendID=DB_USER.ID Order By PDate Desc) ";
					OleDbParameter[] prams1 = {	
										     db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
					                         };
					db.RunProc(SQLString,prams1,out r);
					break;
				case "Regular":
					SQLString += "Where Exists(Select * From DB_USER_MESSAGE Where RecvID=@UserID And SendID=DB_USER.ID Order By PDate Desc) ";
					OleDbParameter[] prams2 = {	
										     db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
					                         };
					db.RunProc(SQLString,prams2,out r);
					break;
				case "Grader":
					// Users of the given grade, leaving out userid itself.
					SQLString += "Where GradeID=@GradeID And ID<>@UserID ";
					OleDbParameter[] prams3 = {	
										     db.MakeInParam("@GradeID", OleDbType.Integer, 8, gradeid),
										     db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
					                         };
					db.RunProc(SQLString,prams3,out r);
					break;
				default:
					SQLString += "Where Nick=@Nick ";
					OleDbParameter[] prams4 = {	
										     db.MakeInParam("@Nick", OleDbType.VarChar, 255, nick)
					                         };
					db.RunProc(SQLString,prams4,out r);
					break;
			}

			return r;
		}

		public UserResults[] FindRecvs(string method, int userid, int gradeid, string nick, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;

			OleDbDataReader r = FindRecvs(method, userid, gradeid, nick);

			UserResults[] results = new UserResults[pageSize];

			int i=0, idx=(currentPage-1)*pageSize;

			if (idx<=0) idx=1;

			for (int c=0; c<idx-1; c++)
				if (r.Read()) numResults++;

			if (idx>1) {
				if (r.Read()) numResults++;
			}
			
			while (r.Read()) {
				numResults++;
				if (i < pageSize) {
					results[i]             = new UserResults();
					results[i].ID          = Base.toInt(r.GetValue(0));
					results[i].Email       = Base.toString(r.GetValue(1));
					results[i].Nick        = Base.toString(r.GetValue(2));
					results[i].Sex         = Base.toInt(r.GetValue(3));
					results[i].Birthday    = Base.toDateTime(r.GetValue(4));
					results[i].GradeID     = Base.toInt(r.GetValue(5));
					results[i].Last        = Base.toDateTime(r.GetValue(6));
					results[i].Mood        = Base.toString(r.GetValue(7));
					// GradeName comes from the grade-name subquery at index 8.
					results[i].GradeName   = Base.toString(r.GetValue(8));
					i++;
				}
			}
			r.Close();

			if (i == pageSize) {
				return results;
			} else {
				UserResults[] results2 = new UserResults[i];
				Array.Copy(results,results2,i);
				return results2;
			}

		}

		public Hashtable Detail(int id)
		{
			Hashtable rtn;
			DbProvider db = new DbProvider();

			OleDbDataReader r;

			OleDbParameter[] prams = {	
									  db.MakeInParam("@ID", OleDbType.Integer, 8, id)
				                     };

			db.RunProc("Select *, (Select Nick From DB_USER Where ID=DB_USER_MESSAGE.SendID) As Sender From DB_USER_MESSAGE Where ID=@ID", prams, out r);

			// HasRows is checked first so a missing id returns null instead of an empty table.
			if (r.HasRows) {
				rtn = new Hashtable();
				r.Read();
				// Keys are column names: every DB_USER_MESSAGE column from * plus the Sender
				// alias.
				for (int i=0; i<r.FieldCount; i++)
					rtn.Add(r.GetName(i),r.GetValue(i));
			} else {
				rtn = null;
			}

			r.Close();
			db.Dispose();

			return rtn;
		}
	
		public int Post(int userid, string title, string recvs, string content)
		{
			int rtn = 0;
			string thisTitle = Base.formatSql(title);
			// After Base.formatSql, each double space becomes "&nbsp; " and each carriage return
			// "<br>", so "a  b\r\nc" is stored as "a&nbsp; b<br>\nc".
			string thisContent = Base.formatSql(content).Replace("  ","&nbsp; ").Replace("\r","<br>");

			DbProvider db = new DbProvider();

			OleDbParameter[] prams = {	
										 db.MakeInParam("@Title", OleDbType.VarChar, 250, thisTitle),
										 db.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
										 db.MakeInParam("@Content", OleDbType.LongVarChar, 102400, thisContent)
									 };

			// Insert ... Select writes one row for each id found in DB_USER, so unknown ids are
			// skipped and the result is the number of messages actually created, each unread.
			rtn = db.RunProc("Insert Into DB_USER_MESSAGE ([Title], [Recvid], [Sendid], [Content], [isRead]) Select @Title, ID, @UserID, @Content, 0 From DB_USER Where ID In (" + safeIds(recvs) + ")", prams);

			db.Dispose();

			return rtn;
		}

		public int Delete(string ids, int userid)
		{
			int rtn = 0;

			DbProvider db = new DbProvider();

			OleDbParameter[] prams = {	
									  db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
									 };

			// RecvID=@UserID limits the delete to messages addressed to that user, whatever ids
			// are passed.
			rtn = db.RunProc("Delete From DB_USER_MESSAGE Where RecvID=@UserID And ID In (" + safeIds(ids) + ")", prams);

			db.Dispose();

			return rtn;
		}

		public int News(int userid)
		{
			int rtn = 0;

			DbProvider db = new DbProvider();

			OleDbParameter[] prams = {	
									  db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
									 };

			OleDbDataReader r;
			db.RunProc("Select Count(*) From DB_USER_MESSAGE Where RecvID=@UserID And isRead=0", prams, out r);
			// Reads the single count row; rtn stays 0 if no row comes back.
			if (r.HasRows) {
				r.Read();
				rtn = Base.toInt(r.GetValue(0));
			}
			r.Close();

			db.Dispose();

			return rtn;
		}

		public void Read(int id)
		{
			DbProvider db = new DbProvider();

			OleDbParameter[] prams = {	
									  db.MakeInParam("@ID", OleDbType.Integer, 8, id)
				                     };

			// Marks one message read by id; the recipient is not checked.
			db.RunProc("Update DB_USER_MESSAGE Set isRead=1 Where ID=@ID", prams);

			db.Dispose();
		}

		private static string safeIds(string ids)
		{
			// Keeps only tokens that parse as int, so "5,,abc, 9" gives "5,9"; null gives an empty
			// string.
			if (ids == null) return "";
			ArrayList list = new ArrayList();
			foreach (string s in ids.Split(',')) {
				int n;
				if (int.TryParse(s.Trim(), out n)) list.Add(n.ToString());
			}
			return string.Join(",", (string[])list.ToArray(typeof(string)));
		}
	}

	/// <summary>
	/// Message返回结果集
	/// </summary>
	public class MessageResults
	{
		private int m_id;
		private string m_title;
		private int m_sendid;
		private string m_sender;
		private int m_recvid;
		private string m_recver;
		private int m_isread;
		private DateTime m_pdate;

		public int ID { 
			get { return m_id; }
			set { m_id = value; }
		}

		public string Title { 
			get { return m_title; }
			set { m_title = value; }
		}

		public int SendID { 
			get { return m_sendid; }
			set { m_sendid = value; }
		}

		public string Sender { 
			get { return m_sender; }
			set { m_sender = value; }
		}

		public int RecvID { 
			get { return m_recvid; }
			set { m_recvid = value; }
		}

		public string Recver { 
			get { return m_recver; }
			set { m_recver = value; }
		}

		public int isRead { 
			get { return m_isread; }
			set { m_isread = value; }
		}

		public DateTime PDate { 
			get { return m_pdate; }
			set { m_pdate = value; }
		}
	}
}
