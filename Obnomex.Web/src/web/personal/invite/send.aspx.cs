/*
 * Prepares the form for sending an invitation. Page_Load looks up the session user first, then
 * that user's grade, and redirects with a message unless the grade's canInvite value converts to
 * 1. Only after both checks pass does it prefill the form: the recipient email comes from the
 * request, the title names the sender's session nickname, and the body is read from the mail
 * invite template.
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

namespace Obnomex.Web.Personal.Invite
{
	using User = Obnomex.Components.Data.User;
	/// <summary>
	/// 个人信息-发送邀请函
	/// </summary>
	public class Send : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputText title;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlTextArea email;
		protected System.Web.UI.WebControls.Literal luiTitle;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			//检测自身权限
			User user = new User();
			Hashtable userinfo = user.Detail(Base.toInt(Base.getSession("ID")));
			if(userinfo == null)
			{
				Base.setAction(1,"对不起！您还没有登录或者离开太久，请先登录。");
				// Ampersands in the return URL become pipes so it can sit inside this redirect's
				// own returnurl parameter without being split.
				Base.Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl="+Base.filterurl("returnurl").Replace("&","|"));
				return;
			}
			
			//判断组权限
			Grade grade = new Grade();
			Hashtable gradeinfo = grade.Detail(Base.toInt(userinfo["GradeID"]));
			if(gradeinfo == null)
			{
				// A grade record that cannot be found is refused in the same way as a grade
				// without invite rights.
				Base.setAction(1,"对不起！您所在的分组没有发送邀请函权限。");
				Base.Response.Redirect(Base.sysLocal+"/web/personal/default.aspx");
				return;
			}
			else
			{
				if(Base.toInt(gradeinfo["canInvite"]) != 1)
				{
					Base.setAction(1,"对不起！您所在的分组没有发送邀请函权限。");
					Base.Response.Redirect(Base.sysLocal+"/web/personal/default.aspx");
					return;
				}
			}

			// Request.Params merges the query string, form, cookies and server variables, so the
			// email may come from any of them.
			email.Value = Base.Request.Params["email"];
			title.Value = string.Format("您的好友『{0}』邀请您到 Obnomex 发表主题，参与讨论",Base.toString(Base.getSession("Nick")));
			content.Value = Base.fileRead("/resource/templates/mailinvite.inc");
			
			Common.Output_Meta(luiTitle,"邀请好友加入","邀请好友加入","personal.js","");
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
