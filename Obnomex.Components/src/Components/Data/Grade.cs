/*
 * Data access for member grades in DB_GRADE: GetAll, GetCount, GetDefaultID and the two Detail
 * overloads read rows, while Add, Edit, Delete and Default change them. Each of these methods
 * opens its own DbProvider and disposes it before returning, and GetAll calls GetCount first to
 * size its buffer. Add and Edit can save an uploaded icon under the system_option folder. They
 * remove the previous icon only when IsGradeIcon places it inside that folder. After a successful
 * Add, Edit or Delete the same grade list query is run with the grade_all.xml path, and making a
 * grade the default clears the flag on other grades.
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
    /// 会员级别数据访问类
    /// </summary>
    public class Grade
    {
        public Grade() {}

        /// <summary>
        /// 判断图片地址是否位于会员级别图片目录内
        /// </summary>
        private static bool IsGradeIcon(string url)
        {
            if (Base.isNull(url))
                return false;
            // Both the folder and the url are turned into absolute file paths, and
            // Path.GetFullPath folds '..' segments. A url such as <folder>/../x.gif therefore
            // resolves to the parent directory and fails the prefix test below.
            string sRoot = Path.GetFullPath(Base.mapPath(Base.sysLocal + Config.uodPath + "system_option/"));
            // The trailing separator keeps sibling folders out: without it, a file under
            // system_option_old would start with the root string ending in system_option and be
            // accepted.
            if (!sRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                sRoot += Path.DirectorySeparatorChar;
            string sFull = Path.GetFullPath(Base.mapPath(url));
            // This is an ordinal, case-insensitive prefix comparison of the two resolved paths;
            // true means the url lies in the grade icon folder or below it.
            return sFull.StartsWith(sRoot, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 取所有会员级别
        /// </summary>
        /// <param name="type">会员级别类型 0:所有会员,1:普通会员,2:管理员</param>
        /// <param name="numResults">返回总数</param>
        /// <returns>会员级别数组</returns>
        public GradeResults[] GetAll(int type, ref int numResults)
        {
            int k = 0;
            // The row count comes from a separate query run before the list query, and the buffer
            // m is sized from it.
            int count = this.GetCount();
            string strSQL;
            GradeResults[] m = new GradeResults[count];
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr = null;
            // The loop below reads columns back by position 0 to 15, so this select list and the
            // GetValue indexes must change together. Column 15 counts every DB_USER row with this
            // GradeID with no Member condition, unlike the list query run after Add, Edit and
            // Delete.
            strSQL  = "Select ID, Name, Remark, Icon, canPost, canInvite, canUpload, canAttention, canTopic, canSpecial, canUser, canFile, canStyle, canConfig, isDefault, ";
            strSQL += "(Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID) ";
            strSQL += "From DB_GRADE ";
            // type 2 keeps grades with at least one of the six management flags set to 1, and type
            // 1 keeps grades where all six are 0. Any other value, such as 0, adds no Where
            // clause. canPost, canInvite, canUpload and canAttention take no part in the split.
            if (type == 2)
                strSQL += "Where canTopic=1 Or canSpecial=1 Or canUser=1 Or canFile=1 Or canStyle=1 Or canConfig=1";
            else if (type == 1)
                strSQL += "Where canTopic=0 And canSpecial=0 And canUser=0 And canFile=0 And canStyle=0 And canConfig=0";
            dbc.RunProc(strSQL, out dr);
            // For each row read, the loop body first allocates m[k], then the increment clause
            // fills its sixteen fields from the current row and advances k. k therefore ends as
            // the number of rows read.
            for (;dr.Read();m[k].ID=Base.toInt(dr.GetValue(0)), m[k].Name=Base.toString(dr.GetValue(1)), m[k].Remark=Base.toString(dr.GetValue(2)), m[k].Icon=Base.toString(dr.GetValue(3)), m[k].canPost=Base.toInt(dr.GetValue(4)), m[k].canInvite=Base.toInt(dr.GetValue(5)), m[k].canUpload=Base.toInt(dr.GetValue(6)), m[k].canAttention=Base.toInt(dr.GetValue(7)), m[k].canTopic=Base.toInt(dr.GetValue(8)), m[k].canSpecial=Base.toInt(dr.GetValue(9)), m[k].canUser=Base.toInt(dr.GetValue(10)), m[k].canFile=Base.toInt(dr.GetValue(11)), m[k].canStyle=Base.toInt(dr.GetValue(12)), m[k].canConfig=Base.toInt(dr.GetValue(13)), m[k].isDefault=Base.toInt(dr.GetValue(14)), m[k].UCount=Base.toInt(dr.GetValue(15)), k++)
                m[k] = new GradeResults();
            dr.Close();
            dbc.Dispose();
            // The result is trimmed to the rows actually read. Example: four grades give count 4;
            // with type 1 matching two of them, k is 2, numResults becomes 2 and a two-element
            // copy is returned. With type 0, k equals count and all four are returned.
            if (k >= count)
            {
                numResults = count;
                GradeResults[] p = new GradeResults[k];
                Array.Copy(m, p, count);
                return p;
            }
            else
            {
                numResults = k;
                GradeResults[] n = new GradeResults[k];
                Array.Copy(m, n, k);
                return n;
            }
        }

        /// <summary>
        /// 取会员级别总数
        /// </summary>
        /// <returns>会员级别总数</returns>
        public int GetCount()
        {
            int count = 0;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr = null;
            // GetAll sizes its row buffer from this value, so it counts all grades whatever type
            // filter GetAll applies.
            dbc.RunProc("Select Count(*) From DB_GRADE", out dr);
            if (dr.Read())
                count = Base.toInt(dr.GetValue(0));
            dr.Close();
            dbc.Dispose();
            return count;
        }

        /// <summary>
        /// 获得默认会员ID
        /// </summary>
        public int GetDefaultID()
        {
            int ID = 0;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr = null;
            // Top 1 picks a single grade if several carry isDefault=1, and ID stays 0 when none
            // does.
            dbc.RunProc("Select Top 1 ID From DB_GRADE Where isDefault=1", out dr);
            if (dr.Read())
                ID = Base.toInt(dr.GetValue(0));
            dr.Close();
            dbc.Dispose();
            return ID;
        }

        /// <summary>
        /// 会员级别详细
        /// </summary>
        /// <param name="id">关键字</param>
        /// <returns>会员级别Hashtable</returns>
        public Hashtable Detail(int id)
        {
            Hashtable ht;
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr;
            OleDbParameter[] parms = 
            {
                dbc.MakeInParam("@ID", OleDbType.Integer, 8, id)
            };
            // Only the first matching row is read, and the table is keyed by the column names the
            // provider reports for Select *.
            dbc.RunProc("Select * From DB_GRADE Where ID=@ID", parms, out dr);
            // A missing ID yields null rather than an empty table, so callers must test for null
            // before indexing.
            if (dr.HasRows)
            {
                ht = new Hashtable();
                dr.Read();
                for(int i=0; i<dr.FieldCount; i++)
                    ht.Add(dr.GetName(i), dr.GetValue(i));
            }
            else
                ht = null;
            dr.Close();
            dbc.Dispose();
            return ht;
        }

        /// <summary>
        /// 会员级别详细
        /// </summary>
        /// <param name="name">关键字</param>
        /// <returns>会员级别Hashtable</returns>
        public Hashtable Detail(string name)
        {
            Hashtable ht;
            // The name goes through Base.formatSql before binding, the same step Add and Edit
            // apply before storing Name, so a lookup here matches the stored form.
            string sName = Base.formatSql(name);
            DbProvider dbc = new DbProvider();
            OleDbDataReader dr;
            OleDbParameter[] parms = 
            {
                dbc.MakeInParam("@Name", OleDbType.VarChar, 255, sName)
            };
            dbc.RunProc("Select * From DB_GRADE Where Name=@Name", parms, out dr);
            if (dr.HasRows)
            {
                ht = new Hashtable();
                dr.Read();
                for(int i=0; i<dr.FieldCount; i++)
                    ht.Add(dr.GetName(i), dr.GetValue(i));
            }
            else
                ht = null;
            dr.Close();
            dbc.Dispose();
            return ht;
        }

        /// <summary>
        /// 添加新会员级别
        /// </summary>
        /// <param name="name">会员级别名称</param>
        /// <param name="remark">会员级别简介</param>
        /// <param name="iconurl">原会员级别图片地址</param>
        /// <param name="icon">会员级别图片</param>
        /// <param name="canpost">是否允许发表评论</param>
        /// <param name="caninvite">是否允许使用邀请系统</param>
        /// <param name="canupload">是否允许上传</param>
        /// <param name="canattention">是否允许发表评论内容为空</param>
        /// <param name="cantopic">是否允许管理系列话题</param>
        /// <param name="canspecial">是否允许管理系列话题的专辑</param>
        /// <param name="canuser">是否允许管理会员级别</param>
        /// <param name="canfile">是否允许管理文件</param>
        /// <param name="canstyle">是否允许管理页面风格</param>
        /// <param name="canconfig">是否允许管理系统设置</param>
        /// <param name="isdefault">是否为默认会员级别</param>
        public bool Add(string name, string remark, string iconurl, HttpPostedFile icon, int canpost, int caninvite, int canupload, int canattention, int cantopic, int canspecial, int canuser, int canfile, int canstyle, int canconfig, int isdefault)
        {
            int iRet = 0;
            string sSQL;
            string sName = Base.formatSql(name);
            string sRemark = Base.formatSql(remark);
            // sIcon starts as the caller's existing icon path and is stored unchanged when no file
            // is posted.
            string sIcon = iconurl;
            if (icon != null && !Base.isNull(icon.FileName))
            {
                //上传图片
                string sExt = Base.fileExtension(icon.FileName);
                // The new file name is 'grade_' plus Base.markFilename of the uploaded extension,
                // inside the system_option folder under Config.uodPath.
                string sMark = "grade_" + Base.markFilename(sExt);
                string sPath = Base.sysLocal + Config.uodPath + "system_option/";
                string sMapPath = Base.mapPath(sPath);
                if (!Directory.Exists(sMapPath))
                    Directory.CreateDirectory(sMapPath);
                // The previous icon is removed only when it is non-empty, resolves inside the
                // grade icon folder and exists on disk. Paths elsewhere, such as the default image
                // under resource/skins, are left alone.
                if (!Base.isNull(sIcon) && IsGradeIcon(sIcon) && File.Exists(Base.mapPath(sIcon)))
                    File.Delete(Base.mapPath(sIcon));
                // The upload is written through Picture.HeaderSaveAs with 96 by 96. sIcon is then
                // switched to the new virtual path, which the insert stores.
                Picture.HeaderSaveAs(sPath+sMark, 96, 96, icon);
                sIcon = sPath+sMark;
            }
            DbProvider dbc = new DbProvider();
            // OleDb binds parameters by position, not by name, so this order must match the
            // placeholders in the Insert text below.
            OleDbParameter[] parms = 
            {
                dbc.MakeInParam("@Name", OleDbType.VarChar, 250, sName),
                dbc.MakeInParam("@Remark", OleDbType.VarChar, 255, sRemark),
                dbc.MakeInParam("@Icon", OleDbType.LongVarChar, 102400, sIcon),
                dbc.MakeInParam("@canPost", OleDbType.Integer, 8, canpost),
                dbc.MakeInParam("@canInvite", OleDbType.Integer, 8, caninvite),
                dbc.MakeInParam("@canUpload", OleDbType.Integer, 8, canupload),
                dbc.MakeInParam("@canAttention", OleDbType.Integer, 8, canattention),
                dbc.MakeInParam("@canTopic", OleDbType.Integer, 8, cantopic),
                dbc.MakeInParam("@canSpecial", OleDbType.Integer, 8, canspecial),
                dbc.MakeInParam("@canUser", OleDbType.Integer, 8, canuser),
                dbc.MakeInParam("@canFile", OleDbType.Integer, 8, canfile),
                dbc.MakeInParam("@canStyle", OleDbType.Integer, 8, canstyle),
                dbc.MakeInParam("@canConfig", OleDbType.Integer, 8, canconfig),
                dbc.MakeInParam("@isDefault", OleDbType.Integer, 8, isdefault)
            };
            sSQL  = "Insert Into DB_GRADE ([Name], [Remark], [Icon], [canPost], [canInvite], [canUpload], [canAttention], [canTopic], [canSpecial], [canUser], [canFile], [canStyle], [canConfig], [isDefault]) ";
            sSQL += "Values(@Name, @Remark, @Icon, @canPost, @canInvite, @canUpload, @canAttention, @canTopic, @canSpecial, @canUser, @canFile, @canStyle, @canConfig, @isDefault)";
            // iRet is the affected-row count from RunProc; the default clearing and the list query
            // below run only when it is positive.
            iRet = dbc.RunProc(sSQL, parms);
            // When the new grade is the default, every other grade is cleared by name; grades
            // sharing this name keep their flag, and iRet stays the result of the insert.
            if (iRet > 0 && isdefault == 1)
            {
                OleDbParameter[] p = 
                {
                    dbc.MakeInParam("@Name", OleDbType.VarChar, 250, sName)
                };
                sSQL = "Update DB_GRADE Set isDefault=0 Where Name<>@Name";
                dbc.RunProc(sSQL, p);
            }
            // The clearing may update no row, for example when only one grade exists; the insert
            // still succeeded, so the cache is rebuilt and true is returned.
            if (iRet > 0)
            {
                // UCount here counts only users whose Member is neither null nor empty, and rows
                // come ordered by ID. Edit and Delete run the identical query with the same path,
                // so all three copies must change together.
                sSQL = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
                dbc.RunProc(sSQL, Base.sysLocal+"/resource/includes/xmls/grade_all.xml");
            }
            dbc.Dispose();
            return iRet > 0;
        }

        /// <summary>
        /// 修改会员级别
        /// </summary>
        /// <param name="id">会员级别ID</param>
        /// <param name="name">会员级别名称</param>
        /// <param name="remark">会员级别简介</param>
        /// <param name="iconurl">原会员级别图片地址</param>
        /// <param name="icon">会员级别图片</param>
        /// <param name="canpost">是否允许发表评论</param>
        /// <param name="caninvite">是否允许使用邀请系统</param>
        /// <param name="canupload">是否允许上传</param>
        /// <param name="canattention">是否允许发表评论内容为空</param>
        /// <param name="cantopic">是否允许管理系列话题</param>
        /// <param name="canspecial">是否允许管理系列话题的专辑</param>
        /// <param name="canuser">是否允许管理会员级别</param>
        /// <param name="canfile">是否允许管理文件</param>
        /// <param name="canstyle">是否允许管理页面风格</param>
        /// <param name="canconfig">是否允许管理系统设置</param>
        /// <param name="isdefault">是否为默认会员级别</param>
        public bool Edit(int id, string name, string remark, string iconurl, HttpPostedFile icon, int canpost, int caninvite, int canupload, int canattention, int cantopic, int canspecial, int canuser, int canfile, int canstyle, int canconfig, int isdefault)
        {
            int iRet = 0;
            string sSQL;
            string sName = Base.formatSql(name);
            string sRemark = Base.formatSql(remark);
            string sIcon = iconurl;
            if (icon != null && !Base.isNull(icon.FileName))
            {
                //上传图片
                string sExt = Base.fileExtension(icon.FileName);
                string sMark = "grade_" + Base.markFilename(sExt);
                string sPath = Base.sysLocal + Config.uodPath + "system_option/";
                string sMapPath = Base.mapPath(sPath);
                if (!Directory.Exists(sMapPath))
                    Directory.CreateDirectory(sMapPath);
                if (!Base.isNull(sIcon) && IsGradeIcon(sIcon) && File.Exists(Base.mapPath(sIcon)))
                    File.Delete(Base.mapPath(sIcon));
                Picture.HeaderSaveAs(sPath+sMark, 96, 96, icon);
                sIcon = sPath+sMark;
            }
            DbProvider dbc = new DbProvider();
            // @ID is the last parameter because the Update text uses it last, in its Where clause,
            // and OleDb matches parameters by position.
            OleDbParameter[] parms = 
            {
                dbc.MakeInParam("@Name", OleDbType.VarChar, 250, sName),
                dbc.MakeInParam("@Remark", OleDbType.VarChar, 255, sRemark),
                dbc.MakeInParam("@Icon", OleDbType.LongVarChar, 102400, sIcon),
                dbc.MakeInParam("@canPost", OleDbType.Integer, 8, canpost),
                dbc.MakeInParam("@canInvite", OleDbType.Integer, 8, caninvite),
                dbc.MakeInParam("@canUpload", OleDbType.Integer, 8, canupload),
                dbc.MakeInParam("@canAttention", OleDbType.Integer, 8, canattention),
                dbc.MakeInParam("@canTopic", OleDbType.Integer, 8, cantopic),
                dbc.MakeInParam("@canSpecial", OleDbType.Integer, 8, canspecial),
                dbc.MakeInParam("@canUser", OleDbType.Integer, 8, canuser),
                dbc.MakeInParam("@canFile", OleDbType.Integer, 8, canfile),
                dbc.MakeInParam("@canStyle", OleDbType.Integer, 8, canstyle),
                dbc.MakeInParam("@canConfig", OleDbType.Integer, 8, canconfig),
                dbc.MakeInParam("@isDefault", OleDbType.Integer, 8, isdefault),
                dbc.MakeInParam("@ID", OleDbType.Integer, 8, id)
            };
            sSQL  = "Update DB_GRADE Set [Name]=@Name, [Remark]=@Remark, [Icon]=@Icon, [canPost]=@canPost, [canInvite]=@canInvite, [canUpload]=@canUpload, [canAttention]=@canAttention, ";
            sSQL += "[canTopic]=@canTopic, [canSpecial]=@canSpecial, [canUser]=@canUser, [canFile]=@canFile, [canStyle]=@canStyle, [canConfig]=@canConfig, [isDefault]=@isDefault Where ID=@ID ";
            // iRet is 0 when no grade has this ID; the method then returns false and neither the
            // default clearing nor the list query runs.
            iRet = dbc.RunProc(sSQL, parms);
            // The Update above has already written the new name, so this clearing spares every
            // grade that now carries that name.
            if (iRet > 0 && isdefault == 1)
            {
                OleDbParameter[] p = 
                {
                    dbc.MakeInParam("@Name", OleDbType.VarChar, 250, sName)
                };
                sSQL = "Update DB_GRADE Set isDefault=0 Where Name<>@Name";
                dbc.RunProc(sSQL, p);
            }
            if (iRet > 0)
            {
                sSQL = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
                dbc.RunProc(sSQL, Base.sysLocal+"/resource/includes/xmls/grade_all.xml");
            }
            dbc.Dispose();
            return iRet > 0;
        }

        /// <summary>
        /// 删除会员级别
        /// </summary>
        /// <param name="id">会员级别ID</param>
        /// <param name="iconurl">会员级别图片地址</param>
        public bool Delete(int id, string iconurl)
        {
            int iRet = 0;
            string sSQL;
            DbProvider dbc = new DbProvider();
            OleDbParameter[] parms = 
            {
                dbc.MakeInParam("@ID", OleDbType.Integer, 8, id)
            };
            sSQL = "Delete From DB_GRADE Where ID=@ID";
            // The row is removed before any file work, so an ID with no grade leaves the icon file
            // in place and returns false.
            iRet = dbc.RunProc(sSQL, parms);
            if (iRet > 0)
            {
                // iconurl is supplied by the caller rather than read from the deleted row, and the
                // file is removed only when it resolves inside the grade icon folder and exists.
                if (!Base.isNull(iconurl) && IsGradeIcon(iconurl) && File.Exists(Base.mapPath(iconurl)))
                    File.Delete(Base.mapPath(iconurl));
                sSQL = "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
                dbc.RunProc(sSQL, Base.sysLocal+"/resource/includes/xmls/grade_all.xml");
            }
            dbc.Dispose();
            return iRet > 0;
        }

        /// <summary>
        /// 设定默认会员级别
        /// </summary>
        /// <param name="id">会员级别ID</param>
        public bool Default(int id)
        {
            int iRet = 0;
            string sSQL;
            DbProvider dbc = new DbProvider();
            OleDbParameter[] p = 
            {
                dbc.MakeInParam("@ID", OleDbType.Integer, 8, id)
            };
            // The flag is set first, and the other grades are cleared only when this update
            // matched a row. An unknown ID, such as 99 with no such grade, leaves the current
            // default in place and returns false.
            sSQL = "Update DB_GRADE Set isDefault=1 Where ID=@ID";
            iRet = dbc.RunProc(sSQL, p);
            if (iRet > 0)
            {
                OleDbParameter[] p2 = 
                {
                    dbc.MakeInParam("@ID", OleDbType.Integer, 8, id)
                };
                sSQL = "Update DB_GRADE Set isDefault=0 Where ID<>@ID";
                // The result stays that of setting the flag, since the clearing updates no row
                // when no other grade exists.
                dbc.RunProc(sSQL, p2);
            }
            // Unlike Add, Edit and Delete, this method runs no grade list query; that query's
            // columns (ID, Name, Icon, UCount) carry no isDefault value.
            dbc.Dispose();
            return iRet > 0;
        }
    }
}
