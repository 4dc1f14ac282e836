/*
 * Reads and writes user rows over OleDb, creating one DbProvider per method, binding values as
 * parameters and mapping rows into UserResults arrays or Hashtables keyed by column name. The
 * reader-returning GetAll and GetMember overloads hand back an open reader, and their paging
 * overloads walk it to one page and then close it. Methods that change membership (Join, Delete)
 * afterwards rewrite the grade_all.xml and user_news.xml snapshots via RunProc with a file path,
 * then call Refrished to recount members into DB_STAT. Update and Replacement also keep the Header
 * and profile values in the session in step with the row.
 */
using System;
using System.IO;
using System.Web;
using System.Collections;
using System.Data.OleDb;

using Obnomex.Components.Plus;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// Summary description for User.
	/// </summary>
	public class User
	{
		public User()
		{
		}

		/// <summary>
		/// Keeps only digits and commas so the list can be pasted into an In (...) clause; for
		/// example "3, 7;x" becomes "3,7". Null is returned as is, and empty input stays empty.
		/// </summary>
		private string FormatIds(string ids)
		{
			if (ids == null) return ids;

			System.Text.StringBuilder wsb = new System.Text.StringBuilder();
			foreach (char wc in ids)
				if (char.IsDigit(wc) || wc == ',') wsb.Append(wc);

			return wsb.ToString();
		}

		/// <summary>
		/// Filters an Order By fragment to letters, digits, underscore, dot, comma, space and
		/// square brackets, since the result is concatenated into the SQL text. For example "U.Last
		/// Desc;--" becomes "U.Last Desc".
		/// </summary>
		private string FormatOrder(string order)
		{
			if (order == null) return order;

			System.Text.StringBuilder wsb = new System.Text.StringBuilder();
			foreach (char wc in order)
				if (char.IsLetterOrDigit(wc) || wc == '_' || wc == '.' || wc == ',' || wc == ' ' || wc == '[' || wc == ']') wsb.Append(wc);

			return wsb.ToString();
		}

		/// <summary>
		/// Returns an open reader whose columns 0 to 12 are, in order, the user fields, the grade
		/// name and the counts of top-level topics, specials and files. The caller must close it.
		/// </summary>
		public OleDbDataReader GetAll(string key, int gradeid, string order)
		{
			string wsql;
			order = FormatOrder(order);

			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs = null;

			wsql  = "Select U.ID, U.Email, U.Nick, U.Member, U.Sex, U.Birthday, U.Header, U.Last, U.GradeID, G.Name, ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=U.ID And ParentID=0), ";
			wsql += "(Select Count(*) From DB_SPECIAL Where UserID=U.ID), ";
			wsql += "(Select Count(*) From DB_USER_FILE Where UserID=U.ID) ";
			wsql += "From DB_USER U Left Join DB_GRADE G On U.GradeID=G.ID ";

			// All four branches keep only users whose grade has at least one of the five can
			// columns null or zero. Because of the left join, a user with no matching grade has
			// null columns and is kept.
			if (Base.isNull(key))
			{
				if (gradeid > 0)
				{
					// gradeid is an int, so it is concatenated directly, while the free-text key
					// goes through a parameter.
					wsql += "Where U.GradeID=" + gradeid + " And ";
					wsql += "(G.canTopic is null Or G.canTopic=0 Or ";
					wsql += "	G.canSpecial is null Or G.canSpecial=0 Or ";
					wsql += "	G.canUser is null Or G.canUser=0 Or ";
					wsql += "	G.canFile is null Or G.canFile=0 Or ";
					wsql += "	G.canConfig is null Or G.canConfig=0) Order By " + order;
				}
				else
				{
					wsql += "Where (G.canTopic is null Or G.canTopic=0 Or ";
					wsql += "	G.canSpecial is null Or G.canSpecial=0 Or ";
					wsql += "	G.canUser is null Or G.canUser=0 Or ";
					wsql += "	G.canFile is null Or G.canFile=0 Or ";
					wsql += "	G.canConfig is null Or G.canConfig=0) Order By " + order;
				}

				wdb.RunProc(wsql, out Rs);
			}
			else
			{
				if (gradeid > 0)
				{
					wsql += "Where U.GradeID=" + gradeid + " And (U.Email=@Key Or U.Nick=@Key) And ";
					wsql += "(G.canTopic is null Or G.canTopic=0 Or ";
					wsql += "	G.canSpecial is null Or G.canSpecial=0 Or ";
					wsql += "	G.canUser is null Or G.canUser=0 Or ";
					wsql += "	G.canFile is null Or G.canFile=0 Or ";
					wsql += "	G.canConfig is null Or G.canConfig=0) Order By " + order;
				}
				else
				{
					wsql += "Where (U.Email=@Key Or U.Nick=@Key) And ";
					wsql += "(G.canTopic is null Or G.canTopic=0 Or ";
					wsql += "	G.canSpecial is null Or G.canSpecial=0 Or ";
					wsql += "	G.canUser is null Or G.canUser=0 Or ";
					wsql += "	G.canFile is null Or G.canFile=0 Or ";
					wsql += "	G.canConfig is null Or G.canConfig=0) Order By " + order;
				}

				// @Key occurs twice in the text (Email and Nick), so the same value is supplied
				// once for each occurrence.
				OleDbParameter[] wparms = {
											wdb.MakeInParam("@Key", OleDbType.VarChar, 255, key), 
											wdb.MakeInParam("@Key", OleDbType.VarChar, 255, key)};

				wdb.RunProc(wsql, wparms, out Rs);
			}

			return Rs;
		}

		/// <summary>
		/// Pages the GetAll reader: it skips to the requested page, fills at most pageSize rows,
		/// then keeps reading to the end so numResults ends up as the total row count, not the page
		/// size.
		/// </summary>
		public UserResults[] GetAll(string key, int gradeid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			OleDbDataReader Rs = this.GetAll(key, gradeid, order);
			UserResults[] wresults = new UserResults[pageSize];
			int wi = 0;

			// Rows before the page are skipped in two steps that together read wcount rows. For
			// currentPage 3 and pageSize 10, wcount is 20, the loop reads 19 and the extra read
			// below makes 20, so filling starts at row 21. On page 1, wcount becomes 1 and nothing
			// is skipped.
			int wcount = (currentPage - 1) * pageSize;
			if (wcount <= 0) wcount = 1;
			for (int wj=0; wj<wcount-1; wj++)
				if (Rs.Read()) numResults += 1;

			if (wcount > 1)
			{
				if (Rs.Read()) numResults += 1;
			}

			while (Rs.Read())
			{
				numResults += 1;
				// Rows past the page are only counted, which is why the loop keeps going after the
				// array is full.
				if (wi >= pageSize) continue;

				wresults[wi] = new UserResults();
				wresults[wi].ID = Base.toInt(Rs.GetValue(0));
				wresults[wi].Email = Base.toString(Rs.GetValue(1));
				wresults[wi].Nick = Base.toString(Rs.GetValue(2));
				wresults[wi].Member = Base.toString(Rs.GetValue(3));
				wresults[wi].Sex = Base.toInt(Rs.GetValue(4));
				wresults[wi].Birthday = Base.toDateTime(Rs.GetValue(5));
				wresults[wi].Header = Base.toString(Rs.GetValue(6));
				wresults[wi].Last = Base.toDateTime(Rs.GetValue(7));

				wresults[wi].GradeID = Base.toInt(Rs.GetValue(8));
				wresults[wi].GradeName = Base.toString(Rs.GetValue(9));
				wresults[wi].Topics = Base.toInt(Rs.GetValue(10));
				wresults[wi].Specials = Base.toInt(Rs.GetValue(11));
				wresults[wi].Files = Base.toInt(Rs.GetValue(12));
				wi++;
			}

			Rs.Close();

			// A short last page is copied into an array of exactly wi entries, so callers see no
			// null slots.
			if (wi == pageSize)
				return wresults;
			else
			{
				UserResults[] tmpresults = new UserResults[wi];
				Array.Copy(wresults, tmpresults, wi);
				return tmpresults;
			}
		}

		/// <summary>
		/// The password is passed through Base.formatSql and Encrypt before comparison, matching
		/// how Join and Security store it. The result holds the first matching row's columns by
		/// name plus grade rights and the unread message count, or null when nothing matches.
		/// </summary>
		public Hashtable SignIn(string email, string password)
		{
			Hashtable wresults;
			string wsql;
			string wemail = Base.formatSql(email);
			string wpwd = new Encrypt().EncryptString(Base.formatSql(password));

			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs;

			OleDbParameter[] wparms = {
										wdb.MakeInParam("@Email", OleDbType.VarChar, 255, wemail), 
										wdb.MakeInParam("@Password", OleDbType.VarChar, 255, wpwd)};

			wsql  = "Select DB_USER.*, DB_GRADE.Name As GradeName, canTopic, canSpecial, canUser, canFile, canStyle, canConfig, ";
			wsql += "(Select Count(*) From DB_USER_MESSAGE Where RecvID=DB_USER.ID And isRead=0) As Messages ";
			wsql += "From DB_USER Left Join DB_GRADE On DB_USER.GradeID=DB_GRADE.ID ";
			wsql += "Where DB_USER.Email=@Email And DB_USER.Password=@Password";

			wdb.RunProc(wsql, wparms, out Rs);

			if (Rs.HasRows)
			{
				Rs.Read();
				wresults = new Hashtable();
				// Hashtable.Add throws if two columns share a name, so the aliases in the query
				// must stay distinct from DB_USER's own columns.
				for(int wi=0; wi<Rs.FieldCount; wi++)
					wresults.Add(Rs.GetName(wi), Rs.GetValue(wi));
			}
			else
				wresults = null;

			Rs.Close();			
			wdb.Dispose();

			return wresults;
		}

		/// <summary>
		/// Like SignIn's lookup but by ID, without a password check, and with extra Post (top-level
		/// topics) and Reply (replies) counts.
		/// </summary>
		public Hashtable Detail(int id)
		{
			Hashtable wresults;
			string wsql;
			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs;

			OleDbParameter[] wparms = {wdb.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			wsql  = "Select DB_USER.*, DB_GRADE.Name As GradeName, canTopic, canSpecial, canUser, canFile, canStyle, canConfig, ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=DB_USER.ID And ParentID=0) As Post, ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=DB_USER.ID And ParentID>0) As Reply, ";
			wsql += "(Select Count(*) From DB_USER_MESSAGE Where RecvID=DB_USER.ID And isRead=0) As Messages ";
			wsql += "From DB_USER Left Join DB_GRADE On DB_USER.GradeID=DB_GRADE.ID ";
			wsql += "Where DB_USER.ID=@ID";

			wdb.RunProc(wsql, wparms, out Rs);

			if (Rs.HasRows)
			{
				wresults = new Hashtable();

				Rs.Read();
				for (int wi=0; wi<Rs.FieldCount; wi++)
					wresults.Add(Rs.GetName(wi), Rs.GetValue(wi));
			}
			else
				wresults = null;

			Rs.Close();			
			wdb.Dispose();

			return wresults;
		}

		public Hashtable Detail(string email)
		{
			Hashtable wresults;
			string wsql;
			string wemail = Base.formatSql(email);
			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs;

			OleDbParameter[] wparms = {wdb.MakeInParam("@Email", OleDbType.VarChar, 255, wemail)};

			wsql  = "Select DB_USER.*, DB_GRADE.Name As GradeName, canTopic, canSpecial, canUser, canFile, canStyle, canConfig, ";
			wsql += "(Select Count(*) From DB_USER_MESSAGE Where RecvID=DB_USER.ID And isRead=0) As Messages ";
			wsql += "From DB_USER Left Join DB_GRADE On DB_USER.GradeID=DB_GRADE.ID ";
			wsql += "Where DB_USER.Email=@Email";

			wdb.RunProc(wsql, wparms, out Rs);

			// Here Read decides the outcome directly instead of HasRows followed by Read.
			if (Rs.Read())
			{
				wresults = new Hashtable();
				for (int wi=0; wi<Rs.FieldCount; wi++)
					wresults.Add(Rs.GetName(wi), Rs.GetValue(wi));
			}
			else
				wresults = null;

			
			Rs.Close();			
			wdb.Dispose();

			return wresults;
		}

		/// <summary>
		/// The six keys are always present: taken from the single row for the user, or all set to 0
		/// when the ID has no row.
		/// </summary>
		public Hashtable Stat(int id, DateTime last)
		{
			string wsql;
			
			Hashtable wresults = new Hashtable();
			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs;

			wsql  = "Select ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=DB_USER.ID And ParentID=0 And State=1) As Mytopics, ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=DB_USER.ID And ParentID>0 And State=1) As Myreplys, ";
			wsql += "(Select Count(*) From DB_SPECIAL Where UserID=DB_USER.ID) As Myspecials, ";
			wsql += "(Select Count(*) From DB_USER_MESSAGE Where RecvID=DB_USER.ID And isRead=0) As Mymessages, ";
			// Newreplys counts replies posted after last whose parent is a top-level topic owned
			// by this user. Newjudges counts Type=2 attention rows dated after last on such
			// topics.
			wsql += "(Select Count(*) From DB_TOPIC Where Exists(Select * From DB_TOPIC T Where T.ParentID=0 And T.ID=DB_TOPIC.ParentID And UserID=DB_USER.ID) And ParentID>0 And PDate>@Last) As Newreplys, ";
			wsql += "(Select Count(*) From DB_TOPIC_ATTENTION Where Exists(Select * From DB_TOPIC T Where T.ParentID=0 And T.ID=DB_TOPIC_ATTENTION.TopicID And UserID=DB_USER.ID) And Date>@Last And Type=2) As Newjudges ";
			wsql += "From DB_USER Where ID=@UserID";

			OleDbParameter[] wparms = {
										wdb.MakeInParam("@Last", OleDbType.Date, 12, last), 
										wdb.MakeInParam("@UserID", OleDbType.Integer, 8, id)};

			wdb.RunProc(wsql, wparms, out Rs);
			if (Rs.HasRows)
			{
				Rs.Read();
				wresults.Add("Mytopics", Rs.GetValue(0));
				wresults.Add("Myreplys", Rs.GetValue(1));
				wresults.Add("Myspecials", Rs.GetValue(2));
				wresults.Add("Mymessages", Rs.GetValue(3));
				wresults.Add("Newreplys", Rs.GetValue(4));
				wresults.Add("Newjudges", Rs.GetValue(5));
			}
			else
			{
				wresults.Add("Mytopics", 0);
				wresults.Add("Myreplys", 0);
				wresults.Add("Myspecials", 0);
				wresults.Add("Mymessages", 0);
				wresults.Add("Newreplys", 0);
				wresults.Add("Newjudges", 0);
			}

			Rs.Close();			
			wdb.Dispose();

			return wresults;
		}

		/// <summary>
		/// Registers a user with the default grade. It returns true only when the write touched a
		/// row, and only then are the cached XML files and DB_STAT refreshed.
		/// </summary>
		public bool Join(string email, string password, int sex, string nick, DateTime birthday, string code)
		{
			int wresult;
			int wgradeid = new Grade().GetDefaultID();

			string wsql;
			string wemail = Base.formatSql(email);
			string wmember = Base.emailToNick(email);
			string wpassword = new Encrypt().EncryptString(Base.formatSql(password));
			string wnick = Base.formatSql(nick);

			DbProvider wdb = new DbProvider();

			// The parameters are listed in the order their placeholders appear in both the Update
			// and the Insert text below, with Email last, so both statements share this one array.
			OleDbParameter[] wparams = {
										   wdb.MakeInParam("@Password", OleDbType.VarChar, 255, wpassword), 
										   wdb.MakeInParam("@Member", OleDbType.VarChar, 255, wmember), 
										   wdb.MakeInParam("@Nick", OleDbType.VarChar, 255, wnick), 
										   wdb.MakeInParam("@Sex", OleDbType.Integer, 8, sex), 
										   wdb.MakeInParam("@Birthday", OleDbType.Date, 12, birthday), 
										   wdb.MakeInParam("@GradeID", OleDbType.Integer, 8, wgradeid), 
										   wdb.MakeInParam("@Email", OleDbType.VarChar, 255, wemail)};

			// When invite-only mode is on or an invite code is given, the row is expected to exist
			// already and is completed by Email with First set to Now(). Otherwise a new row is
			// inserted, and no row is found by Email.
			if (Config.merOnlyInvite || !Base.isNull(code))
			{
				wsql = "Update DB_USER Set [Password]=@Password, [Member]=@Member, [Nick]=@Nick, [Sex]=@Sex, [Birthday]=@Birthday, [GradeID]=@GradeID, [First]=Now() Where Email=@Email";
				wresult = wdb.RunProc(wsql, wparams);

				if (wresult > 0)
				{
					// Grade member counts only include rows with a non-empty Member, which is set
					// here from Base.emailToNick.
					wsql = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
					wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/grade_all.xml");
					wsql = "Select Top 10 ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc";
					wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/user_news.xml");

					Refrished();
				}
			}
			else
			{
				wsql = "Insert Into DB_USER ([Password], [Member], [Nick], [Sex], [Birthday], [GradeID], [Email]) Values(@Password, @Member, @Nick, @Sex, @Birthday, @GradeID, @Email)";
				wresult = wdb.RunProc(wsql, wparams);

				if (wresult > 0)
				{
					wsql = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
					wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/grade_all.xml");
					wsql = "Select Top 10 ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc";
					wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/user_news.xml");

					Refrished();
				}
			}

			wdb.Dispose();

			return wresult > 0;
		}

		/// <summary>
		/// Header falls back to the path stored in the session, so with no upload the existing
		/// Header value is written back unchanged.
		/// </summary>
		public bool Update(int id, int sex, string nick, DateTime birthday, string mood, string remark, HttpPostedFile header)
		{
			int wresult;
			string wsql;
			string wnick = Base.formatSql(nick);
			string wmood = Base.formatSql(mood);
			string wremark = Base.formatSql(remark);
			string wheader = Base.toString(Base.getSession("Header"));

			if ((header != null) && !Base.isNull(header.FileName))
			{
				string wfileext = Base.fileExtension(header.FileName);
				string wfilename = Base.markFilename(wfileext);
				string wuploaddir = Base.sysLocal + Config.uodPath;
				// Uploads go into a per-user folder, uodPath plus user_<id>/, which is created on
				// first use.
				string wphysicalpath = wuploaddir + "user_" + id + "/";
				string wsavepath = Base.mapPath(wphysicalpath);

				if (!Directory.Exists(wsavepath)) Directory.CreateDirectory(wsavepath);
				// The previous header file, as recorded in the session, is removed before the new
				// one is saved under a file name from Base.markFilename.
				if (!Base.isNull(wheader) && File.Exists(Base.mapPath(wheader))) File.Delete(Base.mapPath(wheader));

				Picture.HeaderSaveAs(wphysicalpath + wfilename, 96, 96, header);
				wheader = wphysicalpath + wfilename;
			}

			DbProvider wdb = new DbProvider();

			OleDbParameter[] wparms = {wdb.MakeInParam("@Nick", OleDbType.VarChar, 255, wnick), 
										wdb.MakeInParam("@Sex", OleDbType.Integer, 8, sex), 
										wdb.MakeInParam("@Birthday", OleDbType.Date, 12, birthday), 
										wdb.MakeInParam("@Header", OleDbType.VarChar, 255, wheader), 
										wdb.MakeInParam("@Mood", OleDbType.VarChar, 255, wmood), 
										wdb.MakeInParam("@Remark", OleDbType.VarChar, 1024, wremark), 
										wdb.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			wsql  = "Update DB_USER Set [Nick]=@Nick, [Sex]=@Sex, [Birthday]=@Birthday, [Header]=@Header, [Mood]=@Mood, [Remark]=@Remark Where ID=@ID";
			wresult = wdb.RunProc(wsql, wparms);

			if (wresult > 0)
			{
				// The session receives the raw nick, mood and remark, while the database got the
				// Base.formatSql versions.
				Base.setSession("Sex", sex);
				Base.setSession("Nick", nick);
				Base.setSession("Birthday", birthday);
				Base.setSession("Header", wheader);
				Base.setSession("Mood", mood);
				Base.setSession("Remark", remark);

				wsql = "Select Top 10 ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc";
				wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/user_news.xml");
			}

			wdb.Dispose();

			return wresult > 0;
		}

		public bool Security(int id, string password)
		{
			string wsql;
			// Uses the same formatSql and EncryptString steps as SignIn, so the new password can
			// be matched at the next sign-in.
			string wpwd = new Encrypt().EncryptString(Base.formatSql(password));

			DbProvider wdb = new DbProvider();

			OleDbParameter[] wparms = {
										wdb.MakeInParam("@Password", OleDbType.VarChar, 255, wpwd), 
										wdb.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			wsql = "Update DB_USER Set [Password]=@Password Where ID=@ID";

			int wresult = wdb.RunProc(wsql, wparms);
			wdb.Dispose();

			return wresult > 0;
		}

		/// <summary>
		/// Deletes the header file first, then clears the Header column. The session copy is
		/// cleared only when a row was updated.
		/// </summary>
		public bool Replacement(int id, string header)
		{
			if (!Base.isNull(header) && File.Exists(Base.mapPath(header))) File.Delete(Base.mapPath(header));

			string wsql;

			DbProvider wdb = new DbProvider();

			OleDbParameter[] wparms = {
										wdb.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			wsql = "Update DB_USER Set Header=null Where ID=@ID";

			int wresult = wdb.RunProc(wsql, wparms);
			wdb.Dispose();

			if (wresult > 0)
				Base.setSession("Header", null);

			return wresult > 0;
		}

		public bool Exists(string email)
		{
			bool wresult;
			string wemail = Base.formatSql(email);

			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs;

			OleDbParameter[] wparms = {wdb.MakeInParam("@Email", OleDbType.VarChar, 255, wemail)};

			// Only row existence matters; the selected columns are not read.
			wdb.RunProc("Select * From DB_USER Where Email=@Email", wparms, out Rs);
			wresult = Rs.HasRows;
			Rs.Close();			
			wdb.Dispose();

			return wresult;
		}

		public void Last(int id)
		{
			DbProvider wdb = new DbProvider();
			OleDbParameter[] wparms = {wdb.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			wdb.RunProc("Update DB_USER Set [Last]=Now() Where ID=@ID", wparms);
			wdb.Dispose();
		}

		public int Delete(string ids)
		{
			int wresults = 0;

			DbProvider wdb = new DbProvider();
			string wsql;
			string wids = FormatIds(ids);

			// Header paths are read before the rows are deleted, because after the Delete the
			// paths could no longer be looked up to remove the files.
			wsql = "Select Header From DB_USER Where ID In (" + wids + ")";
			OleDbDataReader Rs = null;
			wdb.RunProc(wsql, out Rs);

			while(Rs.Read())
			{
				string wheader = Base.mapPath(Base.toString(Rs.GetValue(0)));
				if (File.Exists(wheader)) File.Delete(wheader);
			}

			Rs.Close();

			wsql = "Delete From DB_USER Where ID In (" + wids + ")";
			wresults = wdb.RunProc(wsql);

			// The snapshots and stats are rebuilt only when at least one row was deleted.
			if (wresults > 0)
			{
				wsql = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
				wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/grade_all.xml");
				wsql = "Select Top 10 ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc";
				wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/user_news.xml");

				Refrished();
			}

			wdb.Dispose();

			return wresults;
		}

		public int SetGradeID(string ids, int gradeid)
		{
			int wresults = 0;
			DbProvider wdb = new DbProvider();
			OleDbParameter[] wparms = {wdb.MakeInParam("@GradeID", OleDbType.Integer, 8, gradeid)};

			// Returns the number of rows changed; the id list goes through FormatIds before
			// concatenation.
			wresults = wdb.RunProc("Update DB_USER Set [GradeID]=@GradeID Where ID In (" + FormatIds(ids) + ")", wparms);
			wdb.Dispose();

			return wresults;
		}

		/// <summary>
		/// Counts members (non-empty Member) in total and those whose First is after Date(), the
		/// start of today, then writes both into DB_STAT.
		/// </summary>
		public void Refrished()
		{
			string wsql;

			DbProvider wdb = new DbProvider();
			
			wsql = "Select Count(*), ";
			wsql += "(Select Count(*) From DB_USER Where First>Date() And (Member is not null And Member<>'')) ";
			wsql += "From DB_USER Where (Member is not null And Member<>'')";

			OleDbDataReader Rs;
			wdb.RunProc(wsql, out Rs);

			if (Rs.Read())
			{
				OleDbParameter[] wparms = {
											   wdb.MakeInParam("@Members", OleDbType.Integer, 8, Base.toInt(Rs.GetValue(0))), 
											   wdb.MakeInParam("@Today_Members", OleDbType.Integer, 8, Base.toInt(Rs.GetValue(1)))};
				// Both values are already copied into parameters, so the reader can be closed
				// before the same provider runs the update.
				Rs.Close();

				wsql = "Update DB_STAT Set [Members]=@Members, [Today_Members]=@Today_Members";

				int i = wdb.RunProc(wsql, wparms);
				// When the update touched no DB_STAT row, Site.Refrished_Stat is used instead;
				// otherwise stat_site.xml is regenerated from DB_STAT.
				if (i > 0)
				{
					wsql = "Select * From DB_STAT";
					wdb.RunProc(wsql, Base.sysLocal + "/resource/includes/xmls/stat_site.xml");
				}
				else
				{
					Site Sites = new Site();
					Sites.Refrished_Stat();
				}
			}
			else
				Rs.Close();

			wdb.Dispose();
		}

		/// <summary>
		/// Returns up to length members, newest First first, with ID breaking ties. The result
		/// array is trimmed to the rows actually read.
		/// </summary>
		public UserResults[] NewUsers(int length)
		{
			int wi = 0;
			UserResults[] wresults =  new UserResults[length];

			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs = null;
			// Top caps the rows at length, which keeps wi within the array allocated above.
			wdb.RunProc("Select Top " + length + " ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc ", out Rs);

			while (Rs.Read())
			{
				wresults[wi] = new UserResults();
				wresults[wi].ID = Base.toInt(Rs.GetValue(0));
				wresults[wi].Email = Base.toString(Rs.GetValue(1));
				wresults[wi].Nick = Base.toString(Rs.GetValue(2));
				wresults[wi].Sex = Base.toInt(Rs.GetValue(3));
				wresults[wi].Birthday = Base.toDateTime(Rs.GetValue(4));
				wresults[wi].Mood = Base.toString(Rs.GetValue(5));
				wresults[wi].Header = Base.toString(Rs.GetValue(6));
				wi++;
			}

			Rs.Close();			
			wdb.Dispose();

			if (wi >= length)
			{
				UserResults[] tmpresults = new UserResults[wi];
				Array.Copy(wresults, tmpresults, length);
				return tmpresults;
			}
			else
			{
				UserResults[] tmpresults = new UserResults[wi];
				Array.Copy(wresults, tmpresults, wi);
				return tmpresults;
			}
		}

		/// <summary>
		/// Like GetAll but limited to members with a non-empty Member, and with Remark at column 9,
		/// which shifts the grade name and counts to columns 10 to 13.
		/// </summary>
		public OleDbDataReader GetMember(int gradeid, string order)
		{
			string wsql;
			order = FormatOrder(order);

			DbProvider wdb = new DbProvider();
			OleDbDataReader Rs = null;
			
			wsql  = "Select U.ID, U.Email, U.Nick, U.Member, U.Sex, U.Birthday, U.Header, U.Last, U.GradeID, U.Remark, G.Name, ";
			wsql += "(Select Count(*) From DB_TOPIC Where UserID=U.ID And ParentID=0), ";
			wsql += "(Select Count(*) From DB_SPECIAL Where UserID=U.ID), ";
			wsql += "(Select Count(*) From DB_USER_FILE Where UserID=U.ID) ";
			wsql += "From DB_USER U Left Join DB_GRADE G On U.GradeID=G.ID Where (U.Member is not null And U.Member<>'') ";
			if (gradeid > 0) wsql += " And U.GradeID=@GradeID ";
			wsql += " Order By " + order;

			// The @GradeID parameter is supplied even when gradeid is 0 and the clause that uses
			// it is left out of the text.
			OleDbParameter[] wparms = {wdb.MakeInParam("@GradeID", OleDbType.Integer, 8, gradeid)};

			wdb.RunProc(wsql, wparms, out Rs);

			return Rs;
		}

		/// <summary>
		/// The same paging walk as the GetAll overload: skips wcount rows, fills one page, counts
		/// all rows into numResults and trims a short page.
		/// </summary>
		public UserResults[] GetMember(int gradeid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			OleDbDataReader Rs = this.GetMember(gradeid, order);
			UserResults[] wresults = new UserResults[pageSize];
			int wi = 0;

			int wcount = (currentPage - 1) * pageSize;
			if (wcount <= 0) wcount = 1;
			for (int wj=0; wj<wcount-1; wj++)
				if (Rs.Read()) numResults += 1;

			if (wcount > 1)
			{
				if (Rs.Read()) numResults += 1;
			}

			while (Rs.Read())
			{
				numResults += 1;
				if (wi >= pageSize) continue;

				wresults[wi] = new UserResults();
				wresults[wi].ID = Base.toInt(Rs.GetValue(0));
				wresults[wi].Email = Base.toString(Rs.GetValue(1));
				wresults[wi].Nick = Base.toString(Rs.GetValue(2));
				wresults[wi].Member = Base.toString(Rs.GetValue(3));
				wresults[wi].Sex = Base.toInt(Rs.GetValue(4));
				wresults[wi].Birthday = Base.toDateTime(Rs.GetValue(5));
				wresults[wi].Header = Base.toString(Rs.GetValue(6));
				wresults[wi].Last = Base.toDateTime(Rs.GetValue(7));
				wresults[wi].GradeID = Base.toInt(Rs.GetValue(8));
				wresults[wi].Remark = Base.toString(Rs.GetValue(9));
				wresults[wi].GradeName = Base.toString(Rs.GetValue(10));
				wresults[wi].Topics = Base.toInt(Rs.GetValue(11));
				wresults[wi].Specials = Base.toInt(Rs.GetValue(12));
				wresults[wi].Files = Base.toInt(Rs.GetValue(13));
				wi++;
			}

			Rs.Close();

			if (wi == pageSize)
				return wresults;
			else
			{
				UserResults[] tmpresults = new UserResults[wi];
				Array.Copy(wresults, tmpresults, wi);
				return tmpresults;
			}
		}
	}
}
