/*
 * Lists, a page at a time, the attention records for the signed-in user within a date range.
 * Page_Load checks the session user first, then the canAttention flag of that user's grade, and
 * redirects with a message if either check fails. It then reads the page and the date bounds from
 * the request and echoes them back into the form. Finally it binds the result of
 * Topic.GetMyAttention to rTopic and uses the returned total for the count line and the paging
 * links.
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

namespace Obnomex.Web.Personal.Topic
{
	using Data = Obnomex.Components.Data;
	using User = Obnomex.Components.Data.User;
	/// <summary>
	/// 个人主题-谁关注了我
	/// </summary>
	public class Attention : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rTopic;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlInputText fdate;
		protected System.Web.UI.HtmlControls.HtmlInputText tdate;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			//检测自身权限
			User user = new User();
			Hashtable userinfo = user.Detail(Base.toInt(Base.getSession("ID")));
			if(userinfo == null)
			{
				Base.setAction(1,"对不起！您还没有登录或者离开太久，请先登录。");
				Base.Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl="+Base.filterurl("returnurl").Replace("&","|"));
				return;
			}
			
			//判断组权限
			Grade grade = new Grade();
			Hashtable gradeinfo = grade.Detail(Base.toInt(userinfo["GradeID"]));
			// A grade record that cannot be found is refused just like a grade whose canAttention
			// is not 1.
			if(gradeinfo == null)
			{
				Base.setAction(1,"对不起！您所在的分组没有查看关注权限。");
				Base.Response.Redirect(Base.sysLocal+"/web/personal/default.aspx");
				return;
			}
			else
			{
				if(Base.toInt(gradeinfo["canAttention"]) != 1)
				{
					Base.setAction(1,"对不起！您所在的分组没有关注查看权限。");
					Base.Response.Redirect(Base.sysLocal+"/web/personal/default.aspx");
					return;
				}
			}

			int rCount = 0;
			// The session ID is read again here; the userinfo lookup above has already confirmed
			// that it names an existing user.
			int uid = Base.toInt(Base.getSession("ID"));
			int pid = Base.toInt(Base.Request.Params["PageID"])<=0? 1: Base.toInt(Base.Request.Params["PageID"]);
			int ps = 12;
			// The fallbacks cover the last seven days up to now: with no dates in the request, fd
			// is now minus 7 days and td is now.
			DateTime fd = Base.toDateTime(Base.Request.Params["fdate"],DateTime.Now.AddDays(-7));
			DateTime td = Base.toDateTime(Base.Request.Params["tdate"],DateTime.Now);

			fdate.Value = fd.ToShortDateString();
			tdate.Value = td.ToShortDateString();
			returnurl.Value = Base.filterurl("returnurl").Replace("&","|");
			pageid.Value = pid.ToString();

			Data.Topic topic = new Data.Topic();
			rTopic.DataSource = topic.GetMyAttention(uid,fd,td,pid,ps,ref rCount);		
			rTopic.DataBind();
			
			int pc = (int)Math.Ceiling((double)rCount / ps);
			// The dates go into the paging URL in short date form so every page link keeps the
			// same range.
			string purl = "attention.aspx?fdate="+fd.ToShortDateString()+"&tdate="+td.ToShortDateString()+"&pageid=";
			lStat.Text = "共有 <label>" + rCount + "</label> 个会员关注了我，每页 <label>" + ps + "</label> 个";
			lPage.Text = Common.Output_Pages(purl, pid, pc);
			
			// calendar.js is listed together with personal.js; of these pages, only this one
			// requests it.
			Common.Output_Meta(luiTitle,"谁关注了我","谁关注了我","personal.js,calendar.js","");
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
