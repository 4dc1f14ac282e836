/*
 * Shows the edit form for one existing special. After the canSpecial check, it loads the record
 * named by specialid, fills the inputs, and sets the hidden Command to "Special_Modify", the
 * command Topic_Action dispatches to its update handler. A non-positive id, or a record Detail
 * cannot find, redirects to the special list with an error message.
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
	public class Detail : Page
	{
		protected Literal luiTitle;
		protected Literal lsTitle;
		protected HtmlInputHidden Command;
		protected HtmlInputHidden specialid;
		protected HtmlInputText name;
		protected HtmlInputRadioButton type0;
		protected HtmlInputRadioButton type1;
		protected HtmlTextArea content;
		protected HtmlInputButton bok;

		private void Page_Load(object sender, EventArgs e)
		{
			// 判断用户权限
			int CanSpecial=Base.toInt(Base.getSession("canSpecial"));
			// Response.Redirect ends the request here, so users without the permission never reach
			// the lookup.
			if(CanSpecial<=0)
			{
				Base.setAction(1,"对不起！您不具备专辑管理权限");
				Response.Redirect("../default/default.aspx");
			}
			int iSpecialID=Base.toInt(Request.Params["specialid"]);
			if(iSpecialID>0)
			{
				Obnomex.Components.Data.Special dalService=new Obnomex.Components.Data.Special();
				Hashtable Special=dalService.Detail(iSpecialID);
				if(Special==null)
				{
					Base.setAction(1,"对不起！专辑不存在或已被删除。");
					Response.Redirect("default.aspx");
				}
				else
				{
					// The name is HTML-encoded for the heading because a Literal writes its text
					// as-is, while the input receives the raw value.
					lsTitle.Text="修改专辑“"+HttpUtility.HtmlEncode(Base.toString(Special["Name"]))+"”信息";
					specialid.Value=iSpecialID.ToString();
					name.Value=Base.toString(Special["Name"]);
					// A Type of 1 checks type1, and every other value checks type0, so exactly one
					// radio button is selected.
					type0.Checked=Base.toInt(Special["Type"])==1?false:true;
					type1.Checked=Base.toInt(Special["Type"])==1?true:false;
					content.Value=Base.toString(Special["Content"]);
					Command.Value="Special_Modify";
					bok.Value="修改专辑信息";
					Common.Output_Meta(luiTitle,"修改专辑信息","修改专辑信息","manage.js","");
				}
			}
			else
			{
				Base.setAction(1,"对不起！专辑不存在或已被删除。");
				Response.Redirect("default.aspx");
			}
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
