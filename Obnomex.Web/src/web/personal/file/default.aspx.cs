/*
 * Lists the files uploaded by the signed-in user, 12 per page, with an optional search key and a
 * sorder that defaults to "Date Desc". Page_Load writes the page, key and sort back into the form
 * fields, binds rFile from _File.GetMy, and reports the count, page size and page count before
 * drawing the pager. The OnInit wiring sits above the field declarations, and that placement does
 * not affect when Page_Load runs.
 */
namespace Obnomex.Web.Personal.File
{
	using System;

	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;

	/// <summary>
	/// _Default 的摘要说明。
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.WebControls.Repeater rFile;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;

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

		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int iCount = 0;
			// The author comes from the session ID, so no request parameter chooses whose files
			// are listed.
			int author = Base.toInt(Base.getSession("ID"));
			// Any PageID that converts to zero or less is treated as page 1.
			int pageid = Base.toInt(Request.Params["PageID"]) <=0?1:Base.toInt(Request.Params["PageID"]);
			int Size = 12;

			string key = Base.toString(Request.Params["searchkey"],"").Trim();
			string sort = Base.toString(Request.Params["sorder"],"Date Desc");

			// Every & in the filtered URL becomes |, so the hidden value carries no ampersands.
			this.returnurl.Value = Base.filterurl("returnurl").Replace("&","|");

			this.pageid.Value = pageid.ToString();
			this.searchkey.Value = key;
			this.sorder.Value = sort;

			_File aFile = new _File();

			// iCount is filled through ref by GetMy and used for the count line and the pager.
			rFile.DataSource = aFile.GetMy(key,author,sort,pageid,Size, ref iCount); rFile.DataBind();

			// For example, 25 files give Ceiling(25 / 12.0) = 3 pages. The count line also prints
			// this value.
			int iPageCount = (int)Math.Ceiling((double)iCount/(double)Size);

			// Pager links carry only the sort and the key, because the author is always taken from
			// the session.
			string myUrl = "default.aspx?sorder=" + HttpUtility.UrlEncode(sort) + "&searchkey=" + HttpUtility.UrlEncode(key) + "&pageid=";

			lStat.Text = "共有 <label>"+iCount+"</label> 个文件，每页显示 <label>"+Size+"</label> 条，共 <label>"+iPageCount+"</label> 页";
			lPage.Text = Common.Output_Pages(myUrl,pageid,iPageCount);

			Common.Output_Meta(luiTitle,"我上传的文件","我上传的文件","personal.js","");
		}
	}
}
