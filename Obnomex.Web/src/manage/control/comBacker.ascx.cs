/*
 * Builds the back-office navigation bar as HTML and marks the current menu item. Page_Load first
 * sends a visitor without a login ticket to the sign-in page. It then takes the bar template from
 * the cache, reading it from disk on a miss, and fills its markers: {0} with the site root, {1}
 * with "default", and each {Name} with class="selected" or nothing. The hosting page must set Menu
 * before Load runs.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Obnomex.Manage.Control
{
	/// <summary>
	///组件：后台导航菜单条
	///描述：输出后台功能导航菜单，并标示当前菜单
	/// </summary>
	public class comBacker : System.Web.UI.UserControl
	{
		private string _menu;
		protected System.Web.UI.WebControls.Literal lHtml;
		
		#region ASP.NET DEFAULT CODE (WEB FORM DESIGNER GENERATE)

		private void Page_Load(object sender, System.EventArgs e)
		{
			Response.Buffer = true;
			Response.ExpiresAbsolute = DateTime.Now-new TimeSpan(1, 0, 0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";

			string[] menu = new string[]{"Default","User","Special","Topic","File","Style","Option"};
			StringBuilder s = new StringBuilder();
			if(Base.isNull(Base.getTicket(false)))
			{
				Base.signOut();
				Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
				// '&' becomes '|' so the whole current address travels as one returnurl value.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl(new string[]{"returnurl"}).Replace("&", "|"));
			}
			if(Base.getCache("BackerHtml")==null) {
				string _t = Base.fileRead("/resource/templates/combacker.inc");
				Base.setCache("BackerHtml", _t, 12);
			}
			s.Append(Base.getCache("BackerHtml"));
			s.Replace("{0}", Base.sysLocal);
			s.Replace("{1}", "default");
			for (int i=0; i<menu.Length; i++)
			{
				// Menu must be lowercase to match: Menu="user" equals "User".ToLower(), so {User}
				// becomes class="selected" and the other six markers become empty.
				if (_menu == menu[i].ToLower()) s.Replace("{" + menu[i] + "}", "class=\"selected\"");
				else s.Replace("{" + menu[i] + "}", "");
			}
			
			lHtml.Text = s.ToString();
			
			s = null;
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
		public string Menu
		{
			get{ return _menu;}
			set{ _menu=value;}
		}
	}
}
