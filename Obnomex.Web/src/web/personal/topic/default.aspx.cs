/*
 * Lists the topics of the user whose ID is in the session, 12 per page, filtered by a search key
 * and sorted by the sorder request value. Page_Load reads the request, writes the values back into
 * the hidden and input fields, and binds the repeater to Topic.GetMyTopic. That call returns the
 * total number of matches through its ref argument, and the total drives the count text and the
 * page links.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Topic
{
	using Data = Obnomex.Components.Data;
	/// <summary>
	/// 个人主题-我发表的
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rTopic;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			int rCount = 0;
			int uid = Base.toInt(Base.getSession("ID"));
			// A PageID that converts to zero or less falls back to page 1.
			int pid = Base.toInt(Base.Request.Params["PageID"])<=0? 1: Base.toInt(Base.Request.Params["PageID"]);
			int ps = 12;
			string key = Base.toString(Base.Request.Params["searchkey"],"").Trim();
			string so = Base.toString(Base.Request.Params["sorder"],"PDate Desc");
			
			// Each '&' in the return URL is stored as '|' in the hidden field.
			returnurl.Value = Base.filterurl("returnurl").Replace("&","|");
			pageid.Value = pid.ToString();
			searchkey.Value = key;
			sorder.Value = so;
			
			Data.Topic topic = new Data.Topic();		
			rTopic.DataSource = topic.GetMyTopic(uid,key,so,pid,ps,ref rCount);		
			rTopic.DataBind();
			
			// Rounds up so a partial last page still counts: 25 topics at 12 per page give 3
			// pages.
			int pc = (int)Math.Ceiling((double)rCount / ps);
			string purl = "default.aspx?sorder="+HttpUtility.UrlEncode(so)+"&searchkey="+HttpUtility.UrlEncode(key)+"&pageid=";
			lStat.Text = "共有 <label>" + rCount + "</label> 个主题，每页 <label>" + ps + "</label> 个";
			lPage.Text = Common.Output_Pages(purl, pid, pc);
			
			Common.Output_Meta(luiTitle,"我发表的主题","我发表的主题","personal.js","");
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
