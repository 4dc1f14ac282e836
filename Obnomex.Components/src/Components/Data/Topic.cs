using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Globalization;
using System.Web;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// Holds no fields, so one instance can serve any number of calls; every method opens its own
	/// DbProvider and shares no state with the others.
	/// </summary>
	public class Topic
	{
		public Topic(){}
		
		#region -- 公共方法 --
		
        #region GetPublics 获取公开的主题列表[不缓存]
        /// <summary>
        /// Builds the public topic list query and returns the reader still open, so the caller must
        /// Close it, as the paging overload does. Only top-level rows (ParentID=0) are read. The
        /// category name and the author's nick come from correlated subqueries, and the column
        /// order here fixes the GetValue indexes 0 to 12 used by the paging overload.
        /// </summary>
        public OleDbDataReader GetPublics(int sortid, int userid, string key, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = null;
            
            sql =       "Select ID, Title, Title_Html, UserID, VCount, RCount, JCount, ACount, State, PDate, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID), Top ";
            sql = sql + "From DB_TOPIC Where ParentID=0 ";
            // Base.getTopicSql(1) appends a further filter fragment to the Where clause; GetReadys
            // builds the same query with 0 instead and without the sort and user filters.
            sql = sql + Base.getTopicSql(1);

            // sortid and userid are ints, so concatenating them adds only digits to the text; a
            // value of 0 or below leaves that filter off entirely.
            if(sortid>0) sql = sql + "And SortID=" + sortid + " ";
            if(userid>0) sql = sql + "And UserID=" + userid + " ";
            // A non-empty key matches either a title substring or an exact tag name in
            // DB_TOPIC_TAG. The two parameters exist only in this branch, which is why paras stays
            // null when no key is given.
            if(!Base.isNull(key))
            {
                sql = sql + "And ((Title Like @Like) Or Exists(Select * From DB_TOPIC_TAG Where TopicID=DB_TOPIC.ID And TagName=@Key)) ";
                paras = new OleDbParameter[]
                {
                    dp.MakeInParam("@Like",     OleDbType.VarChar,  255,    "%" + key + "%"),
                    dp.MakeInParam("@Key",      OleDbType.VarChar,  255,    key)
                };
            }
            // Top Desc puts pinned topics first. The order argument is appended as given, so the
            // caller supplies the rest of the clause, for example a column name with a direction.
            sql = sql + "Order By Top Desc, " + order;

            // RunProc has separate overloads with and without parameters; the null check picks the
            // one that matches whether the SQL above contains placeholders.
            if(paras==null) dp.RunProc(sql ,out dr);
            else dp.RunProc(sql ,paras ,out dr);
            
            return dr;
        }
		/// <summary>
		/// Runs the reader overload and returns the rows of page currentPage, counting from 1. It
		/// sets numResults to the total number of rows the query returned, so the caller can work
		/// out the page count.
		/// </summary>
		public TopicResults[] GetPublics(int sortid, int userid, string key, string order, int currentPage, int pageSize, ref int numResults)
		{
            // numResults must start at 0 because it is a ref counter raised once for every row
            // read, whether that row is skipped, kept or only counted after the page is full.
            numResults	                    = 0;
            OleDbDataReader reader          = GetPublics(sortid, userid, key, order);
            // The buffer is sized for a full page and trimmed at the end when fewer rows remain; a
            // negative pageSize makes this allocation throw.
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            // Rows that lie before the requested page: page 3 with pageSize 10 gives 20.
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            // Page 1, or a page of 0 or below, gives startRow 0 or less; raising it to 1 means
            // neither skip step below reads anything.
            if(startRow<=0) startRow        = 1;

            // This loop skips startRow-1 rows and the block below skips one more, so startRow rows
            // are skipped in total. For startRow 20 it reads 19 here and 1 below. Reads past the
            // end return false and add nothing to the count.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            // Runs only when rows really have to be skipped; without the startRow>1 guard, page 1
            // would lose its first row to this extra read.
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            // Keeps reading to the end even after the page is full, so that every remaining row is
            // still counted into numResults.
            while(reader.Read())
            {
                // Indexes follow the Select list: 10 is the category subquery, 11 the nick
                // subquery, 12 the Top column.
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    // Each raw value goes through a Base conversion helper instead of a cast, so
                    // how a database null is turned into a field value is decided by those
                    // helpers.
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(3));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(9));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(10));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(11));
                    // isTop receives the Top column, the same flag that the Order By used to list
                    // pinned topics first.
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));

                    i++;
                }
                numResults = numResults + 1;
            }
            // The reader overload returns the reader open, so this Close is what releases it once
            // the walk is finished.
            reader.Close();

            // A full page returns the buffer itself; otherwise only the i filled slots are copied,
            // so the result never holds null entries. With 23 rows, pageSize 10 and page 3, 20
            // rows are skipped, i ends at 3 and numResults at 23.
            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr = new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

        #region GetReadys 获取没有公开的主题列表[不缓存]
        /// <summary>
        /// Same query shape and column order as the public list, but filtered through
        /// Base.getTopicSql(0) and with no category or user filter. The returned reader is open and
        /// must be closed by the caller.
        /// </summary>
        public OleDbDataReader GetReadys(string key, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = null;
            
            sql =       "Select ID, Title, Title_Html, UserID, VCount, RCount, JCount, ACount, State, PDate, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID), Top ";
            sql = sql + "From DB_TOPIC Where ParentID=0 ";
            sql = sql + Base.getTopicSql(0);
            // Adds the same title-or-tag match as GetPublics, binding @Like before @Key in the
            // order the placeholders appear in the text.
            if(!Base.isNull(key))
            {
                sql = sql + "And ((Title Like @Like) Or Exists(Select * From DB_TOPIC_TAG Where TopicID=DB_TOPIC.ID And TagName=@Key)) ";
                paras = new OleDbParameter[]
                {
                    dp.MakeInParam("@Like",     OleDbType.VarChar,  255,    "%" + key + "%"),
                    dp.MakeInParam("@Key",      OleDbType.VarChar,  255,    key)
                };
            }
            // Pinned topics come first, then the caller's order clause.
            sql = sql + "Order By Top Desc, " + order;

            if(paras==null) dp.RunProc(sql ,out dr);
            else dp.RunProc(sql ,paras ,out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk as GetPublics: skip (currentPage-1)*pageSize rows, copy up to pageSize
		/// rows, and count every row into numResults.
		/// </summary>
		public TopicResults[] GetReadys(string key, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetReadys(key, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Together with the single read below, this skips exactly startRow rows whenever
            // startRow is above 1.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            // All 13 columns map to the same TopicResults fields as in GetPublics.
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(3));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(9));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(10));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            // Trims the result when the last page is short. A page past the end of the data
            // returns an empty array while numResults still holds the full total.
            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
        
        #region GetComplaint 获取被举报的主题列表
        /// <summary>
        /// Lists complaint records, the DB_TOPIC_MANAGE rows with Action=1 that Complaint writes,
        /// with the topic title looked up by subquery. The order argument is used directly, with no
        /// pinned-first rule.
        /// </summary>
        public OleDbDataReader GetComplaint(string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            // The column order TopicID, Remark, Date, Title fixes the indexes 0 to 3 used by the
            // paging overload.
            sql =       "Select TopicID, Remark, Date, ";
            sql = sql + "(Select Title From DB_TOPIC Where ID=DB_TOPIC_MANAGE.TopicID) As Title ";
            sql = sql + "From DB_TOPIC_MANAGE Where Action=1 Order By " + order;

            dp.RunProc(sql ,out dr);
            return dr;
        }
		/// <summary>
		/// Pages the complaint list with the same skip-and-count walk as GetPublics but fills only
		/// four fields of each result.
		/// </summary>
		public TopicResults[] GetComplaint(string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetComplaint(order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Skips startRow-1 rows here and one more below when startRow is above 1, as in
            // GetPublics.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    // The complaint remark is stored in Title_Html and the record date in PDate,
                    // so code showing a complaint page must read those fields.
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(2));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(3));
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
		
		#region GetRecycle 获取放入回收站的主题列表
        /// <summary>
        /// Lists recycle records (Action=0), written by Delete(int, string, string) and Recycle,
        /// with the same four columns as GetComplaint.
        /// </summary>
        public OleDbDataReader GetRecycle(string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql =       "Select TopicID, Remark, Date, ";
            sql = sql + "(Select Title From DB_TOPIC Where ID=DB_TOPIC_MANAGE.TopicID) As Title ";
            sql = sql + "From DB_TOPIC_MANAGE Where Action=0 Order By " + order;

            dp.RunProc(sql ,out dr);
            return dr;
        }
		/// <summary>
		/// Pages the recycle list with the same walk; the field mapping matches GetComplaint.
		/// </summary>
		public TopicResults[] GetRecycle(string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetRecycle(order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    // As with complaints, the remark goes into Title_Html and the record date into
                    // PDate.
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(2));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(3));
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
		
		#region GetMyTopic 获取自己发起的主题列表[不缓存]
        /// <summary>
        /// Lists topics started by userid. Unlike GetPublics it adds no Base.getTopicSql filter and
        /// no pinned-first ordering, so topics in every state appear. The Select has 10 columns and
        /// carries neither UserID nor nick.
        /// </summary>
        public OleDbDataReader GetMyTopic(int userid, string key, string order)
        {
            string  sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql = "Select ID, Title, Title_Html, VCount, RCount, JCount, ACount, State, PDate, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID) ";
            // The title-or-tag match is placed before the UserID test in the text, so in the keyed
            // case the parameter array below lists @Like and @Key before @UserID.
            if(Base.isNull(key))
                sql = sql + "From DB_TOPIC Where ParentID=0 ";
            else
                sql = sql + "From DB_TOPIC Where ParentID=0 And ((Title Like @Like) Or Exists(Select * From DB_TOPIC_TAG Where TopicID=DB_TOPIC.ID And TagName=@Key)) ";
            sql = sql + "And UserID=@UserID ";
            sql = sql + "Order By " + order;

            // OleDb binds placeholders by position, not by name, so each array follows the order
            // in which the placeholders appear in the SQL. Changing the text without changing the
            // array binds the wrong values.
            OleDbParameter[] paras = Base.isNull(key)
                ? new OleDbParameter[]
                {
                    dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid)
                }
                : new OleDbParameter[]
                {
                    dp.MakeInParam("@Like",         OleDbType.VarChar,  255,    "%" + key + "%"),
                    dp.MakeInParam("@Key",          OleDbType.VarChar,  255,    key),
                    dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid)
                };
            dp.RunProc(sql ,paras ,out dr);
            
            return dr;
        }
		/// <summary>
		/// Same paging walk; columns 0 to 9 map to ID through the category name, with State at 7
		/// and PDate at 8.
		/// </summary>
		public TopicResults[] GetMyTopic(int userid, string key, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetMyTopic(userid, key, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(3));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(8));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(9));
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
        
        #region GetMyReply 获取自己参与回复过的主题列表[不缓存]
        /// <summary>
        /// Lists topics on which userid has written at least one reply, found by an Exists over
        /// DB_TOPIC rows whose ParentID points at the topic. RDate, which Reply sets, is selected
        /// in place of PDate.
        /// </summary>
        public OleDbDataReader GetMyReply(int userid, string key, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql = "Select ID, Title, Title_Html, VCount, RCount, JCount, ACount, State, RDate, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID) ";
            // Here @UserID appears before @Like and @Key in the text, which is why the keyed
            // parameter array below starts with @UserID, the opposite of GetMyTopic.
            if(Base.isNull(key))
                sql = sql + "From DB_TOPIC Where ParentID=0 And Exists(Select * From DB_TOPIC T Where T.ParentID>0 And T.ParentID=DB_TOPIC.ID And UserID=@UserID) ";
            else
                sql = sql + "From DB_TOPIC Where ParentID=0 And Exists(Select * From DB_TOPIC T Where T.ParentID>0 And T.ParentID=DB_TOPIC.ID And UserID=@UserID) And ((Title Like @Like) Or Exists(Select * From DB_TOPIC_TAG Where TopicID=DB_TOPIC.ID And TagName=@Key)) ";
            sql = sql + "Order By " + order;

            OleDbParameter[] paras = Base.isNull(key)
                ? new OleDbParameter[]
                {
                    dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid)
                }
                : new OleDbParameter[]
                {
                    dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid),
                    dp.MakeInParam("@Like",         OleDbType.VarChar,  255,    "%" + key + "%"),
                    dp.MakeInParam("@Key",          OleDbType.VarChar,  255,    key)
                };
            dp.RunProc(sql ,paras ,out dr);
                        
            return dr;
        }
		/// <summary>
		/// Same paging walk; index 8 is RDate, so the date is stored in RDate and PDate stays
		/// unset.
		/// </summary>
		public TopicResults[] GetMyReply(int userid, string key, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetMyReply(userid, key, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(3));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].RDate         = Base.toDateTime(reader.GetValue(8));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(9));
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
        
        #region GetMyAttention 获取我有关注的主题列表[不缓存]
        /// <summary>
        /// Lists activity rows from DB_TOPIC_ATTENTION on topics that userid started, made by
        /// registered users (UserID&gt;0), within the date range, newest first.
        /// </summary>
        public OleDbDataReader GetMyAttention(int userid, DateTime sdate, DateTime tdate)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql = "Select TopicID, ";
            sql = sql + "(Select Title From DB_TOPIC Where ID=DB_TOPIC_ATTENTION.TopicID), ";
            sql = sql + "(Select Title_Html From DB_TOPIC Where ID=DB_TOPIC_ATTENTION.TopicID), ";
            sql = sql + "UserID, Nick, Type, Date ";
            // Both date bounds are strict, so a row stamped exactly at sdate is left out. The
            // Exists ties each activity to a top-level topic owned by userid.
            sql = sql + "From DB_TOPIC_ATTENTION Where UserID>0 And Exists(Select * From DB_TOPIC Where ParentID=0 And ID=DB_TOPIC_ATTENTION.TopicID And UserID=@UserID) And Date>@SDate And Date<@TDate ";
            sql = sql + "Order By Date Desc";

            // @TDate is tdate plus one day, so the whole end day is covered. Passing the same
            // midnight for both bounds returns rows after that midnight and before the next one.
            OleDbParameter[] paras = new OleDbParameter[]
            {									
                dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid),
                dp.MakeInParam("@SDate",        OleDbType.Date,     12,     sdate),
                dp.MakeInParam("@TDate",        OleDbType.Date,     12,     tdate.AddDays(1))
            };
            dp.RunProc(sql ,paras ,out dr);
            
            return dr;
        }
		/// <summary>
		/// Same paging walk over the activity rows.
		/// </summary>
		public TopicResults[] GetMyAttention(int userid, DateTime sdate, DateTime tdate, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetMyAttention(userid, sdate, tdate);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(3));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(4));
                    // State receives the activity Type, which is 2 for a row written by Judge, and
                    // PDate receives the activity Date.
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(6));
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion
        
        #region Summary 获取我的最新动态
        /// <summary>
        /// Returns up to length of the newest activity rows on topics owned by userid. It runs the
        /// same query as GetMyAttention without the date range and without paging, and it closes
        /// and disposes its resources itself.
        /// </summary>
        public TopicResults[] Summary(int userid, int length)
        {
            int i;
            string sql;
            // The buffer is sized to length to match the Top length written into the query.
            TopicResults[] tr = new TopicResults[length];
            DbProvider dp         = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {									
                dp.MakeInParam("@UserID",   OleDbType.Integer,  8,      userid)
            };
            
            // length is concatenated as an int, so only its digits enter the Top clause.
            sql = "Select Top " + length + " TopicID, ";
            sql = sql + "(Select Title From DB_TOPIC Where ID=DB_TOPIC_ATTENTION.TopicID), ";
            sql = sql + "(Select Title_Html From DB_TOPIC Where ID=DB_TOPIC_ATTENTION.TopicID), ";
            sql = sql + "UserID, Nick, Type, Date ";
            sql = sql + "From DB_TOPIC_ATTENTION Where UserID>0 And Exists(Select * From DB_TOPIC Where ParentID=0 And ID=DB_TOPIC_ATTENTION.TopicID And UserID=@UserID) ";
            sql = sql + "Order By Date Desc";

            dp.RunProc(sql ,paras,out dr);
            // i counts the rows read; after the loop it equals the number of filled slots.
            for(i=0;dr.Read();i++)
            {
                tr[i]               = new TopicResults();
                tr[i].ID            = Base.toInt(dr.GetValue(0));
                tr[i].Title         = Base.toString(dr.GetValue(1));
                tr[i].Title_Html    = Base.toString(dr.GetValue(2));
                tr[i].UserID        = Base.toInt(dr.GetValue(3));
                tr[i].Nick          = Base.toString(dr.GetValue(4));
                tr[i].State         = Base.toInt(dr.GetValue(5));
                tr[i].PDate         = Base.toDateTime(dr.GetValue(6));
            }
            dr.Close();
            dp.Dispose();
            
            // Both branches return an array of exactly i elements. When i reached length the whole
            // buffer is copied, otherwise only the i filled slots.
            if(i>=length)
            {
                TopicResults[] trs = new TopicResults[i];
                Array.Copy(tr, trs, length);
                return trs;
            }
            else
            {
                TopicResults[] trs = new TopicResults[i];
                Array.Copy(tr, trs, i);
                return trs;
            }
        }
        #endregion
        
		
		#region Detail 获取一个主题
        /// <summary>
        /// Loads one DB_TOPIC row, topic or reply, by ID into a Hashtable keyed by column name,
        /// plus Nick and Sort from subqueries. It returns null when the ID does not exist. Delete,
        /// Complaint and Recycle read Mini, Content and ParentID from it.
        /// </summary>
        public Hashtable Detail(int id)
		{
            string sql;
            Hashtable hs;
            DbProvider dp  = new DbProvider();
            OleDbDataReader dr;
            OleDbParameter[] paras = new OleDbParameter[1]
            {
                dp.MakeInParam("@ID",       OleDbType.Integer,  8,      id)
            };

            sql = "Select *, (Select Nick From DB_USER Where ID=DB_TOPIC.UserID) As Nick, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID) As Sort ";
            sql = sql + "From DB_TOPIC Where ID=@ID";
            
            dp.RunProc(sql ,paras ,out dr);
            // HasRows is checked before Read, so a missing ID gives null rather than an empty
            // table.
            if(dr.HasRows)
            {
                hs = new Hashtable();
                
                dr.Read();
                // Hashtable.Add throws on a duplicate key, so every column name in the result,
                // including the aliases Nick and Sort, has to be distinct.
                for(int i=0;i<dr.FieldCount;i++)
                    hs.Add(dr.GetName(i), dr.GetValue(i));
            }
            else
                hs = null;

            dr.Close();
            dp.Dispose();
            
            return hs;
		}
        #endregion
		
        #region LastID 获取最后发表的一个主题ID
        /// <summary>
        /// Returns the highest ID among the DB_TOPIC rows of userid; Post uses it to find the row
        /// it has just inserted. When the user has no rows, Max yields a database null, which is
        /// handed to Base.toInt.
        /// </summary>
        public int LastID(int userid)
        {
            int id = 0;
            DbProvider dp			= new DbProvider();
            OleDbParameter[] paras  = new OleDbParameter[]
            {									
                dp.MakeInParam("@UserID",       OleDbType.Integer,  8,      userid)
            };
            OleDbDataReader dr;
            
            dp.RunProc("Select Max(ID) From DB_TOPIC Where UserID=@UserID", paras, out dr);
            if(dr.Read()) id = Base.toInt(dr.GetValue(0));
            dr.Close();
            dp.Dispose();
            
            return id;
        }
        #endregion
        
        #region SetTag 设置主题的标签列表
        /// <summary>
        /// Replaces the tag set of topicid. It first undoes the counts and links of the old tags,
        /// then links each new tag and recounts, and finally stores the normalised list in
        /// DB_TOPIC.Tags. The return value is the row count of that last Update, so 0 means no
        /// topic row matched.
        /// </summary>
        public int SetTag(int topicid, int userid, string title, string tags)
		{
            string sql;
            DbProvider dp = new DbProvider();
            
            // The decrement has to run before the links are deleted, because the Exists finds the
            // old tags through those links; in the other order no count would drop.
            sql = "Update DB_TAG Set TCount=TCount-1 Where Exists(Select * From DB_TOPIC_TAG Where TopicID=" + topicid + " And TagID=DB_TAG.ID)";
            dp.RunProc(sql);
            
            // Removes every old link of the topic so the inserts below start from an empty set.
            sql = "Delete From DB_TOPIC_TAG Where TopicID=" + topicid + "";
            dp.RunProc(sql);
            
            // After trimming, spaces and full-width spaces become commas, so "a b" and "a,b" give
            // the same list. Repeated separators leave empty entries: "a  b" becomes "a,,b".
            string tagList = tags.Trim().Replace(" " ,",").Replace("　" ,",");
            string[] ts;
            
            ts = tagList.Split(Convert.ToChar(","));
            // Empty entries from repeated separators are skipped by this test.
            for(int i=0;i<ts.Length;i++)
                if(!Base.isNull(ts[i]))
                {
                    Tag tag = new Tag();
                    // Tag.Add receives the trimmed name and returns a tag ID; only a positive ID
                    // produces a link row.
                    int tagid = tag.Add(ts[i].Trim());
                    if(tagid>0)
                    {
                        // The tag name passes through Base.formatSql before binding, the same
                        // helper applied to the list stored in Tags below. The array follows the
                        // placeholder order of the Insert.
                        OleDbParameter[] paras = new OleDbParameter[]
                        {									
                            dp.MakeInParam("@TopicID",  OleDbType.Integer,   8,   topicid),
                            dp.MakeInParam("@TagID",    OleDbType.Integer,   8,   tagid),
                            dp.MakeInParam("@UserID",   OleDbType.Integer,   8,   userid),
                            dp.MakeInParam("@TagName",  OleDbType.VarChar,   255, Base.formatSql(ts[i].Trim())),
                            dp.MakeInParam("@Title",    OleDbType.VarChar,   255, title)
                        };
                        sql = "Insert Into DB_TOPIC_TAG ([TopicID],[TagID], [UserID], [TagName], [TopicName]) Values(@TopicID, @TagID, @UserID, @TagName, @Title)";
        	            dp.RunProc(sql, paras);
                    }
                }
            
            
            // The recount runs once after all inserts. Each DB_TAG row linked to the topic gains 1
            // even if the same name was listed twice, matching the single decrement per tag at the
            // start.
            sql = "Update DB_TAG Set [TCount]=TCount+1 Where Exists(Select * From DB_TOPIC_TAG Where TopicID=" + topicid + " And TagID=DB_TAG.ID)";
            dp.RunProc(sql);
            
            // Stores the comma form of the list. Input "x y" is stored as "x,y", and empty entries
            // from doubled separators stay in this text.
            sql = "Update DB_TOPIC Set [Tags]='" + Base.formatSql(tagList) + "' Where ID=" + topicid + "";
            int p = dp.RunProc(sql);
            dp.Dispose();
            
            return p;
        }
        #endregion
        
        #region isJust 是否发表过主题
        /// <summary>
        /// True when userid has any DB_TOPIC row, topic or reply, with PDate inside the last
        /// Config.topTimeSpan minutes.
        /// </summary>
        public bool isJust(int userid)
        {
			string sql;
            DbProvider dp 			        = new DbProvider();
            OleDbParameter[] paras          = new OleDbParameter[2];
            OleDbDataReader dr;
            // The window starts at now minus the span, so a span of 0 starts it at the current
            // moment and only rows stamped later would count.
            DateTime topTimeStart    = System.DateTime.Now.AddMinutes(-Config.topTimeSpan);
            bool yn;

            paras[0] = dp.MakeInParam("@PDate",  OleDbType.Date,     12,     topTimeStart);
            paras[1] = dp.MakeInParam("@UserID", OleDbType.Integer,              8,      userid);
            
            sql = "Select * From DB_TOPIC Where PDate>@PDate And UserID=@UserID";
            dp.RunProc(sql, paras, out dr);

            yn = dr.HasRows;

            dr.Close();
            dp.Dispose();

            return yn;
        }
        #endregion

        #region isJudge 是否已经顶过
        /// <summary>
        /// True when a judge row (Type 2) for topicid exists from today, made either by userid or
        /// from the current Base.sysIp. This limits judging to once per topic per day for each user
        /// or address.
        /// </summary>
        public bool isJudge(int topicid, int userid)
        {
			string sql;
            DbProvider dp 			        = new DbProvider();
            OleDbParameter[] paras          = new OleDbParameter[3];
            OleDbDataReader dr;
            DateTime topTimeStart   = System.DateTime.Now.AddMinutes(-Config.topTimeSpan);
            bool yn;

            paras[0] = dp.MakeInParam("@TopicID",  OleDbType.Integer,  8,      topicid);
            paras[1] = dp.MakeInParam("@UserID",   OleDbType.Integer,  8,      userid);
            paras[2] = dp.MakeInParam("@IP",       OleDbType.VarChar, 255,      Base.sysIp);
            
            // In Jet SQL Date() is today's date at midnight, so only rows from today match and a
            // row from an earlier day does not block another judge.
            sql = "Select * From DB_TOPIC_ATTENTION Where TopicID=@TopicID And (UserID=@UserID Or Ip=@IP) And Type=2 And Date>Date()";
            dp.RunProc(sql, paras, out dr);

            yn = dr.HasRows;

            dr.Close();
            dp.Dispose();

            return yn;
        }
        #endregion

        #region isAction 检查是否已经执行过某操作
        /// <summary>
        /// True when a DB_TOPIC_MANAGE row with the given Action exists for topicid from either
        /// userid, stored as ManageID, or the current IP. With Action 1 it tells whether this user
        /// or address has already complained about the topic.
        /// </summary>
        public bool isAction(int topicid, int userid, int action)
        {
			string sql;
            DbProvider dp 			= new DbProvider();
            OleDbParameter[] paras  = new OleDbParameter[4];
            OleDbDataReader dr;
            bool yn;

            paras[0] = dp.MakeInParam("@TopicID",  OleDbType.Integer,  8,      topicid);
            paras[1] = dp.MakeInParam("@Action",   OleDbType.Integer,  8,      action);
            paras[2] = dp.MakeInParam("@UserID",   OleDbType.Integer,  8,      userid);
            paras[3] = dp.MakeInParam("@IP",       OleDbType.VarChar, 255,      Base.sysIp);
            
            sql = "Select * From DB_TOPIC_MANAGE Where TopicID=@TopicID And [Action]=@Action And (ManageID=@UserID Or Ip=@IP)";
            dp.RunProc(sql, paras, out dr);

            yn = dr.HasRows;

            dr.Close();
            dp.Dispose();

            return yn;
        }
        #endregion

		#region Judge 顶一下
        /// <summary>
        /// Records a judge as a Type 2 activity row and raises JCount only if that insert affected
        /// a row. It does not look for an earlier judge itself; isJudge answers that question.
        /// </summary>
        public bool Judge(int topicid, int userid, string nick)
		{
			string sql;
			int i = 0;
            DbProvider dp 			= new DbProvider();
            OleDbParameter[] paras1 = new OleDbParameter[4];
            OleDbParameter[] paras2 = new OleDbParameter[1];
			
            // The array follows the placeholder order of the Insert: TopicID, UserID, Nick, IP.
            paras1[0] = dp.MakeInParam("@TopicID", OleDbType.Integer,  8,      topicid);
            paras1[1] = dp.MakeInParam("@UserID",  OleDbType.Integer,  8,      userid);
            paras1[2] = dp.MakeInParam("@Nick",    OleDbType.VarChar, 255,      nick);
            paras1[3] = dp.MakeInParam("@IP",      OleDbType.VarChar, 255,      Base.sysIp);
			
			// The literal Type 2 is the value that isJudge and the activity lists test for.
			sql = "Insert Into DB_TOPIC_ATTENTION (TopicID, UserID, Nick, Ip, Type) Values(@TopicID, @UserID, @Nick, @IP, 2)";
            i = dp.RunProc(sql, paras1);
	        
            // JCount is only incremented after a successful insert, keeping the counter in step
            // with the activity rows.
            if(i>0)
            {
				paras2[0] = dp.MakeInParam("@TopicID", OleDbType.Integer,  8,      topicid);
				sql = "Update DB_TOPIC Set [JCount]=[JCount]+1 Where ID=@TopicID";
				dp.RunProc(sql, paras2);
            }
			
			dp.Dispose();
            return i>0;
		}
        #endregion

        #region Post 发表新主题
        /// <summary>
        /// Inserts a new topic with State 0 when Config.topAuditing is set and State 1 otherwise.
        /// It then attaches tags, reruns the category and newest-topic queries into their XML files
        /// and recomputes the site totals. It returns true when the insert affected a row.
        /// </summary>
        public bool Post(int userid, string title, string content, bool ishtml, int sortid, int acount, string miniurl, int jlogin, int jvisit, string tags)
		{
            string sql;
            // Empty content is stored as an empty string; any other content passes through
            // Base.formatHtml first.
            string c1 = Base.isNull(content)?"":Base.formatHtml(content);
            int state = Config.topAuditing?0:1;
            // For HTML content every pair of spaces becomes a space followed by &nbsp;, so runs of
            // spaces survive rendering; four spaces become two such pairs.
            if(ishtml) c1 = c1.Replace("  "," &nbsp;");
            DbProvider dp = new DbProvider();
            // Title keeps the raw text and Title_Html stores it HTML-encoded. The array order
            // matches the column list of the Insert below.
            OleDbParameter[] paras = new OleDbParameter[]
            {
				dp.MakeInParam("@Title",	OleDbType.VarChar,   255,		title),
				dp.MakeInParam("@Title_Html",OleDbType.VarChar,   255,		HttpUtility.HtmlEncode(title)),
				dp.MakeInParam("@Content",	OleDbType.LongVarChar,   1024000,	c1),
				dp.MakeInParam("@UserID",	OleDbType.Integer,   8,			userid),
				dp.MakeInParam("@SortID",	OleDbType.Integer,   8,			sortid),
				dp.MakeInParam("@ACount",	OleDbType.Integer,   8,			acount),
				dp.MakeInParam("@JLogin",	OleDbType.Integer,   8,			jlogin),
				dp.MakeInParam("@JVisit",	OleDbType.Integer,   8,			jvisit),
				dp.MakeInParam("@Mini",	    OleDbType.VarChar, 255,		    miniurl),
				dp.MakeInParam("@State",   OleDbType.Integer,   8,			state),
				dp.MakeInParam("@IP",	    OleDbType.VarChar,  50,		    Base.sysIp)
            };
            int p;

            sql = "Insert Into DB_TOPIC ([Title], [Title_Html], [Content], [UserID], [SortID], [ACount], [JLogin], [JVisit], [Mini], [State], [Ip]) ";
            sql = sql + "Values(@Title, @Title_Html, @Content, @UserID, @SortID, @ACount, @JLogin, @JVisit, @Mini, @State, @IP)";
			p = dp.RunProc(sql, paras);

            if(p>0)
            {
                // The new ID is read as the highest ID for this user, so it has to be fetched
                // after the insert and before any further insert by the same user.
                int lastID = LastID(userid);
                if(!Base.isNull(tags)) SetTag(lastID, userid, title, tags);

				// Counts public topics per root category (ParentID=0 in DB_SORT) and routes the
				// result to sort_roots.xml, so a new public topic shows in those counts.
				sql = "Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/sort_roots.xml");

                // The cutoff is now minus 30 days, written as a Jet #...# literal in invariant
                // culture so the text does not depend on the server's locale. The query selects
                // the ten newest public topics of that period.
                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_news.xml");

                // Recomputes the DB_STAT totals now that a topic row has been added.
                Refrished();
            }

            dp.Dispose();
            return p>0;
        }
        #endregion

        #region Reply 回复指定主题
        /// <summary>
        /// Inserts a reply row whose ParentID is the topic, then raises the topic's RCount, stamps
        /// its RDate and reruns the hot and newest lists. It returns true when the insert affected
        /// a row.
        /// </summary>
        public bool Reply(int userid, int parentid, string title, string content, bool ishtml)
		{
            string sql;
            string c1 = Base.isNull(content)?"":Base.formatHtml(content);
            // Same double-space handling for HTML content as in Post.
            if(ishtml) c1 = c1.Replace("  "," &nbsp;");
            DbProvider dp = new DbProvider();
            OleDbParameter[] paras1 = new OleDbParameter[]
            {
				dp.MakeInParam("@Title",   OleDbType.VarChar,     255,     title),
				dp.MakeInParam("@Title_Html",OleDbType.VarChar,     255,     HttpUtility.HtmlEncode(title)),
                dp.MakeInParam("@Content",	OleDbType.LongVarChar, 1024000,		c1),
                dp.MakeInParam("@UserID",	OleDbType.Integer,   8,			userid),
				dp.MakeInParam("@ParentID",OleDbType.Integer,   8,			parentid)
            };
            // The parent update contains only @ParentID, so it gets its own array; reusing paras1
            // would bind @Title to that placeholder by position.
            OleDbParameter[] paras2 = new OleDbParameter[]
            {
				dp.MakeInParam("@ParentID",OleDbType.Integer,   8,			parentid)
            };
			int p;

            sql = "Insert Into DB_TOPIC ([Title], [Title_Html], [Content], [UserID], [ParentID]) Values(@Title, @Title_Html, @Content, @UserID, @ParentID)";
			p = dp.RunProc(sql, paras1);

            if(p>0)
            {
				// RDate is set with Now(); GetMyReply reads it back as the reply date.
				sql = "Update DB_TOPIC Set [RCount]=[RCount]+1, [RDate]=Now() Where ID=@ParentID";
				dp.RunProc(sql, paras2);

                // Hot list: the ten public topics from the last 90 days with the most replies,
                // rerun because RCount has just changed.
                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And State=1 And PDate>#" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# Order By RCount Desc, ID Desc";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_hots.xml");

                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_news.xml");

                // Recomputes totals, which include the count of replies posted today.
                Refrished();
            }

            dp.Dispose();
            return p>0;
        }
		#endregion

        #region Modify 修改主题或回复的主题
        /// <summary>
        /// Updates a topic or reply in place: title, styled title HTML, content and settings. It
        /// then replaces the tags when a list is given and reruns the hot and newest lists. Row
        /// counts do not change here, and Refrished is not called.
        /// </summary>
        public bool Modify
			(int id, 
	        string title, 
	        int bold,
	        string color,
	        string content, 
	        bool ishtml, 
	        int sortid, 
	        int acount, 
	        string miniurl, 
	        int jlogin,
	        int jvisit,
	        string tags)
        {
            string sql;
            // The raw title is encoded first; the font and bold tags are wrapped around the
            // encoded text afterwards, so they stay working markup.
            string titleHtml = HttpUtility.HtmlEncode(title);
            string c1 = Base.isNull(content)?"":Base.formatHtml(content);
            if(ishtml) c1 = c1.Replace("  "," &nbsp;");
            // Builds the opening and closing tags. With color "red" and bold 1 the result is <font
            // color="red"><b>title</b></font>; with no color and bold 1 it is <b>title</b>; with
            // neither it is the encoded title alone.
            string b  = "<font";
            string f  = "</font>";
            if(!Base.isNull(color)) b = b + " color=\"" + HttpUtility.HtmlEncode(color) + "\"";
            b = b + ">";
            // A bare <font> with no attribute means no color was given, so both font tags are
            // dropped.
            if(b=="<font>")
            {
                b  = "";
                f  = "";
            }
            if(bold>0)
            {
                b = b + "<b>";
                // The closing </b> is placed before </font> so the two tags nest.
                f = "</b>" + f;
            }
            titleHtml = b + titleHtml + f;
            DbProvider dp = new DbProvider();
            // The array order follows the Set list of the Update, with @ID last for the Where
            // clause.
            OleDbParameter[] paras = new OleDbParameter[]
            {
				dp.MakeInParam("@Title",   OleDbType.VarChar,      255,     title), 
				dp.MakeInParam("@Bold",    OleDbType.Integer,       8,     bold), 
				dp.MakeInParam("@Color",   OleDbType.VarChar,      255,     color), 
				dp.MakeInParam("@Title_Html",OleDbType.VarChar,      255,     titleHtml), 
				dp.MakeInParam("@Content", OleDbType.LongVarChar,  1024000,     c1), 
				dp.MakeInParam("@SortID",  OleDbType.Integer,       8,     sortid), 
				dp.MakeInParam("@ACount",  OleDbType.Integer,       8,     acount), 
				dp.MakeInParam("@JLogin",  OleDbType.Integer,       8,     jlogin), 
				dp.MakeInParam("@JVisit",  OleDbType.Integer,       8,     jvisit), 
				dp.MakeInParam("@Mini",    OleDbType.VarChar,      255,   miniurl), 
				dp.MakeInParam("@ID",      OleDbType.Integer,       8,     id)
            };
            int p;

            sql = "Update DB_TOPIC Set [Title]=@Title, [Bold]=@Bold, [Color]=@Color, [Title_Html]=@Title_Html, ";
            sql = sql + "[Content]=@Content, [SortID]=@SortID, [ACount]=@ACount, [JLogin]=@JLogin, [JVisit]=@JVisit, [Mini]=@Mini ";
            sql = sql + "Where ID=@ID";
            p = dp.RunProc(sql ,paras);
            if(p>0)
            {
                // Tags are only replaced when a non-empty list is given, so an empty argument
                // keeps the current tags. The tagging user is the session ID, not the topic's
                // author.
                if(!Base.isNull(tags)) SetTag(id, Base.toInt(Base.getSession("ID")), title, tags);
                
                // Reruns the hot list, since the topic's title or state fields shown there may
                // have changed.
                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And State=1 And PDate>#" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# Order By RCount Desc, ID Desc";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_hots.xml");

                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_news.xml");

                dp.Dispose();
                return true;
            }
            else
            {
                dp.Dispose();
                return false;
            }
        }
		#endregion

        #region Delete 批量彻底删除多个主题
        /// <summary>
        /// Permanently removes the listed topics together with their replies and their manage, tag
        /// and activity rows. It then reruns the category, newest and hot lists and recomputes
        /// totals. It returns the number of DB_TOPIC rows deleted.
        /// </summary>
        public int Delete(string ids)
		{
            int i = 0;
            string sql;
            DbProvider dp = new DbProvider();
            // formatIds keeps only digits and commas, so the list can be placed into the In
            // clauses as text.
            ids = formatIds(ids);
            
            // The ParentID>0 guard stops an ID of 0 in the list from matching every top-level
            // topic through ParentID In (...).
            sql = "Delete From DB_TOPIC Where ID In (" + ids 
                + ") Or (ParentID In (" + ids + ") And ParentID>0) ";
            i = dp.RunProc(sql);
            
            // Dependent rows and cached lists are only touched when at least one DB_TOPIC row was
            // deleted.
            if(i>0)
            {
                // Manage rows also store the ParentID of the item, so records for replies of the
                // listed topics are removed along with the topics' own records.
                sql = "Delete From DB_TOPIC_MANAGE Where TopicID In (" + ids 
                    + ") Or ParentID In (" + ids + ")";
                dp.RunProc(sql);

                sql = "Delete From DB_TOPIC_TAG Where TopicID In (" + ids + ")";
                dp.RunProc(sql);
                
                sql = "Delete From DB_TOPIC_ATTENTION Where TopicID In (" + ids + ")";
                dp.RunProc(sql);

                sql = "Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/sort_roots.xml");
                
                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_news.xml");

                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By RCount Desc, ID Desc";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_hots.xml");

                // Recomputes totals after topics and replies were removed.
                Refrished();
            }
            
            dp.Dispose();
            return i;
        }
        #endregion
        
        #region Delete 删除一个主题[回收站]
        /// <summary>
        /// Moves one topic or reply to the recycle bin. It copies the current row into
        /// DB_TOPIC_MANAGE with Action 0, overwrites the live content with the given text, clears
        /// Mini and drops pending complaints. It returns false when the ID is unknown or the item
        /// is already in the recycle bin.
        /// </summary>
        public bool Delete(int topicid, string content, string remark)
        {
            string sql;
            // The remark stored with the record falls back to the replacement content when no
            // remark is given. Both pass through Base.formatSql because they are placed into the
            // SQL as quoted text.
            string r1       = Base.isNull(remark) ? Base.formatSql(content) : Base.formatSql(remark);
            Hashtable hs    = Detail(topicid);
            if(hs==null) return false;

            DbProvider dp = new DbProvider();
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Mini",     OleDbType.VarChar,  255,    Base.toString(hs["Mini"]))
            };
            
            sql = "Insert Into DB_TOPIC_MANAGE ";
            sql = sql + "(ParentID, TopicID, ManageID, [Action], Content, Remark, Ip, Mini) ";
            // The Insert ... Select copies ParentID, ID and Content from the live row, so the
            // original content is kept before the Update below overwrites it. The session ID is
            // written as ManageID.
            sql = sql + "Select ParentID, ID, " + Base.getSession("ID") + ", 0, Content, ";
            sql = sql + "'" + r1 + "', '" + Base.sysIp + "', ";
            // When there is no Mini value the literal null is written and no placeholder appears,
            // so the parameterless RunProc is chosen below; otherwise @Mini is bound.
            sql = sql + (Base.isNull(hs["Mini"])==true?"null":"@Mini") + " ";
            // The Not Exists makes a second recycle of the same ID insert nothing, so i is 0 and
            // the content is left alone.
            sql = sql + "From DB_TOPIC Where ID=" + topicid + " And Not Exists(Select * From DB_TOPIC_MANAGE Where Action=0 And TopicID=" + topicid + ")";
            int i = Base.isNull(hs["Mini"]) ? dp.RunProc(sql) : dp.RunProc(sql, paras);

            // The overwrite runs only after the snapshot row exists, which keeps the original
            // content available to Unrecycle.
            if(i>0)
            {
                sql = "Update DB_TOPIC Set Content='" + Base.formatSql(content) + "', Mini=null Where ID=" + topicid;
                dp.RunProc(sql);

                // Complaint records (Action 1) on the item are removed now that it sits in the
                // recycle bin.
                sql = "Delete From DB_TOPIC_MANAGE Where Action=1 And TopicID=" + topicid + "";
                dp.RunProc(sql);
            }

            dp.Dispose();
            return i>0;
        }
        #endregion

        #region Complaint 举报一个主题
        /// <summary>
        /// Adds a complaint record (Action 1) holding a copy of the current content, the remark,
        /// the session user and the IP. It inserts on every call; isAction(topicid, userid, 1)
        /// reports an existing one. It returns false for an unknown ID.
        /// </summary>
        public bool Complaint(int topicid, string remark)
        {
            string sql;
            string r1       = Base.formatSql(remark);
            Hashtable hs    = Detail(topicid);
            if(hs==null) return false;
            
            DbProvider dp = new DbProvider();
            // Content is bound as a long-text parameter rather than placed into the text, because
            // it is copied from the row.
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Content",  OleDbType.LongVarChar,  1024000,    Base.toString(hs["Content"]))
            };
            
            sql = "Insert Into DB_TOPIC_MANAGE ";
            sql = sql + "(ParentID, TopicID, ManageID, [Action], Content, Remark, Ip) ";
            // ParentID comes from the Detail row, so a complaint on a reply carries its topic's
            // ID. The session ID is converted with Base.toInt before being written.
            sql = sql + "Values(" + hs["ParentID"] + ", " + topicid + ", " + Base.toInt(Base.getSession("ID")) + ", 1, @Content, '" + r1 + "', '" + Base.sysIp + "')";
            int i = dp.RunProc(sql, paras);

            dp.Dispose();
            return i>0;
        }
        #endregion
        
        #region Public 将多个主题更改成公开状态
        /// <summary>
        /// Sets State 1 on the listed IDs. If any row changed, it reruns category counts and newest
        /// topics, both of which only count State 1 topics. It returns the number of rows updated.
        /// </summary>
        public int Public(string ids)
		{
            int i = 0;
            string sql;
            DbProvider dp = new DbProvider();
            
            sql = "Update DB_TOPIC Set State=1 Where ID In (" + formatIds(ids) + ") ";
            
            i = dp.RunProc(sql);
            
            if(i>0)
            {
                sql = "Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/sort_roots.xml");
                
                sql = "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
                dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/topic_news.xml");
            }
            
            dp.Dispose();
            return i;
        }
        #endregion

		#region Setop 批量设置固顶
		/// <summary>
		/// Sets Top to 1 on the listed IDs, so the GetPublics and GetReadys lists put them first.
		/// It returns the rows updated and reruns no cached lists.
		/// </summary>
		public int Setop(string ids)
		{
			int i = 0;
			string sql;
            DbProvider dp = new DbProvider();
            
            sql = "Update DB_TOPIC Set [Top]=1 Where ID In (" + formatIds(ids) + ") ";
            i = dp.RunProc(sql);
            
            dp.Dispose();
            return i;
		}
		#endregion
        
        #region Unsetop 批量解除固顶
        /// <summary>
        /// Clears Top on the listed IDs, the reverse of Setop.
        /// </summary>
        public int Unsetop(string ids)
        {
			int i = 0;
			string sql;
            DbProvider dp = new DbProvider();
            
            sql = "Update DB_TOPIC Set [Top]=0 Where ID In (" + formatIds(ids) + ") ";
            i = dp.RunProc(sql);
            
            dp.Dispose();
            return i;
        }
        #endregion
		
        #region Recycle 回收一个主题[管理操作]
        /// <summary>
        /// Administrator form of the recycle step. It copies the row into the recycle bin with the
        /// remark of an existing complaint, replaces the content with a fixed grey notice and
        /// clears complaints. It returns false for an unknown ID or one already recycled.
        /// </summary>
        public bool Recycle(int id)
        {
            string sql;
            Hashtable hs = Detail(id);
            if(hs==null) return false;
              
            DbProvider dp = new DbProvider();
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Mini",     OleDbType.VarChar,  255,    Base.toString(hs["Mini"]))
            };
            
            sql = "Insert Into DB_TOPIC_MANAGE ";
            sql = sql + "(ParentID, TopicID, ManageID, [Action], Content, Remark, Ip, Mini) ";
            sql = sql + "Select ParentID, ID, " + Base.getSession("ID") + ", 0, Content, ";
            // Takes the remark from the complaint record (Action 1) for this ID, so the reason
            // given in the complaint stays with the recycle record; with no complaint the subquery
            // yields null.
            sql = sql + "(Select Remark From DB_TOPIC_MANAGE Where Action=1 And TopicID=" + id + "), '" + Base.sysIp + "', ";
            sql = sql + (Base.isNull(hs["Mini"])==true?"null":"@Mini") + " ";
            sql = sql + "From DB_TOPIC Where ID=" + id + " And Not Exists(Select * From DB_TOPIC_MANAGE Where Action=0 And TopicID=" + id + ")";
            // As in Delete, @Mini is only bound when the SQL contains the placeholder.
            int i = Base.isNull(hs["Mini"]) ? dp.RunProc(sql) : dp.RunProc(sql, paras);

            if(i>0)
            {
                // The notice is fixed text in grey; the real content remains in the manage row for
                // Unrecycle.
                sql = "Update DB_TOPIC Set Content='<font color=\"#969696\"> ===== 此主题已被[管理员]删除 ===== </font>', Mini=null Where ID=" + id;
                dp.RunProc(sql);

                // Complaint rows are removed only after the Insert above has read the remark from
                // them.
                sql = "Delete From DB_TOPIC_MANAGE Where Action=1 And TopicID=" + id + "";
                dp.RunProc(sql);
            }

            dp.Dispose();
            return i>0;
        }
        #endregion
        
        #region Uncomplaint 取消对此主题的举报
        /// <summary>
        /// Removes every complaint record for id and returns true when at least one was removed.
        /// </summary>
        public bool Uncomplaint(int id)
        {
            string sql;
              
            DbProvider dp = new DbProvider();
            
            sql = "Delete From DB_TOPIC_MANAGE Where Action=1 And TopicID=" + id + "";
            int i = dp.RunProc(sql);
            dp.Dispose();
            
            return i>0;
        }
        #endregion
        
        #region Unrecycle 从回收站中恢复被删除的主题
        /// <summary>
        /// Restores Content and Mini from the recycle record (Action 0), then deletes every manage
        /// row for id, complaints included. It returns false when id has no recycle record.
        /// </summary>
        public bool Unrecycle(int id)
        {
            string sql;
              
            DbProvider dp = new DbProvider();
            sql = "Select * From DB_TOPIC_MANAGE Where Action=0 And TopicID=" + id + "";
            OleDbDataReader dr;
            dp.RunProc(sql, out dr);

            if(dr.Read())
            {
                // The row is copied into a Hashtable so the reader can be closed before the Update
                // runs on the same provider.
                Hashtable hs = new Hashtable();
                for(int i=0;i<dr.FieldCount;i++)
                    hs.Add(dr.GetName(i), dr.GetValue(i));

                dr.Close();
                OleDbParameter[] paras = new OleDbParameter[]
                {
                    dp.MakeInParam("@Content",  OleDbType.LongVarChar,  1024000,    Base.toString(hs["Content"])),
                    dp.MakeInParam("@Mini",     OleDbType.VarChar,      255,        Base.toString(hs["Mini"]))
                };
                sql = "Update DB_TOPIC Set Content=@Content, Mini=@Mini Where ID=" + id + "";
                dp.RunProc(sql, paras);

                // Deletes all manage rows of the ID: the recycle record just used and any
                // complaints.
                sql = "Delete From DB_TOPIC_MANAGE Where TopicID=" + id + "";
                dp.RunProc(sql);
                dp.Dispose();
                return true;
            }
            else
            {
                dr.Close();
                dp.Dispose();
                return false;
            }
        }
        #endregion
        
        #region Visit 访客数量增加1
        /// <summary>
        /// Raises VCount by one in a single Update; the increment happens in the database, so no
        /// read of the old value is needed.
        /// </summary>
        public void Visit(int id)
        {
            int i = 0;
            DbProvider dp = new DbProvider();
	        OleDbParameter[] paras = new OleDbParameter[]
	        {									
                dp.MakeInParam("@ID",		OleDbType.Integer,  8,		id)
            };

            i = dp.RunProc("Update DB_TOPIC Set VCount=VCount+1 Where ID=@ID", paras);
            dp.Dispose();
        }
        #endregion

        #region Refrished 刷新统计信息
        /// <summary>
        /// Recomputes seven totals in one query and writes them into DB_STAT. If that Update
        /// affects a row, the stats row is routed to stat_site.xml; otherwise Site.Refrished_Stat
        /// is called.
        /// </summary>
        public void Refrished()
        {
            string sql;
            DbProvider dp = new DbProvider();
            OleDbDataReader dr;
            
            // The outer Count(*) gives all DB_TOPIC rows. The subqueries give topics, replies,
            // public topics, waiting topics (State 0), public topics posted today and replies
            // posted today. Being aggregates, the query returns a row even on an empty table.
            sql =  "Select ";
            sql += "Count(*), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID=0), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID>0), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID=0 And State=1), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID=0 And State=0), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID=0 And PDate>Date() And State=1), ";
            sql += "(Select Count(*) From DB_TOPIC Where ParentID>0 And PDate>Date()) ";
            sql += "From DB_TOPIC ";
            
            dp.RunProc(sql ,out dr);
           
            if(dr.Read())
            {
                // Values are read into parameters before dr.Close, because the reader cannot be
                // read after closing and is closed before the Update runs.
                OleDbParameter[] paras = new OleDbParameter[]
                {
					dp.MakeInParam("@All",				OleDbType.Integer,8,		Base.toInt(dr.GetValue(0))),
					dp.MakeInParam("@Topics",			OleDbType.Integer,8,		Base.toInt(dr.GetValue(1))),
					dp.MakeInParam("@Replys",			OleDbType.Integer,8,		Base.toInt(dr.GetValue(2))),
					dp.MakeInParam("@Topics_Public",	OleDbType.Integer,8,		Base.toInt(dr.GetValue(3))),
					dp.MakeInParam("@Topics_Ready",		OleDbType.Integer,8,		Base.toInt(dr.GetValue(4))),
					dp.MakeInParam("@Today_Topics",		OleDbType.Integer,8,		Base.toInt(dr.GetValue(5))),
					dp.MakeInParam("@Today_Replys",		OleDbType.Integer,8,		Base.toInt(dr.GetValue(6)))
                };
                dr.Close();
                
                // The Update has no Where clause, so it sets every DB_STAT row.
                sql = "Update DB_STAT Set [All]=@All, [Topics]=@Topics, [Replys]=@Replys, [Topics_Public]=@Topics_Public, [Topics_Ready]=@Topics_Ready, [Today_Topics]=@Today_Topics, [Today_Replys]=@Today_Replys";
                int p = dp.RunProc(sql ,paras);
                
                // A p of 0 means DB_STAT had no row to update, and that case is handed to
                // Site.Refrished_Stat.
                if(p>0)
                {
                    sql = "Select * From DB_STAT";
                    dp.RunProc(sql, Base.sysLocal + "/resource/includes/xmls/stat_site.xml");
                }
                else
                {
					Site s = new Site();
					s.Refrished_Stat();
                }
            }
            else
                dr.Close();
            
            dp.Dispose();
        }
        #endregion
		
		#region GetDzh 获取【大哲汇】的主题列表[不缓存]
        /// <summary>
        /// Returns an open reader over the public topics selected by Base.getTopicSql(1), with full
        /// columns including Content, Tags and Mini, ordered only by the caller's clause. The same
        /// 17-column layout is used by GetDate, GetTag, GetSort, GetUser and GetSearch.
        /// </summary>
        public OleDbDataReader GetDzh(string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql ,out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk; indexes 0 to 16 follow that layout, with 15 the category name and 16
		/// the nick.
		/// </summary>
		public TopicResults[] GetDzh(string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetDzh(order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Skips startRow-1 rows here and one more below when startRow is above 1.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

		#region GetCalendar 获取固定月份多少个主题[日历用]
		/// <summary>
		/// Counts public topics per day for the month starting at Date. It returns a Hashtable from
		/// the short date string of each day to that day's count, and days without topics have no
		/// entry.
		/// </summary>
		public Hashtable GetCalendar(DateTime Date)
		{
			string sql;
			Hashtable hs      = new Hashtable();
            DbProvider dp     = new DbProvider();
            OleDbDataReader dr= null;
			
			// DateValue drops the time of day so rows group by date; Top 31 covers the longest
			// month.
			sql =  "Select Top 31 DateValue(PDate), Count(*) ";
			sql += "From DB_TOPIC Where ParentID=0 And State=1 ";
			// Both bounds are exclusive: PDate must lie after midnight of Date and before midnight
			// of the same day one month later. Passing the first of a month therefore covers that
			// month, except a topic stamped exactly at its opening midnight.
			sql += "And PDate>#" +	Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) 
				+  "# And PDate<#" + Date.AddMonths(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) 
				+  "# ";
			sql += "Group By DateValue(PDate) Order By DateValue(PDate) ";
			
			dp.RunProc(sql,out dr);
			while(dr.Read())
			{
				DateTime d = Base.toDateTime(dr.GetValue(0));
				// Keys come from ToShortDateString, which follows the current culture, so a lookup
				// must build its keys the same way. Grouping already makes each day unique; the
				// ContainsKey branch only overwrites if two groups format to the same text.
				if(hs.ContainsKey(d.ToShortDateString()))
					hs[d.ToShortDateString()]	= dr.GetValue(1);
				else
					hs.Add(d.ToShortDateString(), dr.GetValue(1));
			}
			dr.Close();
			dp.Dispose();
			
			return hs;
		}
        #endregion

		#region GetDate 获取指定日期的主题列表[不缓存]
        /// <summary>
        /// Lists public topics posted on the given day. The date string is converted by
        /// Base.toDateTime and compared with DateValue(PDate), so the time of day in PDate is
        /// ignored.
        /// </summary>
        public OleDbDataReader GetDate(string date, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Date",         OleDbType.Date,     12,     Base.toDateTime(date))
            };
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 And DateValue(PDate)=@Date ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql ,paras ,out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk over the 17-column layout.
		/// </summary>
		public TopicResults[] GetDate(string date, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetDate(date, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Skips startRow-1 rows here and one more below when startRow is above 1.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

        #region GetTag 获取带有指定标签的主题列表[不缓存]
        /// <summary>
        /// Lists public topics linked to a tag by its exact name in DB_TOPIC_TAG, the link rows
        /// SetTag writes.
        /// </summary>
        public OleDbDataReader GetTag(string tag, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Tag",       OleDbType.VarChar,  255,       tag)
            };
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 And Exists(Select * From DB_TOPIC_TAG Where TopicID=DB_TOPIC.ID And TagName=@Tag) ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql, paras, out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk over the 17-column layout.
		/// </summary>
		public TopicResults[] GetTag(string tag, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetTag(tag, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Skip and count exactly as in GetPublics.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

		#region GetSort 获取指定栏目的主题列表[不缓存]
        /// <summary>
        /// Lists public topics of one category by SortID; only equality is tested, so topics in
        /// child categories are not included.
        /// </summary>
        public OleDbDataReader GetSort(int sortid, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@SortID",       OleDbType.Integer,  8,       sortid)
            };
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 And SortID=@SortID ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql, paras, out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk over the 17-column layout.
		/// </summary>
		public TopicResults[] GetSort(int sortid, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetSort(sortid, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

	    #region GetUser 获取指定成员发表的主题列表[不缓存]
        /// <summary>
        /// Public topics started by userid. It differs from GetMyTopic by applying
        /// Base.getTopicSql(1), returning the full column layout and using only the caller's order.
        /// </summary>
        public OleDbDataReader GetUser(int userid, string order)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@UserID",       OleDbType.Integer,  8,       userid)
            };
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 And UserID=@UserID ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql, paras, out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk over the 17-column layout.
		/// </summary>
		public TopicResults[] GetUser(int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetUser(userid, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

	    #region GetSearch 搜索主题[不缓存]
        /// <summary>
        /// Searches public topics whose Title or Content contains the words of key in the given
        /// order. Spaces become commas and then % wildcards, so "red car" gives the pattern
        /// %red%car%.
        /// </summary>
        public OleDbDataReader GetSearch(string key, string order)
        {
            string sql;
            // Base.toString(key, "") supplies the fallback for a null key. An empty key yields the
            // pattern %%, which matches every non-null title or content.
            string k        = Base.toString(key, "").Trim().Replace(" ", ",");
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            OleDbParameter[] paras = new OleDbParameter[]
            {
                dp.MakeInParam("@Title",        OleDbType.VarChar,  255,    "%" + k.Replace(",", "%") + "%"),
                dp.MakeInParam("@Content",      OleDbType.VarChar,  255,    "%" + k.Replace(",", "%") + "%")
            };
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, State, PDate, Top, Tags, Mini, ";
            sql = sql + "(Select Name From DB_SORT Where ID=DB_TOPIC.SortID), ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=0 And (Title Like @Title Or Content Like @Content) ";
            sql = sql + Base.getTopicSql(1);
            sql = sql + "Order By " + order;

            dp.RunProc(sql, paras, out dr);
            return dr;
        }
		/// <summary>
		/// Pages like the other lists, and also builds a short Summary and highlights each search
		/// word in Title_Html and Summary.
		/// </summary>
		public TopicResults[] GetSearch(string key, string order, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetSearch(key, order);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;
            // Rebuilds the word list the same way as the reader overload, so the highlighting uses
            // the words that were searched for.
            string k                        = Base.toString(key, "").Trim().Replace(" ", ",");
            string[] ks;
            ks = k.Split(Convert.ToChar(","));

            // The skip counter is named m because k already holds the keyword string.
            for(int m=0;m<(startRow-1);m++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].State         = Base.toInt(reader.GetValue(10));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(11));
                    TopicResultsList[i].isTop         = Base.toInt(reader.GetValue(12));
                    TopicResultsList[i].Tags          = Base.toString(reader.GetValue(13));
                    TopicResultsList[i].Mini          = Base.toString(reader.GetValue(14));
                    TopicResultsList[i].Sort          = Base.toString(reader.GetValue(15));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(16));
                    // Summary is the content converted by Base.formatText and then shortened by
                    // Base.getSubString with 220 as the length argument.
                    TopicResultsList[i].Summary       = Base.getSubString(Base.formatText(TopicResultsList[i].Content), 220);

                    for(int m=0;m<ks.Length;m++)
                    {
                        // Doubled spaces in key leave empty words, for example "a  b" splits into
                        // "a", "" and "b"; String.Replace throws on an empty search string, so
                        // these are skipped.
                        if(ks[m].Length==0) continue;
                        // Wraps each occurrence of the word in red bold markup. String.Replace
                        // compares case-sensitively, so only exact-case occurrences are wrapped.
                        TopicResultsList[i].Title_Html    = TopicResultsList[i].Title_Html.Replace(ks[m],"<font color=#ff0000><b>" + ks[m] + "</b></font>");
                        TopicResultsList[i].Summary       = TopicResultsList[i].Summary.Replace(ks[m],"<font color=#ff0000><b>" + ks[m] + "</b></font>");
                    }
                    
                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

	    #region GetReply 获取指定主题的回复列表[不缓存]
        /// <summary>
        /// Lists every row whose ParentID is topicid, that is, the replies, oldest first. No state
        /// filter is applied and the topic row itself is not included.
        /// </summary>
        public OleDbDataReader GetReply(int topicid)
        {
            string sql;
            DbProvider dp   = new DbProvider();
            OleDbDataReader dr = null;
            
            sql =       "Select ID, Title, Title_Html, Content, UserID, SortID, VCount, RCount, JCount, ACount, PDate, ";
            sql = sql + "(Select Nick From DB_USER Where ID=DB_TOPIC.UserID) ";
            sql = sql + "From DB_TOPIC Where ParentID=" + topicid + " Order By PDate Asc";

            dp.RunProc(sql, out dr);
            return dr;
        }
		/// <summary>
		/// Same paging walk; 12 columns with PDate at 10 and nick at 11, and no State, Top, Tags or
		/// Mini.
		/// </summary>
		public TopicResults[] GetReply(int topicid, int currentPage, int pageSize, ref int numResults)
		{
            numResults	                    = 0;
            OleDbDataReader reader          = GetReply(topicid);
            TopicResults[] TopicResultsList = new TopicResults[pageSize];
            int startRow                    = (currentPage - 1)*pageSize;
            int i                           = 0;

            if(startRow<=0) startRow        = 1;

            // Skip and count exactly as in GetPublics.
            for(int k=0;k<(startRow-1);k++) { if(reader.Read()) numResults = numResults + 1; }
            
            if(startRow>1)
            {
                if(reader.Read())
                    numResults = numResults + 1;
            }
            
            while(reader.Read())
            {
                if(i<pageSize)
                {
                    TopicResultsList[i]               = new TopicResults();
                    TopicResultsList[i].ID            = Base.toInt(reader.GetValue(0));
                    TopicResultsList[i].Title         = Base.toString(reader.GetValue(1));
                    TopicResultsList[i].Title_Html    = Base.toString(reader.GetValue(2));
                    TopicResultsList[i].Content       = Base.toString(reader.GetValue(3));
                    TopicResultsList[i].UserID        = Base.toInt(reader.GetValue(4));
                    TopicResultsList[i].SortID        = Base.toInt(reader.GetValue(5));
                    TopicResultsList[i].VCount        = Base.toInt(reader.GetValue(6));
                    TopicResultsList[i].RCount        = Base.toInt(reader.GetValue(7));
                    TopicResultsList[i].JCount        = Base.toInt(reader.GetValue(8));
                    TopicResultsList[i].ACount        = Base.toInt(reader.GetValue(9));
                    TopicResultsList[i].PDate         = Base.toDateTime(reader.GetValue(10));
                    TopicResultsList[i].Nick          = Base.toString(reader.GetValue(11));

                    i++;
                }
                numResults = numResults + 1;
            }
            reader.Close();

            if(i==pageSize)
                return TopicResultsList;
            else
            {
                TopicResults[] tr	= new TopicResults[i];
                Array.Copy(TopicResultsList, tr, i);
                return tr;
            }
		}
        #endregion

		#endregion

        #region formatIds 只保留数字和逗号的编号列表
        /// <summary>
        /// Reduces an ID list to digits and commas so it can be placed inside In (...): "3, 15"
        /// becomes "3,15", and null becomes an empty string.
        /// </summary>
        private static string formatIds(string ids)
        {
            if(ids==null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach(char ch in ids)
                if((ch>='0' && ch<='9') || ch==',') sb.Append(ch);
            return sb.ToString();
        }
        #endregion
	}
}
