/*
 * Prepares the upload form after checking the caller's rights. The user is loaded by the session
 * ID, and anyone without a record is sent to signin.aspx. The user's grade is then loaded, and
 * unless it exists and its canUpload is 1, the user is sent to the personal default page. On
 * success the allowed extensions and the user id go into hidden fields, and the progress bar is
 * registered on bupload.
 */
namespace Obnomex.Web.Personal.File
{
	using System;

	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;
	using Obnomex.Components.Data;
	using Obnomex.Components.Module;

	/// <summary>
	/// uploadid 的摘要说明。
	/// </summary>
	public class uploadid : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luExtension;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _upload_extensions;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _upload_userid;
		protected System.Web.UI.HtmlControls.HtmlInputButton bupload;

		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			User usr = new User();Hashtable user = usr.Detail(Base.toInt(Base.getSession("ID")));
			
			if (user == null)
			{
				Base.setAction(1,"对不起！您还没有登录或者离开太久，请先登录。");
				// Each '&' in the return URL becomes '|', so the whole value stays one returnurl
				// query parameter instead of splitting into several.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&","|"));
				return;
			}
			
			Grade grd = new Grade();Hashtable grade = grd.Detail(Base.toInt(user["GradeID"]));

			if (grade == null)
			{
				Base.setAction(1,"对不起！您所在的分组没有上传文件权限。");
				Response.Redirect(Base.sysLocal + "/web/personal/default.aspx");
				return;
			}

			// A grade that exists but has canUpload other than 1, such as 0, gets the same message
			// and redirect as a missing grade.
			if(Base.toInt(grade["canUpload"]) != 1)
			{
				Base.setAction(1,"对不起！您所在的分组没有上传文件权限。");
				Response.Redirect(Base.sysLocal + "/web/personal/default.aspx");
				return;
			}

			_upload_extensions.Value = Config.uodExtensions;
			_upload_userid.Value = Base.toString(Base.getSession("ID"));
			luExtension.Text = Config.uodExtensions;

			Upload upld = new Upload();upld.RegisterProgressBar(bupload);

			Common.Output_Meta(luiTitle,"上传新文件","上传新文件","personal.js","");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "uploadid";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
