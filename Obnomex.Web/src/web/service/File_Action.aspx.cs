/*
 * Performs actions on a member's uploaded files and then redirects: a request whose ticket
 * Base.isNull reports as empty goes to the sign-in page, and the rest dispatch on Command. Delete,
 * share and unshare pass the File list through MyFiles so only IDs whose record belongs to the
 * session member reach the data call, record the outcome with setAction (0 success, 1 failure) and
 * redirect to the return URL or the file list. File_Modify checks ownership itself before changing
 * a file.
 */
using System;
using System.Web.UI;
using System.IO;

using Obnomex.Components.Data;

namespace Obnomex.Web.Service
{
	using System;

	/// <summary>
	/// File_Action 的摘要说明。
	/// </summary>
	public class File_Action : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            Response.Buffer=true;
			Response.ExpiresAbsolute = System.DateTime.Now.AddHours(-1);
			Response.Expires=0;
			Response.CacheControl = "no-cache";

			if(Base.isNull(Base.getTicket(true)))
			{
				// Ampersands in the return URL become | so the whole URL survives as the single
				// returnurl query value.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&","|"));
			}
			else
			{
				switch(Request.Params["Command"])
				{
					case "File_Delete":File_Delete();break;
					case "File_Share":File_Share();break;
					case "File_Noshare":File_Noshare();break;
					case "File_Modify":File_Modify();break;
					// Default does no work and issues no redirect.
					default:Default();break;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void File_Delete()
		{
            string returnurl;

			// This check comes first because MyFiles splits Request.Params["File"] directly.
			if(Base.isNull(Request.Params["File"]))
			{
				Base.setAction(1,"对不起！删除文件失败，您没有选择任何文件。");
			}
			else
			{
				_File objFile=new _File();

				#region "删除文件"
				// Times is the count Delete reports; zero selects the failure message.
				int Times=objFile.Delete(MyFiles(objFile));
				#endregion

				if(Times>0)
				{
					Base.setAction(0,"恭喜您！删除文件成功，有 " + Times + " 个文件被删除。");
				}
				else
				{
					Base.setAction(1,"对不起！删除文件失败。");
				}
			}

            returnurl=Base.returnUrl("../personal/file/default.aspx");
			Response.Redirect(returnurl);
		}

		private void File_Share()
		{
            string returnurl;

			if(Base.isNull(Request.Params["File"]))
			{
                Base.setAction(1,"对不起！设置文件为共享失败，您没有选择任何文件。");
			}
			else
			{
				_File objFile=new _File();

				#region "设置文件为共享"
				int Times=objFile.Share(MyFiles(objFile));
				#endregion

				if(Times>0)
				{
					Base.setAction(0,"恭喜您！设置文件为共享成功，有 " + Times + " 个文件被设为共享。");
				}
				else
				{
					Base.setAction(1,"对不起！设置文件为共享失败。");
				}
			}

            returnurl=Base.returnUrl("../personal/file/default.aspx");
			Response.Redirect(returnurl);
		}

		private void File_Noshare()
		{
            string returnurl;
			
			if(Base.isNull(Request.Params["File"]))
			{
				Base.setAction(1,"对不起！取消共享文件失败，您没有选择任何文件。");
			}
			else
			{
				_File objFile=new _File();

				#region "取消文件共享"
				int Times=objFile.Noshare(MyFiles(objFile));
				#endregion

				if(Times>0)
				{
					Base.setAction(0,"恭喜您！取消共享文件成功，取消了 " + Times + " 个文件的共享。");
				}
				else
				{
					Base.setAction(1,"对不起！取消共享文件失败。");
				}
			}

            returnurl=Base.returnUrl("../personal/file/default.aspx");
			Response.Redirect(returnurl);
		}

		private void File_Modify()
		{
			string returnurl="";
			int MemberID=Base.toInt(Base.getSession("ID"));
			int FileID=Base.toInt(Request.Params["fileid"]);

			if(Base.isNull(Request.Params["name"]))
			{
				Base.setAction(1,"对不起！修改文件信息失败，名称不能为空。");
				returnurl=Base.sysLocal + "/web/personal/file/detail.aspx?fileid=" + FileID;
			}
			else
			{
				_File objFile=new _File();

				#region "修改文件"
				System.Collections.Hashtable hFile=objFile.Detail(FileID);
				// && short-circuits, so Modify runs only for an existing file owned by the session
				// member; any failure sends the member back to that file's detail page.
				if(hFile!=null && Base.toInt(hFile["UserID"])==MemberID && objFile.Modify(FileID,Request.Params["name"],Base.toInt(Request.Params["share"]),Request.Params["content"]))
				{
					Base.setAction(0,"恭喜您！修改文件信息成功。");
					returnurl=Base.sysLocal + "/web/personal/file/default.aspx";
				}
				else
				{
					Base.setAction(1,"对不起！修改文件信息失败。");
					returnurl=Base.sysLocal + "/web/personal/file/detail.aspx?fileid=" + FileID;
				}
				#endregion
			}
            
			Response.Redirect(returnurl);
        }

		/// <summary>
		/// 选中的文件中属于当前会员的 ID
		/// </summary>
		private string MyFiles(_File objFile)
		{
			// Builds a comma list with a trailing comma: selecting 3,7,9 where 7 belongs to
			// someone else returns "3,9,", and a selection with no owned file returns an empty
			// string.
			string ids="";
			foreach(string id in Request.Params["File"].Split(','))
			{
				System.Collections.Hashtable hFile=objFile.Detail(Base.toInt(id));
				// Each selected ID costs one Detail lookup.
				if(hFile!=null && Base.toInt(hFile["UserID"])==Base.toInt(Base.getSession("ID"))) ids+=id+",";
			}
			return ids;
		}

		private void Default()
		{
		}
	}
}
