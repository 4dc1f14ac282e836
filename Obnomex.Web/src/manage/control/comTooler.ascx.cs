/*
 * Fills the back-office header with the online status and a greeting block. Page_Load writes the
 * status through Output_Status, then prepares three HTML variants and hands them to Output_Person
 * to fill lPerson. The first is a guest line linking to registration, the second a guest line
 * linking to an invitation request, and the third a signed-in line with personal centre, message
 * and sign-out links. Numbered markers such as {0} and {1} are left in the strings for
 * Output_Person.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Obnomex.Manage.Control
{
	/// <summary>
	///组件：后台头部在线状况
	///描述：显示后台用的在线状况及个人信息
	/// </summary>
	public class comTooler : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Literal lStatus;
		protected System.Web.UI.WebControls.Literal lPerson;

		#region ASP.NET DEFAULT CODE (WEB FORM DESIGNER GENERATE)
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			Obnomex.Components.Plus.Common.Output_Status(lStatus);
			
			string[] strHtml = new string[3];
			string _url = Base.filterurl(new string[]{"returnurl"});
			// Inside the sign-in page, reuse its incoming returnurl so sign-in never returns to
			// itself; elsewhere '&' becomes '|', so /list.aspx?id=3&p=2 travels as the single
			// value /list.aspx?id=3|p=2.
			string _signinUrl = HttpUtility.HtmlAttributeEncode(_url.ToLower().IndexOf("signin.aspx") >= 0 ? Request.Params["returnurl"] : _url.Replace("&", "|"));
			// After signing out, pages under /manage/ or /personal/ send the user to
			// ../../default.aspx instead of back to themselves.
			string _signoutUrl = HttpUtility.HtmlAttributeEncode((_url.ToLower().IndexOf("/manage/") >= 0 || _url.ToLower().IndexOf("/personal/") >= 0) ? "../../default.aspx" : _url.Replace("&", "|"));
			strHtml[0] = "<span> 您好，如果已是会员，请 <a href=\"{0}/web/member/signin.aspx?returnurl=" + _signinUrl + "\" class=\"w2\">登录</a>， 不是请 <a href=\"{0}/web/member/join.aspx\" class=\"w2\">免费注册</a> </span>";
			strHtml[1] = "<span> 您好，如果已是会员，请 <a href=\"{0}/web/member/signin.aspx?returnurl=" + _signinUrl + "\" class=\"w2\">登录</a>， 不是请 <a href=\"{0}/web/member/invite.aspx\" class=\"w2\">申请邀请函</a> </span>";
			strHtml[2] = "<span> 欢迎您，{1} <a href=\"{0}/web/personal/default.aspx\" class=\"w2\">我的个人中心</a> <a href=\"{0}/web/personal/message/default.aspx\" class=\"w2\">站内消息{3}</a> {4} <a href=\"{0}/web/service/user_action.aspx?Command=SignOut&returnurl=" + _signoutUrl + "\" class=\"w2\">退出</a> </span>";
			Obnomex.Components.Plus.Common.Output_Person(lPerson, strHtml);
		}
		
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
	}
}
