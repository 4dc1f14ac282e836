/*
 * Handles member invitations, which are stored as DB_USER rows linked to the inviter through
 * InviteID and identified by a generated Code. Post sends invitation mails, creates or updates
 * those rows and logs each attempt in DB_LOG_MAIL. The History overloads list an inviter's
 * invitees; the paged one reads through the reader the other returns and then closes it. Exists
 * and Validate check an email and code pair, and Validate also requires that the invitee has not
 * yet registered. SafeOrder filters the caller's sort text before it is appended to a query.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace Obnomex.Components.Data
{
    /// <summary>
    /// 邀请系统数据访问类
    /// </summary>
    public class Invite
    {
        public Invite() {}

        /// <summary>
        /// 排序语句只允许字段名、逗号与空格
        /// </summary>
        private static string SafeOrder(string order)
        {
            // The sort text is appended to the SQL, not bound, so only word characters,
            // whitespace, commas, square brackets and dots are accepted; anything else, or null,
            // falls back to ID. Example: 'First Desc, ID' passes, while 'ID)' has a parenthesis
            // and becomes 'ID'.
            if (order == null || !Regex.IsMatch(order, @"^[\w\s,\[\]\.]+$"))
                return "ID";
            return order;
        }

        /// <summary>
        /// 取邀请记录
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="userid">会员ID</param>
        /// <param name="order">排序</param>
        /// <returns>OleDbDataReader数据集</returns>
        public OleDbDataReader History(string key, int userid, string order)
        {
            string strSQL;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr=null;
            strSQL = "Select ID, Email, Member, Nick, First, Mood, Code From DB_USER ";
            // An empty key lists every invitee of userid; otherwise only rows whose Email or Nick
            // equals the key exactly are listed.
            if (Base.isNull(key))
            {
                strSQL += "Where InviteID=@UserID Order By "+SafeOrder(order);
                OleDbParameter[] parms = 
				{
					dbc.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
				};
                dbc.RunProc(strSQL, parms, out dr);
            }
            else
            {
                strSQL += "Where InviteID=@UserID And (Email=@Key Or Nick=@Key) Order By "+SafeOrder(order);
                OleDbParameter[] parms = 
				{
					dbc.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
					dbc.MakeInParam("@Key", OleDbType.VarChar, 255, key)
				};
                dbc.RunProc(strSQL, parms, out dr);
            }
            // The reader is returned open and the caller must close it; the paged overload does
            // so.
            return dr;
        }

        /// <summary>
        /// 取邀请记录
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="userid">会员ID</param>
        /// <param name="order">排序</param>
        /// <param name="currentPage">当前页数</param>
        /// <param name="pageSize">当前页面最大记录数</param>
        /// <param name="numResults">记录总数</param>
        /// <returns>UserResults[]邀请记录数组</returns>
        public UserResults[] History(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
        {
            numResults = 0;
            OleDbDataReader dr = this.History(key, userid, order);
            UserResults[] users = new UserResults[pageSize];
            int sum = 0;
            // Rows before the page are skipped by reading them: iStart-1 reads in the loop, plus
            // one more when iStart exceeds 1, which makes (currentPage-1)*pageSize rows. Page 1,
            // or any page below 1, clamps iStart to 1 and skips nothing.
            int iStart = (currentPage - 1) * pageSize;
            if (iStart <= 0)
                iStart = 1;
            for (int i = 0; i < iStart - 1; i++)
            {
                if (dr.Read())
                    numResults++;
            }
            if (iStart > 1)
            {
                if (dr.Read())
                    numResults++;
            }
            // Reading continues past the page so that numResults ends as the total row count.
            // Example: with 25 rows, page 3 and size 10, 20 rows are skipped and 5 are copied;
            // numResults is 25 and a five-element array is returned.
            for (;dr.Read();numResults++)
            {
                if (sum < pageSize)
                {
                    users[sum] = new UserResults();
                    users[sum].ID = Base.toInt(dr.GetValue(0));
                    users[sum].Email = Base.toString(dr.GetValue(1));
                    users[sum].Member = Base.toString(dr.GetValue(2));
                    users[sum].Nick = Base.toString(dr.GetValue(3));
                    users[sum].First = Base.toDateTime(dr.GetValue(4));
                    users[sum].Code = Base.toString(dr.GetValue(6));
                    sum++;
                }
            }
            dr.Close();
            if (sum == pageSize)
                return users;
            else
            {
                UserResults[] users2 = new UserResults[sum];
                Array.Copy(users, users2, sum);
                return users2;
            }
        }

        /// <summary>
        /// 发送会员邀请Email
        /// </summary>
        /// <param name="userid">会员ID</param>
        /// <param name="email">接收Email</param>
        /// <param name="title">主题</param>
        /// <param name="content">内容</param>
        /// <returns>发送成功的邀请数</returns>
        public int Post(int userid, string email, string title, string content)
        {
            int iRet = 0;
            // The email text is split on CR, LF and semicolons, so both one address per line and
            // semicolon lists work. Empty pieces from CRLF pairs or a trailing ';' are skipped
            // below.
            string[] arr = Base.toString(email, "").Replace("\r", ";").Replace("\n", ";").Split(Convert.ToChar(";"));
            DbProvider dbc = new DbProvider();
            for (int i = 0; i < arr.Length; i++)
            {
                if (!Base.isNull(arr[i]))
                {
                    User oUser = new User();
                    Hashtable user = oUser.Detail(arr[i]);
                    string sUId = System.Guid.NewGuid().ToString();
                    // content is a format string in which {0} receives the new code and {1} the
                    // address. Literal braces in it must be doubled, or String.Format throws a
                    // FormatException.
                    string sMessage = String.Format(content, sUId, arr[i]);
                    string sResult;
                    // An unknown address gets a new DB_USER row, and a known one without a Member
                    // value gets its InviteID and Code replaced. A registered address gets no
                    // mail, only a log entry carrying a message.
                    if (user == null)
                    {
                        //写入新会员邀请记录
                        sResult = Net.Mail.SendMail(arr[i], title, sMessage);
                        OleDbParameter[] parms = 
					    {
						    dbc.MakeInParam("@Email", OleDbType.VarChar, 255, arr[i]),
						    dbc.MakeInParam("@Code", OleDbType.VarChar, 255, sUId),
						    dbc.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
					    };
                        dbc.RunProc("Insert Into DB_USER ([Email], [Code], [InviteID]) Values(@Email, @Code, @UserID)", parms);
                        // Only a null result from SendMail counts as sent. The row is written
                        // whatever the result, so a failed send still leaves the invitation and
                        // its code stored.
                        if (sResult == null)
                            iRet++;
                    }
                    else if (Base.isNull(user["Member"]))
                    {
                        //更新会员的邀请记录
                        sResult = Net.Mail.SendMail(arr[i], title, sMessage);
                        OleDbParameter[] parms = 
					    {
						    dbc.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
						    dbc.MakeInParam("@Code", OleDbType.VarChar, 255, sUId),
						    dbc.MakeInParam("@Email", OleDbType.VarChar, 255, arr[i])
					    };
                        dbc.RunProc("Update DB_USER Set [InviteID]=@UserID,[Code]=@Code Where Email=@Email", parms);
                        if (sResult == null)
                            iRet++;
                    }
                    else
                        sResult = "Email["+arr[i]+"]已被注册使用";
                    //写入发送邀请Email记录
                    OleDbParameter[] parms2 = 
				    {
					    dbc.MakeInParam("@Email", OleDbType.VarChar, 255, arr[i]),
					    dbc.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
					    dbc.MakeInParam("@Result", OleDbType.VarChar, 255, sResult)
				    };
                    // One log row is written for each non-empty address, holding the mail result
                    // or the registered-address message.
                    dbc.RunProc("Insert Into DB_LOG_MAIL ([Email], [UserID], [Result]) Values(@Email, @UserID, @Result)", parms2);
                }
            }
            dbc.Dispose();
            return iRet;
        }
        
        /// <summary>
        /// 判断会员邀请Email是否正确
        /// </summary>
        /// <param name="email">会员邀请Email</param>
        /// <param name="code">会员邀请唯一编码</param>
        public bool Exists(string email, string code)
        {
            bool isUid;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr;
            OleDbParameter[] parms = 
			{
				dbc.MakeInParam("@Email", OleDbType.VarChar, 255, email),
				dbc.MakeInParam("@Code", OleDbType.VarChar, 255, code)
			};
            // Exists matches the pair whether or not the invitee has registered; only the row's
            // presence is checked.
            dbc.RunProc("Select * From DB_USER Where Email=@Email And Code=@Code", parms, out dr);
            isUid = dr.HasRows;
            dr.Close();
            dbc.Dispose();
            return isUid;
        }

        /// <summary>
        /// 判断会员邀请Email是否正确并为新会员
        /// </summary>
        /// <param name="email">会员邀请Email</param>
        /// <param name="code">会员邀请唯一编码</param>
        public bool Validate(string email, string code)
        {
            bool isUid;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr;
            OleDbParameter[] parms = 
			{
				dbc.MakeInParam("@Email", OleDbType.VarChar, 255, email),
				dbc.MakeInParam("@Code", OleDbType.VarChar, 255, code)
			};
            // The extra Member condition means a code stops validating once the invitee's Member
            // value is filled in.
            dbc.RunProc("Select * From DB_USER Where Email=@Email And Code=@Code And (Member is Null or Member='')", parms, out dr);
            isUid = dr.HasRows;
            dr.Close();
            dbc.Dispose();
            return isUid;
        }
    }
}
