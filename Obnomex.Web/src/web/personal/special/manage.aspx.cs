/*
 * Lists the topics of one special for management, one page at a time. Page_Load reads the special
 * id, page number and sort order from the request and echoes them into the hidden fields and the
 * sort select, so a later post keeps the same state. It then loads the special and redirects to
 * default.aspx if the special is not found. Its topics are bound to rTopic, and the total returned
 * through rCount drives both the statistics line and the paging links.
 */
using System;
using System.Collections;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Special
{
	using Data = Obnomex.Components.Data;
	/// <summary>
	/// 个人专辑-管理专辑主题
	/// </summary>
	public class Manage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lsTitle;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden specialid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topicsid;
		protected System.Web.UI.WebControls.Repeater rTopic;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			int rCount = 0;
			int sid = Base.toInt(Base.Request.Params["specialid"]);
			// A page number of zero or below falls back to 1, so PageID=0 or PageID=-3 both show
			// the first page.
			int pid = Base.toInt(Base.Request.Params["PageID"])<=0? 1: Base.toInt(Base.Request.Params["PageID"]);
			int ps = 12;
			// The second argument is the fallback sort, Date Desc.
			string so = Base.toString(Base.Request.Params["sorder"],"Date Desc");

			returnurl.Value = Base.filterurl("returnurl").Replace("&","|");
			specialid.Value = sid.ToString();
			pageid.Value = pid.ToString();
			sorder.Value = so;
			
			Data.Special special = new Data.Special();
			Hashtable specialinfo = special.Detail(sid);
			if(specialinfo == null)
			{
				Base.setAction(1,"对不起！此专辑不存在或已被删除。");
				Response.Redirect("default.aspx");
				return;
			}
			
			// The name is HTML-encoded because it is written into a Literal as markup.
			lsTitle.Text = "专辑“"+HttpUtility.HtmlEncode(Base.toString(specialinfo["Name"]))+"”主题管理";
			rTopic.DataSource = special.GetTopic(sid,so,pid,ps,ref rCount);		
			rTopic.DataBind();
			
			// The page count rounds up: 25 topics at 12 per page gives 25/12 ≈ 2.08, so 3 pages,
			// while 0 topics gives 0 pages.
			int pc = (int)Math.Ceiling((double)rCount / ps);
			// The sort order is URL-encoded because the default contains a space. The URL ends
			// with pageid= so that a page number can follow it.
			string purl = "manage.aspx?specialid="+sid+"&sorder="+HttpUtility.UrlEncode(so)+"&pageid=";
			lStat.Text = "共有 <label>" + rCount + "</label> 个主题，每页 <label>" + ps + "</label> 个";
			lPage.Text = Common.Output_Pages(purl, pid, pc);
			
			Common.Output_Meta(luiTitle,"专辑“"+specialinfo["Name"]+"”主题管理","专辑“"+specialinfo["Name"]+"”主题管理","personal.js","");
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
