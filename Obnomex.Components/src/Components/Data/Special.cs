/*
 * Reads and writes the 'special' records in DB_SPECIAL, along with their topic links in
 * DB_SPECIAL_TOPIC, their lock rows in DB_SPECIAL_LOCK and their vote rows in DB_TOPIC_ATTENTION,
 * and each method opens its own DbProvider. Each query method builds SQL and returns an open
 * OleDbDataReader. The paged overloads then walk that reader to skip earlier pages, fill one page
 * of SpecialResults or TopicResults, and count every row. Each write method runs one main
 * statement and, only when it changed rows, follows with counter updates, related deletes, a rerun
 * of the locked-specials query or the DB_STAT refresh in Refrished. Order text passes formatOrder
 * and id lists pass formatIds before being spliced into SQL, while other values go in as
 * parameters or as int values.
 */
using System;
using System.Data.OleDb;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// Act a simple-class of the Table 'Special'.
	/// </summary>
	public class Special
	{
		public Special()
		{}

		#region The bases in the class
		/// <summary>
		/// Getting all of the datas.
		/// </summary>
		/// <param name="userid"></param>
		/// <returns></returns>
		public OleDbDataReader GetAll(string key, int userid, string order)
		{
			// Builds the select for public listings and returns its reader unread, so the caller
			// owns the reader and must close it, as the paged overload does. The column order here
			// is the index order the paged overload reads: 0 ID through 7 UserID, then the
			// author's Nick at 8.
			string strSelect;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSelect = "Select ID, Name, Content, VCount, TCount, Type, Date, UserID,  ";
			strSelect += "(Select Nick From DB_USER Where ID=DB_SPECIAL.UserID) From DB_SPECIAL ";
			// A positive userid restricts rows to that author. Otherwise UserID>@UserID is used,
			// so userid 0 lists every row whose UserID is above 0. All four branches leave out
			// specials that have a row in DB_SPECIAL_LOCK, and a key adds a Name Like filter.
			if ( Base.isNull(key) )
				if ( userid > 0 )
					strSelect += "Where UserID=@UserID And Not Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) ";
				else
					strSelect += "Where UserID>@UserID And Not Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) ";
			else
				if ( userid > 0 )
					strSelect += "Where UserID=@UserID And Name Like @Key " +
						"And Not Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) ";
				else
				strSelect += "Where UserID>@UserID And Name Like @Key " +
					"And Not Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) ";

			// formatOrder throws ArgumentException for null or for anything other than a column
			// list with optional Asc/Desc, so a bad order fails here before any query runs.
			strSelect += "Order By " + formatOrder(order);

			// The key is wrapped in % so Like matches it anywhere in Name; for example "art"
			// becomes "%art%". The parameters are listed in the order their placeholders appear in
			// the SQL.
			OleDbParameter[] parms = Base.isNull(key)
				? new OleDbParameter[] { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid) }
				: new OleDbParameter[] { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
										 dbp.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%") };

			dbp.RunProc(strSelect, parms, out dr);
			return dr;
		}

		/// <summary>
		/// Getting all of the datas.
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="order"></param>
		/// <param name="currentPage"></param>
		/// <param name="pageSize"></param>
		/// <param name="numResults"></param>
		/// <returns></returns>
		public SpecialResults[] GetAll(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			// numResults ends as the total number of rows the query returned, not the page length,
			// because every read, whether skipped or kept, increments it.
			numResults = 0;
			OleDbDataReader dr = GetAll(key, userid, order);
			SpecialResults[] results = new SpecialResults[pageSize];
			int i = 0;
			// start is the number of rows ahead of the requested page: currentPage 3 with pageSize
			// 10 gives 20. currentPage 1, 0 or a negative value gives 0 or less, which is raised
			// to 1 so the skip below does nothing.
			int start = (currentPage - 1) * pageSize;
			if ( start <= 0 ) start = 1;

			// Skips start-1 rows here and one more in the block below, start rows in all. For
			// start 20 that is 19 reads and then 1, so the next read is row 21. A shorter result
			// simply stops reading.
			for ( int j = 0; j < start - 1; j ++ )
				if ( dr.Read() )
					numResults ++;

			// For start 1, the first page, this extra read is skipped, so the first row is not
			// lost.
			if ( start > 1 )
			{
				if ( dr.Read() )
					numResults ++;
			}
			// Keeps reading past the page to finish the total count, but only the first pageSize
			// rows are copied.
			while ( dr.Read() )
			{
				numResults ++;
				if ( i < pageSize )
				{
					results[i] = new SpecialResults();
					results[i].ID = Base.toInt(dr.GetValue(0));
					results[i].Name = Base.toString(dr.GetValue(1));
					results[i].Content = Base.toString(dr.GetValue(2));
					results[i].VCount = Base.toInt(dr.GetValue(3));
					results[i].TCount = Base.toInt(dr.GetValue(4));
					results[i].Type = Base.toInt(dr.GetValue(5));
					results[i].Date = Base.toDateTime(dr.GetValue(6));
					results[i].UserID = Base.toInt(dr.GetValue(7));
					results[i].Nick = Base.toString(dr.GetValue(8));

					i ++;
				}
			}

			dr.Close();
			// A full page returns the working array. A short or empty last page is copied into an
			// array of exactly i elements, so the length equals the rows on the page; pageSize 0
			// yields an empty array.
			if ( i == pageSize )
				return results;
			else
			{
				SpecialResults[] finalResults = new SpecialResults[i];
				Array.Copy(results, finalResults, i);
				return finalResults;
			}
		}

		/// <summary>
		/// Getting the Special of my.
		/// </summary>
		/// <param name="userid"></param>
		/// <returns></returns>
		public OleDbDataReader GetMySpecial(int userid, string key, string order)
		{
			// Lists one author's specials, locked ones included since no DB_SPECIAL_LOCK filter is
			// applied, with an optional Name Like filter. No UserID or Nick columns are selected.
			string strSelect;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSelect = "Select ID, Name, Content, TCount, VCount, Type, Date ";
			if ( Base.isNull(key) )
				strSelect += "From DB_SPECIAL Where UserID=@UserID ";
			else
				strSelect += "From DB_SPECIAL Where UserID=@UserID And (Name Like @Key) ";

			strSelect += "Order By " + formatOrder(order);

			OleDbParameter[] parms = Base.isNull(key)
				? new OleDbParameter[] { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid) }
				: new OleDbParameter[] { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
										 dbp.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%") };

			dbp.RunProc(strSelect, parms, out dr);
			return dr;
		}

		/// <summary>
		/// Getting the Special of my.
		/// </summary>
		/// <param name="userid"></param>
		/// <returns></returns>
		public SpecialResults[] GetMySpecial(int userid, string key, string order, int currentPage, int pageSize, ref int numResults)
		{
			// Same paging as the GetAll overload: start rows are skipped, one page is copied,
			// numResults counts all rows, and the array is trimmed on a short page.
			numResults = 0;
			OleDbDataReader dr = GetMySpecial(userid, key, order);
			SpecialResults[] results = new SpecialResults[pageSize];
			int i = 0;
			int start = (currentPage - 1) * pageSize;
			if ( start <= 0 ) start = 1;

			for ( int j = 0; j < start - 1; j ++ )
				if ( dr.Read() )
					numResults ++;

			if ( start > 1 )
			{
				if ( dr.Read() )
					numResults ++;
			}
			while ( dr.Read() )
			{
				numResults ++;
				if ( i < pageSize )
				{
					results[i] = new SpecialResults();
					results[i].ID = Base.toInt(dr.GetValue(0));
					results[i].Name = Base.toString(dr.GetValue(1));
					results[i].Content = Base.toString(dr.GetValue(2));
					// This select puts TCount before VCount, the reverse of GetAll, so index 3 is
					// TCount and index 4 is VCount here.
					results[i].TCount = Base.toInt(dr.GetValue(3));
					results[i].VCount = Base.toInt(dr.GetValue(4));
					results[i].Type = Base.toInt(dr.GetValue(5));
					results[i].Date = Base.toDateTime(dr.GetValue(6));

					i ++;
				}
			}

			dr.Close();
			if ( i == pageSize )
				return results;
			else
			{
				SpecialResults[] finalResults = new SpecialResults[i];
				Array.Copy(results, finalResults, i);
				return finalResults;
			}
		}

		/// <summary>
		/// Getting the Topics.
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		public OleDbDataReader GetTopic(int specialid, string order)
		{
			// Lists the topic links of one special. Column 1 is the topic's title looked up from
			// DB_TOPIC, while Votes and Date come from the link row itself.
			string strSelect;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSelect = "Select TopicID, (Select Title From DB_TOPIC Where ID=DB_SPECIAL_TOPIC.TopicID), Votes, Date ";
			strSelect += "From DB_SPECIAL_TOPIC Where SpecialID=@SpecialID ";

			strSelect += "Order By " + formatOrder(order);

			OleDbParameter[] parms = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid) };

			dbp.RunProc(strSelect, parms, out dr);
			return dr;
		}

		/// <summary>
		/// Getting the Topics.
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="order"></param>
		/// <param name="currentPage"></param>
		/// <param name="pageSize"></param>
		/// <param name="numResults"></param>
		/// <returns></returns>
		public TopicResults[] GetTopic(int specialid, string order, int currentPage, int pageSize, ref int numResults)
		{
			// Pages the links the same way as GetAll's paged overload. TopicID becomes ID, the
			// link's Votes is stored in VCount and the link's Date in PDate.
			numResults = 0;
			OleDbDataReader dr = GetTopic(specialid, order);
			TopicResults[] results = new TopicResults[pageSize];
			int i = 0;
			int start = (currentPage - 1) * pageSize;
			if ( start <= 0 ) start = 1;

			for ( int j = 0; j < start - 1; j ++ )
				if ( dr.Read() )
					numResults ++;

			if ( start > 1 )
			{
				if ( dr.Read() )
					numResults ++;
			}
			while ( dr.Read() )
			{
				numResults ++;
				if ( i < pageSize )
				{
					results[i] = new TopicResults();
					results[i].ID = Base.toInt(dr.GetValue(0));
					results[i].Title = Base.toString(dr.GetValue(1));
					results[i].VCount = Base.toInt(dr.GetValue(2));
					results[i].PDate = Base.toDateTime(dr.GetValue(3));

					i ++;
				}
			}

			dr.Close();
			if ( i == pageSize )
				return results;
			else
			{
				TopicResults[] finalResults = new TopicResults[i];
				Array.Copy(results, finalResults, i);
				return finalResults;
			}
		}

		/// <summary>
		/// Getting the locks.
		/// </summary>
		/// <param name="numResults"></param>
		/// <returns></returns>
		public SpecialResults[] GetLocks(ref int numResults)
		{
			// Sizes the array from GetLockCount, the row count of DB_SPECIAL_LOCK, then fills it
			// with the locked specials in Date order. Only ID, Name and TCount are read, so other
			// fields keep their defaults.
			int k = 0;
			int numResult = GetLockCount();
			string strSql;
			SpecialResults[] specialResults = new SpecialResults[numResult];
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSql  = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
				"Order By Date";

			dbp.RunProc(strSql, out dr);
			while ( dr.Read() )
			{
				specialResults[k] = new SpecialResults();
				specialResults[k].ID = Base.toInt(dr.GetValue(0));
				specialResults[k].Name = Base.toString(dr.GetValue(1));
				specialResults[k].TCount = Base.toInt(dr.GetValue(2));
				k ++;
			}

			dr.Close();
			dbp.Dispose();

			// When every counted lock had its special read, numResults is that count. When fewer
			// specials came back, for example for a lock row whose special no longer exists,
			// numResults is the number read and the array is trimmed to it.
			if ( k >= numResult )
			{
				numResults = numResult;
				SpecialResults[] finalSpecialResults = new SpecialResults[k];
				Array.Copy(specialResults, finalSpecialResults, numResult);
				return finalSpecialResults;
			}
			else
			{
				numResults = k;
				SpecialResults[] finalSpecialResults = new SpecialResults[k];
				Array.Copy(specialResults, finalSpecialResults, k);
				return finalSpecialResults;
			}
		}

		/// <summary>
		/// Getting the locks' count.
		/// </summary>
		/// <returns></returns>
		public int GetLockCount()
		{
			// Returns the number of DB_SPECIAL_LOCK rows, or 0 if the count row cannot be read.
			int numResult = 0;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			dbp.RunProc("Select Count(*) From DB_SPECIAL_LOCK", out dr);
			
			if ( dr.Read() )
				numResult = Base.toInt(dr.GetValue(0));

			dr.Close();
			dbp.Dispose();

			return numResult;
		}

		/// <summary>
		/// Getting the Special's detail.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public System.Collections.Hashtable Detail(int id)
		{
			// Returns every DB_SPECIAL column of one special, plus the summed Votes of its topic
			// links and the author's Nick, in a Hashtable keyed by column name. Returns null when
			// no special has that id.
			string strSelect;
			System.Collections.Hashtable dict;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr;

			OleDbParameter[] parms = { dbp.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			strSelect = "Select *, (Select Sum(Votes) From DB_SPECIAL_TOPIC Where SpecialID=DB_SPECIAL.ID) As Votes, ";
			strSelect += "(Select Nick From DB_USER Where ID=DB_SPECIAL.UserID) As Nick From DB_SPECIAL Where ID=@ID";

			dbp.RunProc(strSelect, parms, out dr);
			if ( dr.HasRows )
			{
				dict = new System.Collections.Hashtable();
				dr.Read();
				// Hashtable.Add throws on a repeated key, so the column names in this result must
				// be distinct.
				for ( int i = 0; i < dr.FieldCount; i ++ )
					dict.Add(dr.GetName(i), dr.GetValue(i));
			}
			else
				dict = null;

			dr.Close();
			dbp.Dispose();

			return dict;
		}

		/// <summary>
		/// Getting the last id.
		/// </summary>
		/// <param name="userid"></param>
		/// <returns></returns>
		public int LastID(int userid)
		{
			// Returns the highest ID among the user's specials, passed through Base.toInt. The Max
			// query yields one row even when the user has none.
			int lastID = 0;
			DbProvider dbp = new DbProvider();
			OleDbParameter[] parms = { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid) };
			OleDbDataReader dr;

			dbp.RunProc("Select Max(ID) From DB_SPECIAL Where UserID=@UserID", parms, out dr);
			if ( dr.Read() )
				lastID = Base.toInt(dr.GetValue(0));

			dr.Close();
			dbp.Dispose();

			return lastID;
		}

		/// <summary>
		/// Judge the ip
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="topicid"></param>
		/// <param name="userid"></param>
		/// <returns></returns>
		public bool isJudge(int specialid, int topicid, int userid)
		{
			// Reports whether a vote (Type 3 in DB_TOPIC_ATTENTION) already exists for this topic
			// in this special, cast by this user or from the address in Base.sysIp. Judge stores
			// the DB_SPECIAL_TOPIC row ID in the attention row's TopicID, which is why the Exists
			// matches it against that table's ID.
			string strSql;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr;
			OleDbParameter[] parms = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid),
										 dbp.MakeInParam("@TopicID", OleDbType.Integer, 8, topicid),
										 dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
										 dbp.MakeInParam("@IP", OleDbType.VarChar, 255, Base.sysIp)};

			strSql  = "Select * From DB_TOPIC_ATTENTION " +
					"Where Exists(Select * From DB_SPECIAL_TOPIC Where ID=DB_TOPIC_ATTENTION.TopicID And SpecialID=@SpecialID And TopicID=@TopicID) " +
                    "And (UserID=@UserID Or Ip=@IP) And Type=3";

			dbp.RunProc(strSql, parms, out dr);
			// HasRows is read before Close because the reader can no longer be queried afterwards.
			bool hasRows = dr.HasRows;

			dr.Close();
			dbp.Dispose();

			return hasRows;
		}

		/// <summary>
		/// The judge action.
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="topicid"></param>
		/// <param name="userid"></param>
		/// <param name="nick"></param>
		/// <returns></returns>
		public bool Judge(int specialid, int topicid, int userid, string nick)
		{
			// Records one vote and raises the link's vote count. The insert selects from
			// DB_SPECIAL_TOPIC, so when the topic is not in the special nothing is added and the
			// method returns false.
			string strSql;
			int numResult = 0;
			DbProvider dbp = new DbProvider();
			// Parameters follow the order of the placeholders in the insert below.
			OleDbParameter[] parms = { dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
										 dbp.MakeInParam("@Nick", OleDbType.VarChar, 255, nick),
										 dbp.MakeInParam("@IP", OleDbType.VarChar, 255, Base.sysIp),
										 dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid),
										 dbp.MakeInParam("@TopicID", OleDbType.Integer, 8, topicid)};
			
			strSql  = "Insert Into DB_TOPIC_ATTENTION (TopicID, UserID, Nick, Ip, Type) " +
					"Select ID, @UserID, @Nick, @IP, 3 From DB_SPECIAL_TOPIC " +
					"Where SpecialID=@SpecialID And TopicID=@TopicID"; 
					
			numResult = dbp.RunProc(strSql, parms);
			if ( numResult > 0 )
			{
				OleDbParameter[] parms1 = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid),
											  dbp.MakeInParam("@TopicID", OleDbType.Integer, 8, topicid)};

				// Votes grows by 1 only after at least one attention row was inserted, which keeps
				// it in step with the Type 3 rows.
				strSql  = "Update DB_SPECIAL_TOPIC Set [Votes]=[Votes]+1 Where SpecialID=@SpecialID And TopicID=@TopicID"; 
					
				dbp.RunProc(strSql, parms1);
			}

			dbp.Dispose();

			return numResult > 0;
		}

		/// <summary>
		/// The create action.
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public bool Create(int userid, string name, int type, string content)
		{
			// Name goes through Base.formatSql, and content through Base.formatHtml unless
			// Base.isNull accepts it, in which case an empty string is stored.
			string strSql;
			string _name = Base.formatSql(name);
			string _content = Base.isNull(content) ? "" : Base.formatHtml(content);
			DbProvider dbp = new DbProvider();
			OleDbParameter[] parms = { dbp.MakeInParam("@Name", OleDbType.VarChar, 255, _name),
										 dbp.MakeInParam("@Type", OleDbType.VarChar, 255, type),
										 dbp.MakeInParam("@Content", OleDbType.LongVarChar, 1024000, _content),
										 dbp.MakeInParam("@UserID", OleDbType.Integer, 8, userid)};

			strSql  = "Insert Into DB_SPECIAL ([Name], [Type], [Content], [UserID]) Values(@Name, @Type, @Content, @UserID)";
			
			int numResult = dbp.RunProc(strSql, parms);

			// Refrished runs only after a row was inserted, and the provider is disposed on both
			// paths.
			if ( numResult > 0 )
			{
				Refrished();
				dbp.Dispose();
				return true;
			}
			else
			{
				dbp.Dispose();
				return false;
			}
		}

		/// <summary>
		/// The modify action.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public bool Modify(int id, string name, int type, string content)
		{
			// Updates the name, type and content of one special with the same Base.formatSql and
			// Base.formatHtml handling as Create. Returns false when no row has that id.
			string strSql;

			string _name = Base.formatSql(name);
			string _content = Base.isNull(content) ? "" : Base.formatHtml(content);
			DbProvider dbp = new DbProvider();
			OleDbParameter[] parms = { dbp.MakeInParam("@Name", OleDbType.VarChar, 255, _name),
										 dbp.MakeInParam("@Type", OleDbType.VarChar, 255, type),
										 dbp.MakeInParam("@Content", OleDbType.LongVarChar, 1024000, _content),
										 dbp.MakeInParam("@SpecicalID", OleDbType.Integer, 8, id)};
			
			strSql  = "Update DB_SPECIAL Set [Name]=@Name, [Type]=@Type, [Content]=@Content Where ID=@SpecialID";

			int numResult = dbp.RunProc(strSql, parms);
			// After a change, the locked-specials query from GetLocks is rerun through the RunProc
			// overload that also takes the special_locks.xml path under Base.sysLocal. The same
			// step follows Delete, Deletes, Lock, Unlock, Add_Topics and Remove_Topics.
			if ( numResult > 0 )
			{
				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";
				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");

				dbp.Dispose();
				return true;
			}
			else
			{
				dbp.Dispose();
				return false;
			}
		}

		/// <summary>
		/// The delete action.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public int Delete(int id)
		{
			// Deletes one special and, only if it existed, its topic links and lock row, then
			// reruns the lock query and Refrished. Returns the number of DB_SPECIAL rows removed,
			// which is 0 for an unknown id.
			string strSql;
			int numResult = 0;
			DbProvider dbp = new DbProvider();
			// Each statement gets its own parameter array, since an OleDbParameter can belong to
			// only one parameter collection at a time.
			OleDbParameter[] parms = { dbp.MakeInParam("@ID", OleDbType.Integer, 8, id)};
			OleDbParameter[] parms1 = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, id)};
			OleDbParameter[] parms2 = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, id)};

			strSql  = "Delete From DB_SPECIAL Where ID=@ID";
			numResult = dbp.RunProc(strSql, parms);
			if ( numResult > 0 )
			{
				strSql  = "Delete From DB_SPECIAL_TOPIC Where SpecialID=@SpecialID";
				dbp.RunProc(strSql, parms1);

				strSql  = "Delete From DB_SPECIAL_LOCK Where SpecialID=@SpecialID";
				dbp.RunProc(strSql, parms2);

				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";
				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");

				Refrished();
			}

			dbp.Dispose();
			return numResult;
		}

		/// <summary>
		/// Batch deletes.
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		public int Deletes(string ids)
		{
			// Batch form of Delete for a comma-separated id list; returns the number of DB_SPECIAL
			// rows removed.
			string strSql;
			int numResult = 0;
			// formatIds keeps only parsed integers, so "3, x, 7" becomes "3,7" and only those
			// values reach the In lists. A list with no valid id returns 0 before any database
			// work.
			string _ids = formatIds(ids);
			if ( _ids == "" ) return 0;
			DbProvider dbp = new DbProvider();

			strSql  = "Delete From DB_SPECIAL Where ID In (" + _ids + ")";
			numResult = dbp.RunProc(strSql);
			if ( numResult > 0 )
			{
				strSql  = "Delete From DB_SPECIAL_TOPIC Where SpecialID In (" + _ids + ")";
				dbp.RunProc(strSql);

				strSql  = "Delete From DB_SPECIAL_LOCK Where SpecialID In (" + _ids + ")";
				dbp.RunProc(strSql);

				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";
				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");

				Refrished();
			}

			dbp.Dispose();
			return numResult;
		}

		public bool Lock(int id)
		{
			// Adds a lock row only when the special exists and is not yet locked. Locking twice
			// therefore returns false the second time, and nothing is inserted for an unknown id;
			// id is an int, so it is concatenated as a plain number.
			string strSql;
			int numResult = 0;
			DbProvider dbp = new DbProvider();

			strSql = "Insert Into DB_SPECIAL_LOCK (SpecialID) Select ID From DB_SPECIAL Where ID=" + id +
				" And Not Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=" + id + ")";

			numResult = dbp.RunProc(strSql);
			if ( numResult > 0 )
			{
				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";

				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");
			}

			dbp.Dispose();
			return numResult > 0;
		}

		public bool Unlock(int id)
		{
			// Removes the special's lock row. When the special was not locked it returns false and
			// skips the lock query rerun.
			string strSql;
			int numResult = 0;
			DbProvider dbp = new DbProvider();

			strSql = "Delete From DB_SPECIAL_LOCK Where SpecialID=" + id + "";

			numResult = dbp.RunProc(strSql);
			if ( numResult > 0 )
			{
				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";

				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");
			}

			dbp.Dispose();
			return numResult > 0;
		}

		/// <summary>
		/// The add_topics.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="topicsid"></param>
		/// <returns></returns>
		public int Add_Topics(int id, string topicsid)
		{
			// Links the listed topics to special id and raises its TCount by the number of links
			// actually inserted, which is also the return value. Ids missing from DB_TOPIC and
			// topics already linked are skipped by the select. For example, "4,5,6" with 5 already
			// linked and no topic 6 inserts one row and adds 1.
			int lastNumResult = 0;
			string strSql;
			// formatIds is applied here for the empty check and again when the SQL is built; both
			// calls produce the same string.
			if ( formatIds(topicsid) == "" ) return 0;
			DbProvider dbp = new DbProvider();

			strSql = "Insert Into DB_SPECIAL_TOPIC ([SpecialID], [TopicID]) ";
			strSql += "Select " + id + ", ID From DB_TOPIC Where ID In (" + formatIds(topicsid) + ") ";
			strSql += "And Not Exists(Select * From DB_SPECIAL_TOPIC Where SpecialID=" + id + " And TopicID=DB_TOPIC.ID)";

			lastNumResult = dbp.RunProc(strSql);
			if ( lastNumResult > 0 )
			{
				strSql = "Update DB_SPECIAL Set TCount=TCount+" + lastNumResult + " Where ID=" + id + "";
				dbp.RunProc(strSql);

				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";
				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");
			}

			dbp.Dispose();

			return lastNumResult;
		}

		/// <summary>
		/// The remove_topics.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="topicsid"></param>
		/// <returns></returns>
		public int Remove_Topics(int id, string topicsid)
		{
			// Unlinks the listed topics from special id and lowers TCount by the number of link
			// rows deleted, so ids that were not linked leave the count unchanged. Returns that
			// number.
			int lastNumResult = 0;
			string strSql;
			if ( formatIds(topicsid) == "" ) return 0;
			DbProvider dbp = new DbProvider();

			strSql = "Delete From DB_SPECIAL_TOPIC Where SpecialID=" + id + " And TopicID In (" + formatIds(topicsid) + ")";
			
			lastNumResult = dbp.RunProc(strSql);
			if ( lastNumResult > 0 )
			{
				strSql = "Update DB_SPECIAL Set TCount=TCount-" + lastNumResult + " Where ID=" + id + "";
				dbp.RunProc(strSql);

				strSql = "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) " +
					"Order By Date";
				dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/special_locks.xml");
			}

			dbp.Dispose();

			return lastNumResult;
		}

		/// <summary>
		/// The visit action.
		/// </summary>
		/// <param name="id"></param>
		public void Visit(int id)
		{
			// Adds one to the special's VCount. An unknown id updates nothing, and nothing is
			// reported either way.
			int numResult = 0;
			DbProvider dbp = new DbProvider();

			OleDbParameter[] parms = { dbp.MakeInParam("@ID", OleDbType.Integer, 8, id)};

			numResult = dbp.RunProc("Update DB_SPECIAL Set VCount=VCount+1 Where ID=@ID", parms);

			dbp.Dispose();
		}


		/// <summary>
		/// Refresh.
		/// </summary>
		public void Refrished()
		{
			// Counts all specials and those whose Date is later than Jet's Date(), the start of
			// the current day, then writes both counts into DB_STAT.
			string strSql;
			DbProvider dbp = new DbProvider();

			strSql = "Select Count(*), ";
			strSql += "(Select Count(*) From DB_SPECIAL Where Date>Date()) ";
			strSql += "From DB_SPECIAL ";

			OleDbDataReader dr;
			dbp.RunProc(strSql, out dr);
			if ( dr.Read() )
			{
				// Both counts are copied into parameters before the reader is closed, because its
				// values cannot be read after Close.
				OleDbParameter[] parms1 = { dbp.MakeInParam("@Specials", OleDbType.Integer, 8, Base.toInt(dr.GetValue(0))), 
											   dbp.MakeInParam("@Today_Specials", OleDbType.Integer, 8, Base.toInt(dr.GetValue(1))) };
				dr.Close();
				strSql = "Update DB_STAT Set [Specials]=@Specials, [Today_Specials]=@Today_Specials";
				int lastNumResult = dbp.RunProc(strSql, parms1);
				// When DB_STAT was updated, its whole table is passed with the stat_site.xml path
				// to the file-taking RunProc overload. When no row changed, Site.Refrished_Stat is
				// called instead.
				if ( lastNumResult > 0 )
				{
					strSql = "Select * From DB_STAT";
					dbp.RunProc(strSql, Base.sysLocal + "/resource/includes/xmls/stat_site.xml");
				}
				else
				{
					Site site = new Site();

					site.Refrished_Stat();
				}
			}
			else
				dr.Close();

			dbp.Dispose();
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Checks that an order clause is a list of column names, each optionally followed by Asc or Desc.
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		private static string formatOrder(string order)
		{
			// Each name may contain word characters, dots and square brackets, and Asc or Desc is
			// matched in any case. "Date Desc, ID" passes and is returned as given, not rebuilt.
			// Null, an empty string or "Len(Name)" throws ArgumentException.
			if ( order == null || !System.Text.RegularExpressions.Regex.IsMatch(order,
				@"^\s*[\w\.\[\]]+(\s+(asc|desc))?\s*(,\s*[\w\.\[\]]+(\s+(asc|desc))?\s*)*$",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase) )
				throw new ArgumentException("Invalid order clause.", "order");
			return order;
		}

		/// <summary>
		/// Keeps only the numeric ids of a comma-separated list.
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		private static string formatIds(string ids)
		{
			// Splits on commas, trims each part and keeps the parts int.TryParse accepts, rejoined
			// with single commas, so " 3, x,07" gives "3,7". A part too large for int is dropped,
			// while a negative such as "-2" is kept. Null, or input with no valid part, gives an
			// empty string.
			System.Text.StringBuilder list = new System.Text.StringBuilder();
			if ( ids != null )
			{
				foreach ( string part in ids.Split(',') )
				{
					int value;
					if ( int.TryParse(part.Trim(), out value) )
					{
						if ( list.Length > 0 ) list.Append(",");
						list.Append(value);
					}
				}
			}
			return list.ToString();
		}

		/// <summary>
		/// Getting the Topics' count.
		/// </summary>
		/// <param name="specialid"></param>
		/// <returns></returns>
		public int GetTopicCount(int specialid)
		{
			// Counts the special's link rows; the ref overload of GetTopics uses this count to
			// size its array.
			string strSql;
			int numResult = 0;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSql = "Select Count(*) From DB_SPECIAL_TOPIC Where SpecialID=@SpecialID";

			OleDbParameter[] parms = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid) };

			dbp.RunProc(strSql, parms, out dr);

			if ( dr.Read() )
				numResult = Base.toInt(dr.GetValue(0));

			dr.Close();

			dbp.Dispose();

			return numResult;
		}

		/// <summary>
		/// The topics by id.
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		public OleDbDataReader GetTopics(int specialid, string order)
		{
			// Returns full topic rows linked to the special. Columns 0 to 11 are DB_TOPIC fields,
			// 12 is the sort name, 13 the author's Nick, 14 the link's Votes and 15 the @SpecialID
			// value selected back.
			string strSelect;
			DbProvider dbp = new DbProvider();
			OleDbDataReader dr = null;

			strSelect = "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, ";
			strSelect += "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
			strSelect += "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID), ";
			strSelect += "(Select Votes From DB_SPECIAL_TOPIC Where TopicID=DB_TOPIC.ID And SpecialID=@SpecialID), @SpecialID ";
			strSelect += "From DB_TOPIC Where Exists(Select * From DB_SPECIAL_TOPIC Where SpecialID=@SpecialID And TopicID=DB_TOPIC.ID) ";

			strSelect += "Order By " + formatOrder(order);

			OleDbParameter[] parms = { dbp.MakeInParam("@SpecialID", OleDbType.Integer, 8, specialid) };

			dbp.RunProc(strSelect, parms, out dr);
			return dr;
		}

		/// <summary>
		/// Get topics by id.
		/// </summary>
		/// <param name="specialid"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		public TopicResults[] GetTopics(int specialid, string order, int currentPage, int pageSize, ref int numResults)
		{
			// Same paging as the other overloads, copying columns 0 to 13; Votes at 14 is not read
			// here.
			numResults = 0;
			OleDbDataReader dr = GetTopics(specialid, order);
			TopicResults[] results = new TopicResults[pageSize];
			int i = 0;
			int start = (currentPage - 1) * pageSize;
			if ( start <= 0 ) start = 1;

			for ( int j = 0; j < start - 1; j ++ )
				if ( dr.Read() )
					numResults ++;

			if ( start > 1 )
			{
				if ( dr.Read() )
					numResults ++;
			}
			while ( dr.Read() )
			{
				numResults ++;
				if ( i < pageSize )
				{
					results[i] = new TopicResults();
					results[i].ID = Base.toInt(dr.GetValue(0));
					results[i].Title = Base.toString(dr.GetValue(1));
					results[i].Title_Html = Base.toString(dr.GetValue(2));
					results[i].Content = Base.toString(dr.GetValue(3));
					results[i].UserID = Base.toInt(dr.GetValue(4));
					results[i].SortID = Base.toInt(dr.GetValue(5));
					results[i].VCount = Base.toInt(dr.GetValue(6));
					results[i].RCount = Base.toInt(dr.GetValue(7));
					results[i].JCount = Base.toInt(dr.GetValue(8));
					results[i].ACount = Base.toInt(dr.GetValue(9));
					results[i].State = Base.toInt(dr.GetValue(10));
					results[i].PDate = Base.toDateTime(dr.GetValue(11));
					results[i].Sort = Base.toString(dr.GetValue(12));
					results[i].Nick = Base.toString(dr.GetValue(13));

					i ++;
				}
			}

			dr.Close();
			if ( i == pageSize )
				return results;
			else
			{
				TopicResults[] finalResults = new TopicResults[i];
				Array.Copy(results, finalResults, i);
				return finalResults;
			}
		}

		/// <summary>
		/// Getting topics by ids.
		/// </summary>
		/// <param name="specialid"></param>
		/// <returns></returns>
		public TopicResults[] GetTopics(int specialid, string order, ref int numResults)
		{
			// Returns all linked topics at once, without paging. The array is sized by
			// GetTopicCount, but the reader only returns topics still present in DB_TOPIC, so
			// fewer rows may come back and the result is trimmed below.
			int i = 0;
			int numResult = GetTopicCount(specialid);
			OleDbDataReader dr = GetTopics(specialid, order);			
			TopicResults[] topicResults = new TopicResults[numResult];

			while ( dr.Read() )
			{
				topicResults[i] = new TopicResults();
				topicResults[i].ID = Base.toInt(dr.GetValue(0));
				topicResults[i].Title = Base.toString(dr.GetValue(1));
				topicResults[i].Title_Html = Base.toString(dr.GetValue(2));
				topicResults[i].Content = Base.toString(dr.GetValue(3));
				topicResults[i].UserID = Base.toInt(dr.GetValue(4));
                topicResults[i].SortID = Base.toInt(dr.GetValue(5));
				topicResults[i].VCount = Base.toInt(dr.GetValue(6));
				topicResults[i].RCount = Base.toInt(dr.GetValue(7));
				topicResults[i].JCount = Base.toInt(dr.GetValue(8));
				topicResults[i].ACount = Base.toInt(dr.GetValue(9));
				topicResults[i].State = Base.toInt(dr.GetValue(10));
				topicResults[i].PDate = Base.toDateTime(dr.GetValue(11));
				topicResults[i].Sort = Base.toString(dr.GetValue(12));
				topicResults[i].Nick = Base.toString(dr.GetValue(13));
				// Column 14 is the link's Votes. Column 15 is the selected @SpecialID, so isTop
				// receives the special's id.
				topicResults[i].Votes = Base.toInt(dr.GetValue(14));
				topicResults[i].isTop = Base.toInt(dr.GetValue(15));
				
				i ++;
			}
			dr.Close();

			// numResults is the link count when every counted row was read, otherwise the number
			// of topics read, and the returned array has exactly i elements.
			if ( i >= numResult )
			{
				numResults = numResult;
				TopicResults[] finalTopicResults = new TopicResults[i];
				Array.Copy(topicResults, finalTopicResults, numResult);
				return finalTopicResults;
			}
			else
			{
				numResults = i;
				TopicResults[] finalTopicResults = new TopicResults[i];
				Array.Copy(topicResults, finalTopicResults, i);
				return finalTopicResults;
			}
		}
		#endregion
	}
}
