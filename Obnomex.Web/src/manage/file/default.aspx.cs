/*
 * Lists uploaded files for managers holding the file permission, 12 per page. The list can be
 * narrowed by an optional user ID and search key, and is sorted by sorder, which defaults to "Date
 * Desc". Page_Load reads these request parameters and writes them back into the hidden fields,
 * search box and sort select so the form posts them again. It then binds rFile from _File.GetAll
 * and fills the total, the pager and the page title. When UserID is positive, the member's
 * nickname is HTML-encoded into the heading.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Data;

namespace Obnomex.Manage.File
{
	using User = Obnomex.Components.Data.User;
	/// <summary>
	///组件：文件管理
	///描述：系统所有上传文件的管理与新增文件删除
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rManager;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.WebControls.Repeater rFile;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;
		protected System.Web.UI.HtmlControls.HtmlInputHidden userid;
		protected System.Web.UI.WebControls.Literal lfUser;
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.HtmlControls.HtmlSelect gradeid;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查权限
			int _iCan = Base.toInt(Base.getSession("canFile"));
			// A canFile session value that converts to zero or less sends the user to the manage
			// home with a message. Response.Redirect with a single argument ends the response, so
			// the listing below does not run.
			if( _iCan <= 0 ) {
				Base.setAction(1, "对不起！您不具备文件管理权限");
				Response.Redirect("../default/default.aspx");
			}
			
			// 初始化
			int _iTotal = 0;
			int _iUserID = Base.toInt(Request.Params["UserID"]);
			// Any PageID that converts to zero or less is treated as page 1.
			int _iPageID = Base.toInt(Request.Params["PageID"])<= 0 ? 1 : Base.toInt(Request.Params["PageID"])  ;
			int _iPageSize = 12;
			string _sSearchKey = Base.toString(Request.Params["searchkey"], "").Trim();
			string _sSorder = Base.toString(Request.Params["sorder"], "Date Desc");
			// Every & in the filtered URL is replaced by |, so the hidden value holds no
			// ampersands.
			returnurl.Value = Base.filterurl(new string[]{"returnurl"}).Replace("&", "|");
			pageid.Value = _iPageID.ToString();
			userid.Value = _iUserID.ToString();
			searchkey.Value = _sSearchKey;
			sorder.Value = _sSorder;
			
			// 时实查询对象
			Obnomex.Components.Data._File dFile = new Obnomex.Components.Data._File();

			// 查询某个会员文件
			if (_iUserID > 0)
			{
				User dUser = new User();
				Hashtable hUser = dUser.Detail(_iUserID);
				// The heading stays empty when Detail returns null for the ID.
				if (hUser != null) lfUser.Text = "会员“" + HttpUtility.HtmlEncode(Base.toString(hUser["Nick"])) + "”的文件：";
			}
			
			// 输出结果
			rFile.DataSource  = dFile.GetAll(_sSearchKey, _iUserID, _sSorder, _iPageID, _iPageSize, ref _iTotal);
			rFile.DataBind();
			// Double division keeps the remainder. For example, 13 files give Ceiling(13 / 12.0) =
			// 2 pages, and 0 files give 0 pages.
			int _iPageCount = (int)Math.Ceiling((double)_iTotal / (double)_iPageSize);
			// Each pager link carries the current userid, sort and search key. The URL ends in
			// pageid= and is handed to Output_Pages together with the current page and the page
			// count.
			string _sUrl = "default.aspx?userid=" + _iUserID + "&sorder=" + HttpUtility.UrlEncode(_sSorder) + "&searchkey=" + HttpUtility.UrlEncode(_sSearchKey) + "&pageid=";
			
			lStat.Text = "共有 <label>" + _iTotal + "</label> 个文件，每页 <label>" + _iPageSize + "</label> 个";
			lPage.Text = Obnomex.Components.Plus.Common.Output_Pages(_sUrl, _iPageID, _iPageCount);
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "文件管理", "文件管理", "manage.js", "");
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
