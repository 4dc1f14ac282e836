/*
 * An admin page listing locked specials. It requires a positive canSpecial in session, fills the
 * hidden return URL and page fields, and binds GetLocks to the repeater. It then shows the count
 * that GetLocks returns through its ref argument.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Obnomex.Components;
using Obnomex.Components.Data;
using Obnomex.Components.Plus;
namespace Obnomex.Manage.Special
{
	public class Locks : Page
	{
		protected Literal luiTitle;
		protected Repeater rSpecial;
		protected Literal lStat;
		protected HtmlInputHidden Command;
		protected HtmlInputHidden returnurl;
		protected HtmlInputHidden pageid;
		protected HtmlInputHidden userid;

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
			// A missing, zero or negative PageID becomes 1.
			int iPageID=Base.toInt(Request.Params["PageID"])<=0?1:Base.toInt(Request.Params["PageID"]);
			// & is swapped for | so the return URL survives as one hidden value.
			returnurl.Value=Base.filterurl("returnurl").Replace("&","|");
			pageid.Value=iPageID.ToString();
			Obnomex.Components.Data.Special myService=new Obnomex.Components.Data.Special();
			// GetLocks takes no page or size, and it sets iReturn through ref, which the stat line
			// below prints.
			rSpecial.DataSource=myService.GetLocks(ref iReturn);
			rSpecial.DataBind();
			lStat.Text="共有 <label>"+iReturn+"</label> 个专辑";
			Common.Output_Meta(luiTitle,"锁定专辑管理","锁定专辑管理","manage.js","");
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
