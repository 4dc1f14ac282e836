/*
 * Reads and writes the manager activity log in DB_LOG_MANAGE. The three-argument GetList builds
 * the query and returns an open reader. The paged GetList reads that reader to the end, copies one
 * page into LogResults, counts every row into numResults and then closes it. Add inserts one entry
 * with the manager ID, the text and the IP from Base.sysIp.
 */
using System;
using System.Data.OleDb;

namespace Obnomex.Components.Data
{
    /// <summary>
    /// 管理动态数据访问类
    /// </summary>
    public class Log
    {
        public Log() {}

        /// <summary>
        /// 取管理日志
        /// </summary>
        /// <param name="managerid">管理员ID</param>
        /// <param name="sdate">起始时间</param>
        /// <param name="tdate">结束时间</param>
        /// <returns>OleDbDataReader管理日志记录</returns>
        public OleDbDataReader GetList(int managerid, DateTime sdate, DateTime tdate)
        {
            string strSQL;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr = null;
            // OleDb binds parameters by position rather than by name, so reordering this array
            // changes which value each placeholder receives. The end value is one day after tdate;
            // for example, a tdate of the 5th becomes the 6th.
            OleDbParameter[] parms = 
			{
				dbc.MakeInParam("@ManagerID", OleDbType.Integer, 8, managerid),
				dbc.MakeInParam("@SDate", OleDbType.Date, 12, sdate),
				dbc.MakeInParam("@TDate", OleDbType.Date, 12, tdate.AddDays(1))
			};
            // The three subqueries fetch the manager's Nick, Sex and Header by ManagerID. They
            // arrive as columns 4 to 6, which the paged GetList reads by index, so the column
            // order here must not change.
            strSQL  = "Select ID, Ip, Log, Date, (Select Nick From DB_USER Where ID=DB_LOG_MANAGE.ManagerID), ";
            strSQL += "(Select Sex From DB_USER Where ID=DB_LOG_MANAGE.ManagerID), ";
            strSQL += "(Select Header From DB_USER Where ID=DB_LOG_MANAGE.ManagerID) ";
            // A managerid of 0 or less means all managers, via ManagerID greater than it.
            if (managerid > 0)
                strSQL += "From DB_LOG_MANAGE Where ManagerID=@ManagerID And Date>SDate And Date<TDate Order By Date Desc";
            else
                strSQL += "From DB_LOG_MANAGE Where ManagerID>@ManagerID And Date>SDate And Date<TDate Order By Date Desc";
            dbc.RunProc(strSQL, parms, out dr);
            // The caller owns the open reader and must close it.
            return dr;
        }

        /// <summary>
        /// 取管理日志
        /// </summary>
        /// <param name="managerid">管理员ID</param>
        /// <param name="sdate">起始时间</param>
        /// <param name="tdate">结束时间</param>
        /// <param name="currentPage">当前页数</param>
        /// <param name="pageSize">当前页面最大日志数</param>
        /// <param name="numResults">日志记录总数</param>
        /// <returns>LogResults[]管理日志记录数组</returns>
        public LogResults[] GetList(int managerid, DateTime sdate, DateTime tdate, int currentPage, int pageSize, ref int numResults)
        {
            numResults = 0;
            // The reader comes from the unpaged GetList and is closed below, after every row has
            // been read.
            OleDbDataReader dr = this.GetList(managerid, sdate, tdate);
            LogResults[] logs = new LogResults[pageSize];
            int sum = 0;
            // Same paging rule as the invitation history: rows before the page are skipped, and
            // rows after it are counted into numResults.
            int iStart = (currentPage - 1) * pageSize;
            // Page 1 gives iStart 0, which is raised to 1, so neither skip step reads a row. Page
            // 2 with size 15 gives 15: 14 rows are skipped in the loop and one more after it.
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
            for (;dr.Read();numResults++)
            {
                if (sum < pageSize)
                {
                    logs[sum] = new LogResults();
                    logs[sum].ID = Base.toInt(dr.GetValue(0));
                    logs[sum].Ip = Base.toString(dr.GetValue(1));
                    logs[sum].Log = Base.toString(dr.GetValue(2));
                    logs[sum].Date = Base.toDateTime(dr.GetValue(3));
                    logs[sum].Nick = Base.toString(dr.GetValue(4));
                    logs[sum].Sex = Base.toInt(dr.GetValue(5));
                    logs[sum].Header = Base.toString(dr.GetValue(6));
                    sum++;
                }
            }
            dr.Close();
            // A full page is returned as is. Otherwise the array is trimmed to sum, so null slots
            // never reach the caller; no matching rows give a zero-length array.
            if (sum == pageSize)
                return logs;
            else
            {
                LogResults[] logs2 = new LogResults[sum];
                Array.Copy(logs, logs2, sum);
                return logs2;
            }
        }

        /// <summary>
        /// 添加新日志
        /// </summary>
        /// <param name="managerid">管理员ID</param>
        /// <param name="log">日志</param>
        public void Add(int managerid, string log)
        {
            DbProvider dbc = new DbProvider();
            OleDbParameter[] parms = 
			{
				dbc.MakeInParam("@ManagerID", OleDbType.Integer, 8, managerid),
				dbc.MakeInParam("@IP", OleDbType.VarChar, 255, Base.sysIp),
				dbc.MakeInParam("@Log", OleDbType.VarChar, 255, log)
			};
            // Date is not supplied here, and nothing is returned, so the caller never learns
            // whether the insert succeeded.
            dbc.RunProc("Insert Into DB_LOG_MANAGE ([ManagerID], [IP], [Log]) Values(@ManagerID, @IP, @Log)", parms);
            dbc.Dispose();
        }
    }
}
