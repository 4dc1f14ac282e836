/*
 * Renders the member navigation menu from a shared HTML template. It turns off caching for the
 * response and sends visitors without a login ticket to the sign-in page. For members, it loads
 * the template from the application cache, or reads the file once and caches it. It then fills in
 * the site root and marks the menu entry whose name matches the Menu property as selected. The
 * host page sets Menu before Load so the right tab is highlighted.
 */
namespace Obnomex.Web.Control
{
	using System;
	using System.Text;
	using System.IO;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	定义用户控件[会员导航菜单]
	///	</summary>
	public class comPerser : System.Web.UI.UserControl
	{
		
		//** @Fields						定义控件变量开始 **\\
		protected System.Web.UI.WebControls.Literal lHtml;
		/// <summary>
		/// Holds the selected menu key set through Menu; it is compared with lowercased names.
		/// </summary>
		private string _menu;
		//** @Fields						定义控件变量结束 **\\



		///	<summary>当页面载入时</summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The expiry is set one hour in the past, together with Expires 0 and no-cache, so
			// browsers refetch the menu on every visit.
			Response.Buffer = true;
			//设置本页立即失效。
			Response.ExpiresAbsolute = DateTime.Now - new System.TimeSpan(1,0,0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache"; 

			//判断是否已经登录
			if(Base.isNull(Base.getTicket(true)))		//当会员没有登录时
			{
				Base.setAction(1,"对不起！您还没有登录或者离开太久，请先登录。");
				// The current URL goes along as returnurl, with "&" turned into "|", so sign-in
				// can come back here.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&","|"));
				return;
			}
			else
			{
				string[] menu =new string[]{"Default","Topic","Special","File","Message","Info","Invite"};  //菜单标识
	
				StringBuilder objSB = new StringBuilder();
				// The template file is read only when the cache entry is missing; later requests
				// reuse the cached string.
				if(Base.getCache("PerserHtml") == null)
				{
					string xHtml = Base.fileRead("/resource/templates/comperser.inc");
					Base.setCache("PerserHtml",xHtml,12);
				}
				objSB.Append(Base.getCache("PerserHtml"));
	
				// "{0}" takes the site root, and "{1}" is always set to "default".
				objSB.Replace("{0}",Base.sysLocal);
				objSB.Replace("{1}","default");
				// Each "{Name}" token is replaced, either with the selected class or with an empty
				// string, so no raw token reaches the page. For example, Menu "topic" marks
				// {Topic}, but "Topic" matches nothing because the names are lowercased before
				// comparison.
				for(int i = 0 ; i < menu.Length ; i ++ )
				{
					if(_menu == menu[i].ToLower())
						objSB.Replace("{" + menu[i] + "}","class=\"selected\"");
					else
						objSB.Replace("{" + menu[i] + "}","");
				}
				lHtml.Text = objSB.ToString();
				objSB = null; //****** 释放资源 *****
			}
		}
			

		#region Obnomex.Web.Control.comPerser Code Blocks
		///	<summary>
		///	当前选中的菜单
		///	</summary>
		public string Menu
		{
			// Set this in lowercase, for example "message", to match a menu entry.
			set{ _menu = value;}
			get{return _menu;}
		}


		#endregion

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
