/*
 * Reads, pages, adds, edits and deletes rows of the DB_USER_FILE table through DbProvider, and
 * keeps the matching uploaded files on disk in step. Each query method builds SQL, runs it, and
 * returns an open OleDbDataReader. Its paging overload then walks that reader to fill one page of
 * FileResults and count every matching row. Write methods map stored paths to disk paths with
 * Base.mapPath. Delete ends by calling Refrished, which recounts files into DB_STAT.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.IO;
using Obnomex.Components.Plus;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// Has no fields, so instances share no state and every method opens its own DbProvider.
	/// </summary>
	public class _File
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public _File()
		{
		}

		/// <summary>
		/// 查询所有文件资料
		/// </summary>
		public OleDbDataReader GetAll(string key, int userid, string order)
		{
			String SQL;
			// OrderClause lets through only letters, digits, underscore, space, comma, dot and
			// brackets, and falls back to "ID" otherwise, because the order text is joined
			// straight into the SQL.
			order = OrderClause(order);
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;

			// The column order here fixes the reader indexes the paging overload uses: 0 to 8 are
			// table columns, and the subquery gives the owner's Nick as column 9.
			SQL = "Select ID, Name, UserID, Normal, Mini, Length, Extension, Share, Date, ";
			SQL+= "(Select Nick From DB_USER Where ID=DB_USER_FILE.UserID) From DB_USER_FILE ";
			
			// An empty key leaves out the Name filter, so only the user condition applies.
			if (Base.isNull(key)) {
				// A positive userid limits the list to that owner. Otherwise the comparison
				// becomes greater-than, so userid 0 lists every file whose UserID is above 0.
				if (userid>0) SQL+= "Where UserID=@UserID Order By " + order;
				else SQL+= "Where UserID>@UserID Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			else {
				// The key is wrapped in % before binding, so "doc" becomes "%doc%" and matches
				// that text anywhere in Name.
				if (userid>0) SQL+= "Where UserID=@UserID And Name Like @Key Order By " + order;
				else SQL+= "Where UserID>@UserID And Name Like @Key Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
					Db.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%")
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			// The reader is still open when returned, so the caller must read it and close it.
			return Dr;
		}

		/// <summary>
		/// 分页获取文件资料
		/// </summary>
		public FileResults[] GetAll(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			// numResults counts every row the reader gives: skipped rows, kept rows and rows past
			// the page. It ends as the total number of matches, which callers can use for page
			// counts.
			numResults = 0;
			
			OleDbDataReader Dr = GetAll(key, userid, order);
			FileResults[] Results = new FileResults[pageSize];
			int i = 0;

			// Worked example: currentPage 3 with pageSize 10 gives Start 20. The loop reads 19
			// rows and the check below reads one more, so 20 rows are skipped and the page holds
			// rows 21 to 30. Page 1 gives 0, raised to 1, so nothing is skipped.
			int Start = (currentPage - 1) * pageSize;
			if(Start <= 0) Start = 1;
			for (int j=0;j<Start-1;j++) {
				if (!Dr.Read()) break;
				numResults++;
			}

			// This extra read brings the skip up to Start rows. With Start at 1 it is left out, so
			// the first row is kept.
			if (Start > 1) {
				if (Dr.Read()) numResults++;
			}

			while (Dr.Read()) {
				// Rows past pageSize are still read, but only to be counted, not stored.
				if (i<pageSize) {
					Results[i] = new FileResults();
					Results[i].ID = Base.toInt(Dr.GetValue(0));
					Results[i].Name = Base.toString(Dr.GetValue(1));
					Results[i].UserID = Base.toInt(Dr.GetValue(2));
					Results[i].Normal = Base.toString(Dr.GetValue(3));
					Results[i].Mini = Base.toString(Dr.GetValue(4));
					Results[i].Length = Base.toLong(Dr.GetValue(5));
					Results[i].Extension = Base.toString(Dr.GetValue(6));
					Results[i].Share = Base.toInt(Dr.GetValue(7));
					Results[i].Date = Base.toDateTime(Dr.GetValue(8));
					Results[i].Author = Base.toString(Dr.GetValue(9));
					i++;
				}
				numResults++;
			}
			Dr.Close();
			// A short last page is copied into an array of exactly i entries, so callers never see
			// null slots.
			if (i==pageSize) return Results;
			FileResults[] Results2 = new FileResults[i];
			Array.Copy(Results, Results2, i);
			return Results2;
		}

		/// <summary>
		/// 查询我的文件资料
		/// </summary>
		public OleDbDataReader GetMy(string key, int userid, string order)
		{
			String SQL;
			// Unlike GetAll, there is no "greater than" case: the owner must equal userid, and no
			// Nick column is selected.
			order = OrderClause(order);
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;

			SQL = "Select ID, Name, UserID, Normal, Mini, Length, Extension, Share, Date From DB_USER_FILE ";
			
			if (Base.isNull(key)) {
				SQL+= "Where UserID=@UID Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid)
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			else {
				SQL+= "Where UserID=@UID And Name Like @Key Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid),
					Db.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%")
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			return Dr;
		}

		/// <summary>
		/// 分页获取我的文件资料
		/// </summary>
		public FileResults[] GetMy(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			
			// Paged the same way as the GetAll overload. The reader has only columns 0 to 8, so
			// Author is left unset on every result.
			OleDbDataReader Dr = GetMy(key, userid, order);
			FileResults[] Results = new FileResults[pageSize];
			int i = 0;

			int Start = (currentPage - 1) * pageSize;
			if(Start <= 0) Start = 1;
			for (int j=0;j<Start-1;j++) {
				if (!Dr.Read()) break;
				numResults++;
			}

			if (Start > 1) {
				if (Dr.Read()) numResults++;
			}

			while (Dr.Read()) {
				if (i<pageSize) {
					Results[i] = new FileResults();
					Results[i].ID = Base.toInt(Dr.GetValue(0));
					Results[i].Name = Base.toString(Dr.GetValue(1));
					Results[i].UserID = Base.toInt(Dr.GetValue(2));
					Results[i].Normal = Base.toString(Dr.GetValue(3));
					Results[i].Mini = Base.toString(Dr.GetValue(4));
					Results[i].Length = Base.toLong(Dr.GetValue(5));
					Results[i].Extension = Base.toString(Dr.GetValue(6));
					Results[i].Share = Base.toInt(Dr.GetValue(7));
					Results[i].Date = Base.toDateTime(Dr.GetValue(8));
					i++;
				}
				numResults++;
			}
			Dr.Close();
			if (i==pageSize) return Results;
			FileResults[] Results2 = new FileResults[i];
			Array.Copy(Results, Results2, i);
			return Results2;
		}

		/// <summary>
		/// 查询我的图片资料
		/// </summary>
		public OleDbDataReader GetMyImage(string key, int userid, string order)
		{
			String SQL;
			order = OrderClause(order);
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;

			SQL = "Select ID, Name, UserID, Normal, Mini, Length, Extension, Share, Date From DB_USER_FILE ";
			
			if (Base.isNull(key)) {
				// Only rows whose Extension equals one of these literal values are returned; the
				// comparison is against the stored text.
				SQL+= "Where UserID=@UID And Extension In ('gif','jpeg','jpg','png','bmp') Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid)
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			else {
				SQL+= "Where UserID=@UID And Name Like @Key And Extension In ('gif','jpeg','jpg','png','bmp') Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid),
					Db.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%")
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			return Dr;
		}

		/// <summary>
		/// 分页获取我的图片资料
		/// </summary>
		public FileResults[] GetMyImage(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			
			// Paged the same way as the GetAll overload, over the image-only reader; Author stays
			// unset.
			OleDbDataReader Dr = GetMyImage(key, userid, order);
			FileResults[] Results = new FileResults[pageSize];
			int i = 0;

			int Start = (currentPage - 1) * pageSize;
			if(Start <= 0) Start = 1;
			for (int j=0;j<Start-1;j++) {
				if (!Dr.Read()) break;
				numResults++;
			}

			if (Start > 1) {
				if (Dr.Read()) numResults++;
			}

			while (Dr.Read()) {
				if (i<pageSize) {
					Results[i] = new FileResults();
					Results[i].ID = Base.toInt(Dr.GetValue(0));
					Results[i].Name = Base.toString(Dr.GetValue(1));
					Results[i].UserID = Base.toInt(Dr.GetValue(2));
					Results[i].Normal = Base.toString(Dr.GetValue(3));
					Results[i].Mini = Base.toString(Dr.GetValue(4));
					Results[i].Length = Base.toLong(Dr.GetValue(5));
					Results[i].Extension = Base.toString(Dr.GetValue(6));
					Results[i].Share = Base.toInt(Dr.GetValue(7));
					Results[i].Date = Base.toDateTime(Dr.GetValue(8));
					i++;
				}
				numResults++;
			}
			Dr.Close();
			if (i==pageSize) return Results;
			FileResults[] Results2 = new FileResults[i];
			Array.Copy(Results, Results2, i);
			return Results2;
		}

		/// <summary>
		/// 查询我的媒体文件
		/// </summary>
		public OleDbDataReader GetMyMedia(string key, int userid, string order)
		{
			String SQL;
			order = OrderClause(order);
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;

			SQL = "Select ID, Name, UserID, Normal, Mini, Length, Extension, Share, Date From DB_USER_FILE ";
			
			if (Base.isNull(key)) {
				// Same shape as GetMyImage, but the literal list holds audio, video and Flash
				// extensions.
				SQL+= "Where UserID=@UID And Extension In ('wmv','wma','swf','flv','rm','ra','ram','mp3','mpeg','asf') Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid)
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			else {
				SQL+= "Where UserID=@UID And Name Like @Key And Extension In ('wmv','wma','swf','flv','rm','ra','ram','mp3','mpeg','asf') Order By " + order;
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UID", OleDbType.Integer, 8, userid),
					Db.MakeInParam("@Key", OleDbType.VarChar, 255, "%" + key + "%")
				};
				Db.RunProc(SQL, Parms, out Dr);
			}
			return Dr;
		}

		/// <summary>
		/// 分页获取我的媒体文件
		/// </summary>
		public FileResults[] GetMyMedia(string key, int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			
			// Paged the same way as the GetAll overload, over the media-only reader; Author stays
			// unset.
			OleDbDataReader Dr = GetMyMedia(key, userid, order);
			FileResults[] Results = new FileResults[pageSize];
			int i = 0;

			int Start = (currentPage - 1) * pageSize;
			if(Start <= 0) Start = 1;
			for (int j=0;j<Start-1;j++) {
				if (!Dr.Read()) break;
				numResults++;
			}

			if (Start > 1) {
				if (Dr.Read()) numResults++;
			}

			while (Dr.Read()) {
				if (i<pageSize) {
					Results[i] = new FileResults();
					Results[i].ID = Base.toInt(Dr.GetValue(0));
					Results[i].Name = Base.toString(Dr.GetValue(1));
					Results[i].UserID = Base.toInt(Dr.GetValue(2));
					Results[i].Normal = Base.toString(Dr.GetValue(3));
					Results[i].Mini = Base.toString(Dr.GetValue(4));
					Results[i].Length = Base.toLong(Dr.GetValue(5));
					Results[i].Extension = Base.toString(Dr.GetValue(6));
					Results[i].Share = Base.toInt(Dr.GetValue(7));
					Results[i].Date = Base.toDateTime(Dr.GetValue(8));
					i++;
				}
				numResults++;
			}
			Dr.Close();
			if (i==pageSize) return Results;
			FileResults[] Results2 = new FileResults[i];
			Array.Copy(Results, Results2, i);
			return Results2;
		}

		/// <summary>
		/// 获取最后的ID
		/// </summary>
		public int LastID(int userid)
		{
			int ID = 0;
			DbProvider Db = new DbProvider();
			OleDbParameter[] Parms = {
				Db.MakeInParam("@UserID", OleDbType.Integer, 8, userid)
			};
			OleDbDataReader Dr;
			// This returns the largest ID among the user's rows, so right after Upload it points
			// at that user's newest row.
			Db.RunProc("Select Max(ID) From DB_USER_File Where UserID=@UserID", Parms, out Dr);
			// With no rows ID stays 0; the one row is read only after HasRows confirms it.
			if (Dr.HasRows) {
				Dr.Read();
				ID = Base.toInt(Dr.GetValue(0));
			}
			Dr.Close();
			Db.Dispose();
			return ID;
		}

		/// <summary>
		/// 获取单个文件详细资料
		/// </summary>
		public Hashtable Detail(int id)
		{
			Hashtable hash;
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr;
			OleDbParameter[] Parms = {
				Db.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};
			// Every column is copied into the table, keyed by the column name the reader gives, so
			// SetMini can read hash["Normal"].
			Db.RunProc("Select * From DB_USER_FILE Where ID=@ID", Parms, out Dr);
			if (Dr.Read()) {
				hash = new Hashtable();
				for (int i=0; i<Dr.FieldCount; i++) hash.Add(Dr.GetName(i), Dr.GetValue(i));
			}
			else hash = null;
			Dr.Close();
			Db.Dispose();
			return hash;
		}

		/// <summary>
		/// 添加数据
		/// </summary>
		public bool Upload(string name, string normal, int userid)
		{
			// The stored path is site-relative: sysLocal, then uodPath, then a user_<userid>/
			// folder, then the given file name. Base.mapPath turns it into a disk path.
			String NormalFile = Base.sysLocal + Config.uodPath + "user_" + userid + "/" + normal;
			String NormalPath = Base.mapPath(NormalFile);
			// No row is inserted unless the file is already on disk; a missing file returns false.
			if (System.IO.File.Exists(NormalPath)) {
				String Name = Base.fileName(name);
				String Extension = Base.fileExtension(name);
				DbProvider Db = new DbProvider();
				OleDbParameter[] Parms = {
					Db.MakeInParam("@UserID", OleDbType.Integer, 8, userid),
					Db.MakeInParam("@Name", OleDbType.VarChar, 255, Name),
					Db.MakeInParam("@Normal", OleDbType.VarChar, 255, NormalFile),
					Db.MakeInParam("@Extension", OleDbType.VarChar, 255, Extension),
					Db.MakeInParam("@Length", OleDbType.Integer, 8, 0)
				};
				// Length is stored as 0 here. Update later reads the real size from disk and
				// writes it to the row.
				int Count = Db.RunProc("Insert Into DB_USER_FILE ([UserID], [Name], [Normal], [Extension], [Length]) Values(@UserID, @Name, @Normal, @Extension, @Length)", Parms);
				Db.Dispose();
				return Count>0;
			} else return false;
		}

		/// <summary>
		/// 更新文件上传资料
		/// </summary>
		public void Update(int id, String normal, int userid)
		{
			String NormalFile = Base.sysLocal + Config.uodPath + "user_" + userid + "/" + normal;
			String NormalPath = Base.mapPath(NormalFile);
			// A file that is not on disk gives a length of 0 rather than throwing.
			Int64 Length = (System.IO.File.Exists(NormalPath))?new FileInfo(NormalPath).Length:0;

			DbProvider Db = new DbProvider();
			OleDbParameter[] Parms = {
				Db.MakeInParam("@Length", OleDbType.Integer, 8, Length),
				Db.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};
			Db.RunProc("Update DB_USER_FILE Set [Length]=@Length Where ID=@ID", Parms);
			Db.Close();
		}

		/// <summary>
		/// 修改数据
		/// </summary>
		public bool Modify(int id, String name, int share, String content)
		{
			String SQL;
			// A null or empty remark is stored as an empty string.
			String Content = (Base.isNull(content))?"":content;
			DbProvider Db = new DbProvider();
			OleDbParameter[] Parms = {
				Db.MakeInParam("@Name", OleDbType.VarChar, 255, name),
				Db.MakeInParam("@Share", OleDbType.VarChar, 255, share),
				Db.MakeInParam("@Content", OleDbType.LongVarChar, 1024000, Content),
				Db.MakeInParam("@FileID", OleDbType.Integer, 8, id)
			};
			SQL = "Update DB_USER_FILE Set [Name]=@Name, [Share]=@Share, [Remark]=@Content Where ID=@FileID";
			int Count = Db.RunProc(SQL, Parms);
			Db.Dispose();
			return Count>0;
		}

		/// <summary>
		/// 设置预览图
		/// </summary>
		public void SetMini(int id)
		{
			// Detail returns null for an unknown ID, so nothing happens in that case.
			Hashtable hash = Detail(id);
			if (hash != null) {
				String Normal = Base.toString(hash["Normal"]);
				String NormalName = Base.fileName(Normal);
				String NormalPath = Base.filePath(Normal);
				String NormalExtension = Base.fileExtension(Normal);
				String ext = ".jpeg.jpg.gif.png.bmp";
				// The lower-cased extension, with a dot put in front, is searched for in this
				// list. For example "PNG" becomes ".png" and is found, so a preview is made.
				if (ext.IndexOf("."+NormalExtension.ToLower())>=0) {
					// The preview sits in the same folder as the original, named with a "mini_"
					// prefix.
					String MiniFile = NormalPath + "/mini_" + NormalName;
					// Picture.PhotoSaveAs gets the preview path, the numbers 100, 100 and 0, and
					// the original's disk path. After that the Mini column is pointed at the new
					// file.
					Picture.PhotoSaveAs(MiniFile, 100, 100, Base.mapPath(Normal), 0);
					DbProvider Db = new DbProvider();
					OleDbParameter[] Parms = {
						Db.MakeInParam("@Mini", OleDbType.VarChar, 255, MiniFile),
						Db.MakeInParam("@ID", OleDbType.Integer, 8, id)
					};
					Db.RunProc("Update DB_USER_FILE Set [Mini]=@Mini Where ID=@ID", Parms);
					Db.Dispose();
				}

			}

		}

		/// <summary>
		/// 整理编号列表
		/// </summary>
		private static string SafeIds(string ids)
		{
			// A null list gives an empty string, which callers take as nothing to do.
			if (ids == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (String part in ids.Split(',')) {
				int n;
				// Each comma-separated part is kept only if it parses as an int, so "3, x,7"
				// becomes "3,7". Only digits and commas can reach the IN lists below.
				if (int.TryParse(part.Trim(), out n)) {
					if (sb.Length>0) sb.Append(",");
					sb.Append(n);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 整理排序字段
		/// </summary>
		private static string OrderClause(string order)
		{
			// A null order sorts by ID.
			if (order == null) return "ID";
			foreach (char c in order) {
				if (!(Char.IsLetterOrDigit(c) || c=='_' || c==' ' || c==',' || c=='.' || c=='[' || c==']')) return "ID";
			}
			return order;
		}
		
		/// <summary>
		/// 批删文件
		/// </summary>
		public int Delete(string ids)
		{
			int Count = 0;
			// If no valid IDs are left, the method returns 0 before any database work.
			ids = SafeIds(ids);
			if (ids == "") return 0;
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;
			// The stored paths must be read before the rows are deleted, because after the delete
			// there is no way left to find the files.
			Db.RunProc("Select Normal, Mini From DB_USER_FILE Where ID In (" + ids + ")", out Dr);
			while (Dr.Read()) {
				String NormalPath = Base.mapPath(Base.toString(Dr.GetValue(0)));
				if (System.IO.File.Exists(NormalPath)) System.IO.File.Delete(NormalPath);
				NormalPath = Base.mapPath(Base.toString(Dr.GetValue(1)));
				// The preview is deleted the same way; a file that is not on disk is skipped, not
				// an error.
				if (System.IO.File.Exists(NormalPath)) System.IO.File.Delete(NormalPath);
			}
			Dr.Close();
			// Returns the number of rows deleted, which can be lower than the number of IDs given
			// if some do not exist.
			Count = Db.RunProc("Delete From DB_USER_FILE Where ID In ("+ids+")");
			// Refreshes the site totals in DB_STAT after the rows are gone.
			Refrished();
			Db.Dispose();
			return Count;
		}
		/// <summary>
		/// 批量共享文件
		/// </summary>
		public int Share(string ids)
		{
			int Count = 0;
			// Invalid or empty ID lists return 0 without opening a connection. Otherwise every
			// listed row is marked shared with 1.
			if (SafeIds(ids) == "") return 0;
			DbProvider Db = new DbProvider();
			Count =	Db.RunProc("Update DB_USER_FILE Set [Share]=1 Where ID In (" + SafeIds(ids) + ")");
			Db.Dispose();
			return Count;
		}
		/// <summary>
		/// 批量取消文件共享
		/// </summary>
		public int Noshare(string ids)
		{
			int Count = 0;
			if (SafeIds(ids) == "") return 0;
			DbProvider Db = new DbProvider();
			// The reverse of Share: every listed row gets 0, which FileResults.ShareName shows as
			// not shared.
			Count =	Db.RunProc("Update DB_USER_FILE Set [Share]=0 Where ID In (" + SafeIds(ids) + ")");
			Db.Dispose();
			return Count;
		}
		/// <summary>
		/// 文件下载计数
		/// </summary>
		public void Download(int id)
		{
			int Count = 0;
			DbProvider Db = new DbProvider();
			OleDbParameter[] Parms = {
				Db.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};
			// Adds one to DCount for the row; an unknown ID changes nothing.
			Count =	Db.RunProc("Update DB_USER_FILE Set DCount=DCount+1 Where ID=@ID", Parms);
			Db.Dispose();
		}
		/// <summary>
		/// 删除单个文件资料
		/// </summary>
		public void Clear(int id)
		{
			DbProvider Db = new DbProvider();
			OleDbParameter[] Parms = {
				Db.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};
			// Only the row is removed. Unlike Delete, the files on disk stay, and Refrished is not
			// called.
			Db.RunProc("Delete From DB_USER_FILE Where ID=@ID", Parms);
			Db.Close();
		}

		/// <summary>
		/// 计算文件数
		/// </summary>
		public void Refrished()
		{
			String SQL;
			DbProvider Db = new DbProvider();
			//统计
			SQL = "Select Count(*), Sum(Length), ";
			// Date() in this query is the current date, so this third column counts rows whose
			// Date is later than that.
			SQL+= "(Select Count(*) From DB_USER_FILE Where Date>Date()) ";
			SQL+= "From DB_USER_FILE ";
			OleDbDataReader Dr;
			Db.RunProc(SQL, out Dr);
			if (Dr.Read()) {
				// The parameters are built from the reader before it is closed, because after
				// Close its values can no longer be read.
				OleDbParameter[] Parms = {
					Db.MakeInParam("@Files", OleDbType.Integer, 8, Base.toInt(Dr.GetValue(0))),
					Db.MakeInParam("@Files_Length", OleDbType.Integer, 8, Base.toInt(Dr.GetValue(1))),
					Db.MakeInParam("@Today_Files", OleDbType.Integer, 8, Base.toInt(Dr.GetValue(2)))
				};
				Dr.Close();
				SQL = "Update DB_STAT Set [Files]=@Files, [Files_Length]=@Files_Length, [Today_Files]=@Today_Files";
				int Count = Db.RunProc(SQL, Parms);
				// If at least one DB_STAT row was updated, the whole table is selected and passed
				// on with the stat_site.xml path under sysLocal.
				if (Count>0) {
					SQL = "Select * From DB_STAT";
					Db.RunProc(SQL, Base.sysLocal + "/resource/includes/xmls/stat_site.xml");
				} else {
					// When no DB_STAT row was updated, Site.Refrished_Stat is called instead.
					Site s = new Site();
					s.Refrished_Stat();
				}
			}
			else Dr.Close();
			Db.Dispose();
		}

		/// <summary>
		/// 获取共享文件
		/// </summary>
		public OleDbDataReader GetShare(int userid, string order)
		{
			String SQL;
			order = OrderClause(order);
			DbProvider Db = new DbProvider();
			OleDbDataReader Dr = null;
			// Columns 9 and 10 add the download count and remark, and the subquery puts the
			// owner's Nick at index 11.
			SQL = "Select ID, Name, UserID, Normal, Mini, Length, Extension, Share, Date, DCount, Remark, ";
			SQL+= "(Select Nick From DB_USER Where ID=DB_USER_FILE.UserID) ";
			SQL+= "From DB_USER_FILE Where Share=1  ";
			// userid is an int, so it is joined straight into the text. A value of 0 or less lists
			// shared files from every user.
			if (userid>0) SQL+= "And UserID=" + userid + " ";
			SQL+= "Order By " + order;
			Db.RunProc(SQL, out Dr);
			return Dr;
		}

		/// <summary>
		/// 获取共享文件
		/// </summary>
		public FileResults[] GetShare(int userid, string order, int currentPage, int pageSize, ref int numResults)
		{
			numResults = 0;
			
			// Paged the same way as the GetAll overload, but it also fills DCount, Remark and
			// Author from indexes 9 to 11.
			OleDbDataReader Dr = GetShare(userid, order);
			FileResults[] Results = new FileResults[pageSize];
			int i = 0;

			int Start = (currentPage - 1) * pageSize;
			if(Start <= 0) Start = 1;
			for (int j=0;j<Start-1;j++) {
				if (!Dr.Read()) break;
				numResults++;
			}

			if (Start > 1) {
				if (Dr.Read()) numResults++;
			}

			while (Dr.Read()) {
				if (i<pageSize) {
					Results[i] = new FileResults();
					Results[i].ID = Base.toInt(Dr.GetValue(0));
					Results[i].Name = Base.toString(Dr.GetValue(1));
					Results[i].UserID = Base.toInt(Dr.GetValue(2));
					Results[i].Normal = Base.toString(Dr.GetValue(3));
					Results[i].Mini = Base.toString(Dr.GetValue(4));
					Results[i].Length = Base.toLong(Dr.GetValue(5));
					Results[i].Extension = Base.toString(Dr.GetValue(6));
					Results[i].Share = Base.toInt(Dr.GetValue(7));
					Results[i].Date = Base.toDateTime(Dr.GetValue(8));
					Results[i].DCount = Base.toInt(Dr.GetValue(9));
					Results[i].Remark = Base.toString(Dr.GetValue(10));
					Results[i].Author = Base.toString(Dr.GetValue(11));
					i++;
				}
				numResults++;
			}
			Dr.Close();
			if (i==pageSize) return Results;
			FileResults[] Results2 = new FileResults[i];
			Array.Copy(Results, Results2, i);
			return Results2;
		}

	}

	/// <summary>
	/// (附件) - 自定义数据属性
	/// </summary>
	public class FileResults
	{
		private int m_id;
		private String m_name, m_author, m_normal, m_mini, m_extension, m_sharename, m_remark;
		private int m_userid, m_share, m_dcount;
		private Int64 m_length;
		private DateTime m_date;

		public int ID { get { return m_id; } set { m_id = value; } }
		public String Name { get { return m_name; } set { m_name = value; } }
		public int UserID { get { return m_userid; } set { m_userid = value; } }
		public String Author { get { return m_author; } set { m_author = value; } }
		public String Normal { get { return m_normal; } set { m_normal = value; } }
		public String Mini { get { return m_mini; } set { m_mini = value; } }
		public Int64 Length { get { return m_length; } set { m_length = value; } }
		public String Extension { get { return m_extension; } set { m_extension = value; } }
		public int Share { get { return m_share; } set { m_share = value; } }
		/// <summary>
		/// The getter builds HTML from Share alone: 0 gives grey "不共享", and any other value gives
		/// green "共享".
		/// </summary>
		public String ShareName { get { return (m_share==0)?"<font color=\"#696969\">不共享</font>":"<font color=\"#009900\">共享</font>"; } set { m_sharename = value; } }
		public String Remark { get { return m_remark; } set { m_remark = value; } }
		public DateTime Date { get { return m_date; } set { m_date = value; } }
		public int DCount { get { return m_dcount; } set { m_dcount = value; } }
	}

}
