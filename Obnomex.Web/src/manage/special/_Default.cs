/*
 * An admin list of specials with keyword search, an optional user filter, a sort order and paging
 * at 12 rows a page. Page_Load requires a positive canSpecial in session. It echoes the request's
 * filters back into hidden and input controls so the form keeps them. It binds one page from
 * GetAll and builds the page links from the total count GetAll returns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data.SqlClient;
using Obnomex.Components;
using Obnomex.Components.Data;
using Obnomex.Components.Plus;
namespace Obnomex.Manage.Special
{
	using User = Obnomex.Components.Data.User;
	public class _Default : Page
	{
		protected Literal luiTitle;
		protected Repeater rSpecial;
		protected Literal lStat,lPage;
		protected HtmlInputHidden Command;
		protected HtmlInputHidden returnurl;
		protected HtmlInputHidden pageid;
		protected HtmlSelect sorder;
		protected Literal lsUser;
		protected HtmlInputHidden userid;
		protected HtmlInputHidden specialid;
		protected HtmlInputText searchkey;

		private void Page_Load(object sender, EventArgs e)
		{
			// 判断用户权限
			int CanSpecial=Base.toInt(Base.getSession("canSpecial"));
			if(CanSpecial<=0)
			{
				Base.setAction(1,"对不起！您不具备专辑管理权限");
				Response.Redirect("../default/default.aspx");
			}
			int iReturn=0;
			int iUserID=Base.toInt(Request.Params["UserID"]);
			// A missing, zero or negative PageID becomes 1.
			int iPageID=Base.toInt(Request.Params["PageID"])<=0?1:Base.toInt(Request.Params["PageID"]);
			int iPageSize=12;
			string mySearchkey=Base.toString(Request.Params["searchkey"],"").Trim();
			// With no sorder parameter the list is sorted by "Date Desc", and that value is also
			// placed in the sorder select.
			string mySortOrder=Base.toString(Request.Params["sorder"],"Date Desc");
			returnurl.Value=Base.filterurl("returnurl").Replace("&","|");
			pageid.Value=iPageID.ToString();
			userid.Value=iUserID.ToString();
			searchkey.Value=mySearchkey;
			sorder.Value=mySortOrder;
			Obnomex.Components.Data.Special myService=new Obnomex.Components.Data.Special();
			// The user line is filled only for a positive UserID that Detail finds; otherwise
			// lsUser keeps its markup text.
			if(iUserID>0)
			{
				User myUser=new User();
				Hashtable htbUser=myUser.Detail(iUserID);
				if(htbUser!=null) lsUser.Text="会员“"+HttpUtility.HtmlEncode(Base.toString(htbUser["Nick"]))+"”的专辑：";
			}
			// iReturn comes back through ref as the total match count, not the rows on this page.
			rSpecial.DataSource=myService.GetAll(mySearchkey,iUserID,mySortOrder,iPageID,iPageSize,ref iReturn);
			rSpecial.DataBind();
			// The count is rounded up, so 25 specials at 12 a page give 3 pages, and 0 gives 0.
			int iPageCount=(int)Math.Ceiling((double)iReturn/(double)iPageSize);
			// The pattern ends with "pageid=" so Output_Pages can append a page number; sort order
			// and keyword are URL-encoded so spaces such as in "Date Desc" survive.
			string pUrlPattern="default.aspx?userid="+iUserID+"&sorder="+HttpUtility.UrlEncode(mySortOrder)+"&searchkey="+HttpUtility.UrlEncode(mySearchkey)+"&pageid=";
			lStat.Text="共有 <label>"+iReturn+"</label> 个专辑，每页 <label>"+iPageSize+"</label> 个";
			lPage.Text=Common.Output_Pages(pUrlPattern,iPageID,iPageCount);
			Common.Output_Meta(luiTitle,"专辑管理","专辑管理","manage.js","");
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
	}
}
