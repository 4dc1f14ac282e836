/*
 * Looks up a file record by the fileid request parameter. When a record exists, it calls
 * _File.Download on it and redirects to the value in the record's Normal field. When no record
 * exists, it passes a message to Base.setAction and sends the browser to default.aspx.
 */
namespace Obnomex.Web.File
{
	using System;

	using System.IO;
	using System.Collections;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;

	/// <summary>
	/// Download 的摘要说明。
	/// </summary>
	public class Download : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			int fileid = Base.toInt(Request.Params["fileid"]);

			_File aFile = new _File();

			Hashtable item = aFile.Detail(fileid);

			if (item == null)
			{
				Base.setAction(1,"对不起！此文件不存在或已被删除。");
				Response.Redirect("default.aspx");
				return;
			}
			else
			{
				// Download must come first, because Response.Redirect ends the response and
				// nothing after it runs.
				aFile.Download(fileid);
				Response.Redirect(Base.toString(item["Normal"]));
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
