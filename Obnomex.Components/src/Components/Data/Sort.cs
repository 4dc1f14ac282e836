/*
 * Reads and writes forum categories in DB_SORT, and their per-grade access links in DB_SORT_GRADE,
 * through DbProvider, which each method opens and disposes itself. The list methods first run a
 * count query to size an array, then fill it from a reader and trim it to the rows read, so each
 * list query and its count query must share one filter. Categories form a tree: Add and Edit store
 * IDPath and NamePath built from the parent's Detail row. After a successful write, Add, Edit and
 * Delete re-run the root-category query with the sort_roots.xml path. Popem writes the grade links
 * and the flags that ReadPopem and PostPopem later test.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Web;

namespace Obnomex.Components.Data
{
	public class Sort
	{
		public Sort()
		{}

		/// <summary>
		/// Returns the direct children of parentid, ordered by ID, each with its DB_TOPIC topic
		/// count, and sets numResults to the number of rows read.
		/// </summary>
		public SortResults[] GetAll(int parentid, ref int numResults)
		{
			numResults = 0;
			int i = 0;
			// The array length comes from GetCount, which uses the same ParentID filter as the
			// select below.
			int s = GetCount(parentid);
			SortResults[] things = new SortResults[s]; 
			
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;

			OleDbParameter[] parms={
				DB.MakeInParam("@ParentID",OleDbType.Integer,8,parentid)
			};
						
			string sql="Select ID, Name, Remark, Tags, Icon, ParentID, ReadPopem, PostPopem, (Select Count(*) From DB_TOPIC Where SortID=DB_SORT.ID) As TCount ";
			sql+="From DB_SORT Where ParentID=@ParentID Order By ID";
			
			DB.RunProc(sql, parms,out dr);
			while(dr.Read())
			{
				things[i]=new SortResults();
				things[i].ID=Base.toInt(dr.GetValue(0));
				things[i].Name=Base.toString(dr.GetValue(1));
				things[i].Remark=Base.toString(dr.GetValue(2));
				things[i].Tags=Base.toString(dr.GetValue(3));
				things[i].Icon=Base.toString(dr.GetValue(4));
				things[i].ParentID=Base.toInt(dr.GetValue(5));
				things[i].ReadPopem=Base.toInt(dr.GetValue(6));
				things[i].PostPopem=Base.toInt(dr.GetValue(7));
				things[i].TCount=Base.toInt(dr.GetValue(8));
				i++;
			}
			dr.Close();
			DB.Dispose();
		
			SortResults[] t;
			// Since things has length s, i cannot go past s here, so this branch only runs when i
			// equals s. Either way the result holds exactly the rows read: for example, s=5 with 3
			// rows read gives numResults=3 and a 3-element array.
			if(i>=s)
			{
				numResults=s;
				t=new SortResults[i];
				Array.Copy(things,t,s);
			}
			else
			{
				numResults=i;
				t=new SortResults[i];
				Array.Copy(things,t,i);
			}
			return t;
		}

		/// <summary>
		/// Counts the direct children of parentid, returning 0 when the reader yields no row.
		/// </summary>
		public int GetCount(int parentid)
		{
			int _return_value=0;
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;
			OleDbParameter[] parms={
				DB.MakeInParam("@ParentID",OleDbType.Integer,8,parentid)
			};
	
			DB.RunProc("Select Count(*) From DB_SORT Where ParentID=@ParentID", parms,out dr);
				if(dr.Read())
			_return_value=Base.toInt(dr.GetValue(0));
			dr.Close();
			DB.Dispose();
			return _return_value;
		}
		/// <summary>
		/// 返回相应SORT。
		/// </summary>
		/// <param name="gradeid">会员等级ID</param>
		/// <param name="numResults">总记录数</param>
		public SortResults[] GetMySorts(int gradeid, ref int numResults)
		{
			numResults = 0;
			int i = 0;
			int s = GetMySortCount(gradeid);
			SortResults[] things = new SortResults[s]; 
			
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;

			OleDbParameter[] parms={
				DB.MakeInParam("@GradeID",OleDbType.Integer,8,gradeid)
			};
			
			// Returns categories with PostPopem 0 or a link for this grade, with any Action,
			// ordered by IDPath so that children follow their parent. GetMySortCount must use the
			// same filter to size the array.
			string sql="Select ID, Name, IDPath, NamePath From DB_SORT Where ( PostPopem=0 Or Exists(Select * From DB_SORT_GRADE Where SortID=DB_SORT.ID And GradeID=@GradeID) ) Order By IDPath";
			
			DB.RunProc(sql, parms,out dr);
			while(dr.Read())
			{
				things[i]=new SortResults();
				things[i].ID=Base.toInt(dr.GetValue(0));
				things[i].Name=Base.toString(dr.GetValue(1));
				things[i].IDPath=Base.toString(dr.GetValue(2));
				things[i].NamePath=Base.toString(dr.GetValue(3));
				i++;
			}
			dr.Close();
			DB.Dispose();
		
			SortResults[] t;
			// Trims to the rows read, as in GetAll.
			if(i>=s)
			{
				numResults=s;
				t=new SortResults[i];
				Array.Copy(things,t,s);
			}
			else
			{
				numResults=i;
				t=new SortResults[i];
				Array.Copy(things,t,i);
			}
			return t;
		}

		public int GetMySortCount(int gradeid)
		{
			int _return_value=0;
			string sql="";
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;
			OleDbParameter[] parms={
				DB.MakeInParam("@GradeID",OleDbType.Integer,8,gradeid)
			};
			sql="Select Count(*) From DB_SORT Where ( PostPopem=0 Or Exists(Select * From DB_SORT_GRADE Where SortID=DB_SORT.ID And GradeID=@GradeID) )";
			DB.RunProc(sql, parms,out dr);
				if(dr.Read())
			_return_value=Base.toInt(dr.GetValue(0));
			dr.Close();
			DB.Dispose();
			return _return_value;
		}
		/// <summary>
		/// 返回最后一条记录的ID。
		/// </summary>
		public int LastID()
		{
			// Takes Max(ID) over the whole table, which Add treats as the ID of the row it just
			// inserted. An empty table still yields one row holding NULL, and that value is passed
			// to Base.toInt.
			int _return_value=0;
			DbProvider DB=new DbProvider();
			OleDbDataReader dr;
	
			DB.RunProc("Select Max(ID) From DB_SORT", out dr);
				if(dr.HasRows)
			{
				dr.Read();
				_return_value=Base.toInt(dr.GetValue(0));
			}
			dr.Close();
			DB.Dispose();
			return _return_value;
		}
		/// <summary>
		/// 返回指定记录的明细。
		/// </summary>
		/// <param name="id">唯一标识</param>
		public Hashtable Detail(int id)
		{
			// Returns one entry per column of the matching row, keyed by column name, or null when
			// no row has this ID; Add reads the parent's IDPath and NamePath from it.
			Hashtable ht;
			string sql = "";
			DbProvider DB = new DbProvider();
			OleDbDataReader dr;
			OleDbParameter[] parms = {
				DB.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};

			sql = "Select * From DB_SORT Where ID=@ID";
	
			DB.RunProc(sql, parms, out dr);
			if (dr.HasRows)
			{
				ht = new Hashtable();
				dr.Read();
				for (int i = 0; i < dr.FieldCount; i++)
				{
					//0. 第一个参数是Hashtable信息的关键字 i表示位置，getName(i)，当前位置的取名
					//1. 第二个参数，是当前所在i位置的具体的值
					ht.Add(dr.GetName(i),dr.GetValue(i));
				}
			}
			else
				ht = null;
			dr.Close();
			DB.Dispose();
			return ht;
		}

		/// <summary>
		/// Finds a category by name among the children of parentid. The name goes through
		/// Base.formatSql before binding, the same step Add applies before storing it, so the
		/// lookup compares against the stored form. Returns null when nothing matches; if several
		/// rows match, the first one read is used.
		/// </summary>
		public Hashtable Detail(string name, int parentid)
		{
			Hashtable ht;
			string _name = Base.formatSql(name);
			string sql="";
			DbProvider DB=new DbProvider();
			OleDbDataReader dr;
			OleDbParameter[] parms={
				DB.MakeInParam("@Name",OleDbType.VarChar,255, _name),
				DB.MakeInParam("@ParentID",OleDbType.Integer,8,parentid)
			};
			
			sql="Select * From DB_SORT Where Name=@Name And ParentID=@ParentID";
			DB.RunProc(sql, parms,out dr);
				if(dr.HasRows)
			{
				ht=new Hashtable();
				dr.Read();
				for(int i=0;i<dr.FieldCount;i++)
				{
					ht.Add(dr.GetName(i),dr.GetValue(i));
				}
			}
			else
				ht=null;
			dr.Close();
			DB.Dispose();
			return ht;
		}
		
		// 用于权限判断

		public bool ReadPopem(int id, int gradeid)
		{
			string sql;
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;
			// True when the category exists and either its ReadPopem flag is 0, which lets every
			// grade through, or DB_SORT_GRADE links it to this grade with Action 0. An unknown id
			// gives false. Both values are ints, so they enter the SQL text as digits.
			sql="Select * From DB_SORT Where ID="+id+" And (ReadPopem=0 Or Exists(Select * From DB_SORT_GRADE Where SortID=DB_SORT.ID And GradeID="+gradeid+" And Action=0))";
			DB.RunProc(sql, out dr);
			
			bool t=dr.HasRows;
			dr.Close();
			DB.Dispose();
			return t;
		}

		public bool PostPopem(int id, int gradeid)
		{
			string sql;
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;
			// Same test for posting: either the PostPopem flag is 0 or a link with Action 1
			// exists.
			sql="Select * From DB_SORT Where ID="+id+" And (PostPopem=0 Or Exists(Select * From DB_SORT_GRADE Where SortID=DB_SORT.ID And GradeID="+gradeid+" And Action=1))";
			DB.RunProc(sql, out dr);
			
			bool t=dr.HasRows;
			dr.Close();
			DB.Dispose();
			return t;
		}


		/// <summary>
		/// Inserts a child of parentid, then fills in its tree paths and refreshes the root list.
		/// The result reflects the path update, so true needs both the insert and the update to
		/// affect a row.
		/// </summary>
		public bool Add(string name, string remark, string iconurl, HttpPostedFile icon, int parentid, string tags)
		{
			int k=0;
			string sql="";
			string _name=Base.formatSql(name);
			string _remark=Base.formatSql(remark);
			// Spaces, including the ideographic space U+3000, become commas: "a  b c" becomes "a,b
			// c" after the double-space pass and "a,b,c" after the single-space pass.
			string _tags=Base.formatSql(Base.toString(tags, "").Replace("\u3000", ",").Replace("  ", ",").Replace(" ", ","));
			string _icon=iconurl;
			//1. 上传图片
			if(icon!=null && !Base.isNull(icon.FileName))
			{
				// Runs only for an uploaded file with a name. Any file at iconurl is deleted, the
				// upload is saved under the system_option folder with a sort_ prefix, and that new
				// path replaces iconurl as the stored Icon.
				string ext=Base.fileExtension(icon.FileName);
				string cfilename="sort_"+Base.markFilename(ext);
				string cpath=Base.sysLocal+Config.uodPath+"system_option/";
				string _cpath=Base.mapPath(cpath);
				// Creates the folder on first use so the save below has a target.
				if(!System.IO.Directory.Exists(_cpath)) System.IO.Directory.CreateDirectory(_cpath);
				if(!Base.isNull(_icon) && System.IO.File.Exists(Base.mapPath(_icon)))
				{
					System.IO.File.Delete(Base.mapPath(_icon));
				}
				Obnomex.Components.Plus.Picture.HeaderSaveAs(cpath+cfilename, 96, 96, icon);
				_icon=cpath+cfilename;
			}


			// 2. 保存数据。
			DbProvider DB=new DbProvider();
			OleDbParameter[] parms={
				DB.MakeInParam("@Name",OleDbType.VarChar,250,_name),
				DB.MakeInParam("@Remark", OleDbType.VarChar, 255, _remark),
				DB.MakeInParam("@Icon"  , OleDbType.LongVarChar, 102400, _icon),
				DB.MakeInParam("@ParentID",OleDbType.Integer,8,parentid),
				DB.MakeInParam("@Tags",OleDbType.VarChar,255,_tags)
			};
	
			sql="Insert Into DB_SORT ([Name], [Remark], [Icon], [ParentID], [Tags]) Values(@Name, @Remark, @Icon, @ParentID, @Tags)";
	
			k=DB.RunProc(sql, parms);
			if(k>0)
			{
				// Detail returns null when parentid matches no row, as for a root with parentid 0
				// when no row has ID 0; the paths then start from an empty prefix.
				Hashtable ht = this.Detail(parentid);	
				int lastid=this.LastID();
				// Paths are '-'-separated chains ending with this row: parent IDPath "-3" and new
				// ID 7 give "-3-7", and a root gives "-7". NamePath is built the same way from
				// names.
				string _id_path=(ht==null?"":ht["IDPath"])+"-"+lastid.ToString();
				string _name_path=(ht==null?"":ht["NamePath"])+"-"+_name;
				OleDbParameter[] parms2={
					DB.MakeInParam("@IDPath", OleDbType.VarChar,250,_id_path),
					DB.MakeInParam("@NamePath", OleDbType.VarChar,255,_name_path),
					DB.MakeInParam("@ID", OleDbType.Integer,8,lastid)
				};
				sql="Update DB_SORT Set IDPath=@IDPath, NamePath=@NamePath Where ID=@ID";
				k=DB.RunProc(sql, parms2);

				// Refreshes the root list with counts of topics having ParentID 0 and State 1,
				// passing the sort_roots.xml path to RunProc; Edit and Delete repeat this after
				// their writes.
				sql="Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
				DB.RunProc(sql, Base.sysLocal+"/resource/includes/xmls/sort_roots.xml");
			}			
			
			DB.Dispose();
			return (k>0);
		}

		/// <summary>
		/// Updates the name, remark, tags, icon and both paths of category id; ParentID is left
		/// unchanged. The paths come from _parent_detail, expected in the shape Detail returns, and
		/// null is treated as a root.
		/// </summary>
		public bool Edit(int id, string name, string remark, string iconurl, HttpPostedFile icon, Hashtable _parent_detail, string tags)
		{
			int k=0;
			string sql="";
			string _name=Base.formatSql(name);
			string _remark=Base.formatSql(remark);
			// Same tag normalization as Add.
			string _tags=Base.formatSql(Base.toString(tags, "").Replace("\u3000", ",").Replace("  ", ",").Replace(" ", ","));
			string _icon=iconurl;
			// Built as in Add: the parent's IDPath plus '-' plus this id, e.g. "-3" and 7 give
			// "-3-7".
			string _id_path=(_parent_detail==null?"":_parent_detail["IDPath"])+"-"+id.ToString();
			string _name_path=(_parent_detail==null?"":_parent_detail["NamePath"])+"-"+_name;

			//1. 上传图片
			if(icon!=null && !Base.isNull(icon.FileName))
			{
				// Same icon replacement as Add.
				string ext=Base.fileExtension(icon.FileName);
				string cfilename="sort_"+Base.markFilename(ext);
				string cpath=Base.sysLocal+Config.uodPath+"system_option/";
				string _cpath=Base.mapPath(cpath);
				if(!System.IO.Directory.Exists(_cpath)) System.IO.Directory.CreateDirectory(_cpath);
				if(!Base.isNull(_icon) && System.IO.File.Exists(Base.mapPath(_icon)))
				{
					System.IO.File.Delete(Base.mapPath(_icon));
				}
				Obnomex.Components.Plus.Picture.HeaderSaveAs(cpath+cfilename, 96, 96, icon);
				_icon=cpath+cfilename;
			}

			DbProvider DB=new DbProvider();
			OleDbParameter[] parms={		
				DB.MakeInParam("@Name",OleDbType.VarChar,250,_name),
				DB.MakeInParam("@Remark", OleDbType.VarChar, 255, _remark),
				DB.MakeInParam("@Tags", OleDbType.VarChar, 255, _tags),
				DB.MakeInParam("@Icon", OleDbType.LongVarChar, 102400, _icon),
				DB.MakeInParam("@IDPath", OleDbType.VarChar, 255, _id_path),
				DB.MakeInParam("@NamePath", OleDbType.VarChar, 255, _name_path),
				DB.MakeInParam("@ID",OleDbType.Integer,8,id)
			};
			
			sql="Update DB_SORT Set [Name]=@Name, [Remark]=@Remark, [Tags]=@Tags, [Icon]=@Icon, IDPath=@IDPath, NamePath=@NamePath Where ID=@ID ";
			// k is the number of rows updated, and the root list is refreshed only when it is
			// positive.
			k=DB.RunProc(sql, parms);

			if(k>0)
			{
				sql="Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
				DB.RunProc(sql, Base.sysLocal+"/resource/includes/xmls/sort_roots.xml");
			}

			
			DB.Dispose();
			return (k>0);
		}

		/// <summary>
		/// Removes the category row. Only when a row was actually deleted does it delete the icon
		/// file at iconurl and refresh the root list. DB_SORT_GRADE links and child categories are
		/// not touched here.
		/// </summary>
		public bool Delete(int id, string iconurl)
		{
			int k=0;
			string sql="";
			
			DbProvider DB=new DbProvider();
			OleDbParameter[] parms={	
				DB.MakeInParam("@ID",OleDbType.Integer,8,id)
			};
			
			sql="Delete From DB_SORT Where ID=@ID";
			k=DB.RunProc(sql, parms);

			if(k>0)
			{
				if(!Base.isNull(iconurl) && System.IO.File.Exists(Base.mapPath(iconurl)))
				{
					System.IO.File.Delete(Base.mapPath(iconurl));
				}
				sql="Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
				DB.RunProc(sql, Base.sysLocal+"/resource/includes/xmls/sort_roots.xml");
			}

			
			DB.Dispose();
			return (k>0);
		}

		/// <summary>
		/// Lists every grade with Checked set to the number of Action 0 (read) links between that
		/// grade and category id; after Popem this is 0 or 1. The array is sized by Grade.GetCount,
		/// which must count the same DB_GRADE rows.
		/// </summary>
		public GradeResults[] ReadGrade(int id)
		{
			int i=0;
			string sql="";
			Grade grade = new Grade();
			int s=grade.GetCount();
			GradeResults[] things = new GradeResults[s];
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;

			OleDbParameter[] parms={
				DB.MakeInParam("@ID",OleDbType.Integer,8,id)
			};
						
			sql="Select ID, Name, (Select Count(*) From DB_SORT_GRADE Where SortID=@ID And GradeID=DB_GRADE.ID And Action=0) As Checked From DB_GRADE";
			DB.RunProc(sql, parms, out dr);
			while(dr.Read())
			{
				things[i]=new GradeResults();
				things[i].ID=Base.toInt(dr.GetValue(0));
				things[i].Name=Base.toString(dr.GetValue(1));
				things[i].Checked=Base.toInt(dr.GetValue(2));
				i++;
			}
			dr.Close();
			DB.Dispose();
			GradeResults[] t;
			// Trims to the rows read, as in GetAll.
			if(i>=s)
			{
				t=new GradeResults[i];
				Array.Copy(things,t,s);
			}
			else
			{
				t=new GradeResults[i];
				Array.Copy(things,t,i);
			}
			return t;
		}

		/// <summary>
		/// Same as ReadGrade, but counts Action 1 (post) links.
		/// </summary>
		public GradeResults[] PostGrade(int id)
		{
			int i=0;
			string sql="";
			Grade grade = new Grade();
			int s=grade.GetCount();
			GradeResults[] things = new GradeResults[s];
			DbProvider DB=new DbProvider();
			OleDbDataReader dr=null;

			OleDbParameter[] parms={
				DB.MakeInParam("@ID",OleDbType.Integer,8,id)
			};

			sql="Select ID, Name, (Select Count(*) From DB_SORT_GRADE Where SortID=@ID And GradeID=DB_GRADE.ID And Action=1) As Checked From DB_GRADE";
			DB.RunProc(sql, parms, out dr);
			while(dr.Read())
			{
				things[i]=new GradeResults();
				things[i].ID=Base.toInt(dr.GetValue(0));
				things[i].Name=Base.toString(dr.GetValue(1));
				things[i].Checked=Base.toInt(dr.GetValue(2));
				i++;
			}
			dr.Close();
			DB.Dispose();
			GradeResults[] t;
			if(i>=s)
			{
				t=new GradeResults[i];
				Array.Copy(things,t,s);
			}
			else
			{
				t=new GradeResults[i];
				Array.Copy(things,t,i);
			}
			return t;
		}

		/// <summary>
		/// Replaces all grade links of category id. Existing links are deleted first, then read
		/// links (Action 0) and post links (Action 1) are inserted for the listed grade IDs that
		/// exist in DB_GRADE. Always returns true.
		/// </summary>
		public bool Popem(int id, string readpopem, string postpopem)
		{
			string sql="";

			int _read_popem=0;
			int _post_popem=0;
			// IdList reduces each list to comma-joined integers before they are concatenated into
			// the inserts.
			string _read_ids=IdList(readpopem);
			string _post_ids=IdList(postpopem);
			DbProvider DB=new DbProvider();
			OleDbParameter[] parms={	
				DB.MakeInParam("@ID",OleDbType.Integer,8,id)
			};
			
			sql="Delete From DB_SORT_GRADE Where SortID=@ID";
			DB.RunProc(sql, parms);

			if(!Base.isNull(_read_ids))
			{
				sql="Insert Into DB_SORT_GRADE ([GradeID], [SortID], [Action]) Select ID, "+id+", 0 From DB_GRADE Where ID In ("+_read_ids+") ";
				// The flag becomes 1 only if at least one grade was linked. For example, "2,9"
				// where only grade 2 exists inserts one row and sets 1, while an empty or
				// all-unknown list leaves 0, which ReadPopem treats as open to all grades.
				if(DB.RunProc(sql)>0) _read_popem=1;
			}
			if(!Base.isNull(_post_ids))
			{
				sql="Insert Into DB_SORT_GRADE ([GradeID], [SortID], [Action]) Select ID, "+id+", 1 From DB_GRADE Where ID In ("+_post_ids+") ";
				if(DB.RunProc(sql)>0) _post_popem=1;
			}
			OleDbParameter[] parms2={
				DB.MakeInParam("@ReadPopem", OleDbType.Integer, 8, _read_popem),
				DB.MakeInParam("@PostPopem", OleDbType.Integer, 8, _post_popem),
				DB.MakeInParam("@ID", OleDbType.Integer, 8, id)
			};
			// Flags are written after the links, so they reflect what was actually inserted.
			sql="Update DB_SORT Set ReadPopem=@ReadPopem, PostPopem=@PostPopem Where ID=@ID";
			DB.RunProc(sql, parms2);

			DB.Dispose();
			return true;
		}

		/// <summary>
		/// Splits on commas and keeps only the pieces that parse as int after trimming, re-written
		/// by ToString: " 3, 4,abc" gives "3,4". Null, or input with no numbers, gives an empty
		/// string.
		/// </summary>
		private static string IdList(string ids)
		{
			if(ids==null) return "";
			System.Collections.Generic.List<string> list=new System.Collections.Generic.List<string>();
			foreach(string part in ids.Split(','))
			{
				int v;
				if(int.TryParse(part.Trim(), out v)) list.Add(v.ToString());
			}
			return string.Join(",", list.ToArray());
		}
	}
}
