/*
 * An admin page that loads a topic into an edit form. Page_Load requires a positive canTopic in
 * session, a positive topicid and an existing topic. Sort.PostPopem must also accept the topic's
 * sort for the session's grade. Only then does it fill the sort dropdown from GetMySorts and copy
 * the topic's fields into the form. Each failure sets a message and redirects, and return stops
 * the handler on that path.
 */
namespace Obnomex.Manage.Topic
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	主题编辑页面类
	///	</summary>
	public class Detail : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.HtmlControls.HtmlInputText title;
		protected System.Web.UI.HtmlControls.HtmlSelect sortid;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox jlogin;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox jvisit;
		protected System.Web.UI.HtmlControls.HtmlSelect color;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox bold;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topicid;
		protected System.Web.UI.HtmlControls.HtmlInputText tags;
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否有权限，如果没权限则转向。
			int cantopic = Base.toInt(Base.getSession("canTopic"));
			if(cantopic <= 0)
			{
				Base.setAction(1,"对不起！您不具备主题管理权限");
				Response.Redirect("../default/default.aspx");
				return;
			}

			int Total = 0;
			int topicid = Base.toInt(Request.Params["topicid"]);
			// A missing, zero or negative topicid goes to the else branch and is reported as a
			// topic that does not exist.
			if (topicid > 0)
			{
				Topic xTopic = new Topic();
				Hashtable thInfo = xTopic.Detail(topicid);
				if(thInfo == null)  //当不存在该主题时直接转向
				{
					Base.setAction(1,"对不起！主题不存在或已被删除。");
					Response.Redirect("default.aspx");
					return;
				}
				
				Sort xSort = new Sort();
				// PostPopem gets the topic's SortID and the session GradeID; false sends the user
				// back with a sort-permission message.
				if (xSort.PostPopem(Base.toInt(thInfo["SortID"]), Base.toInt(Base.getSession("GradeID"))))
				{
					sortid.DataSource = xSort.GetMySorts(Base.toInt(Base.getSession("GradeID")),ref Total);
					sortid.DataTextField = "NamePath";
					sortid.DataValueField = "ID";
					sortid.DataBind();
					// The placeholder is inserted after DataBind, which would otherwise drop it;
					// its empty value marks "no sort chosen".
					sortid.Items.Insert(0, new ListItem(" -- 选择主题分类",""));
				
					// The return URL is copied into the hidden field as received.
					this.returnurl.Value = Request.Params["returnurl"];
					this.topicid.Value = topicid.ToString();
				
					// Only the heading is HTML-encoded; the same title goes into the text box as
					// the form value.
					ltTitle.Text = "编辑主题“" + HttpUtility.HtmlEncode(Base.toString(thInfo["Title"])) + "”";
					title.Value = Base.toString(thInfo["Title"]);
					bold.Checked = (Base.toInt(thInfo["Bold"]) == 1);
					color.Value =  Base.toString(thInfo["Color"]);
					// The value is set after the list is bound, so it can select the matching
					// item.
					sortid.Value= Base.toString(thInfo["SortID"]);
					tags.Value = Base.toString(thInfo["Tags"]);
					// Bold, JLogin and JVisit are stored as integers, and only 1 checks the box.
					jlogin.Checked = (Base.toInt(thInfo["JLogin"]) == 1);
					jvisit.Checked = (Base.toInt(thInfo["JVisit"]) == 1);
					content.Value = Base.toString(thInfo["Content"]);
				
					Common.Output_Meta(luiTitle, "编辑主题", "编辑主题", "manage.js,editor.js", "editor.css");
				}
				else
				{
					Base.setAction(1,"对不起！您不具备此分类管理权限。");
					Response.Redirect("default.aspx");
					return ;
				}
			}
			else	//当不存在该主题时直接转向
			{
				Base.setAction(1,"对不起！主题不存在或已被删除。");
				Response.Redirect("default.aspx");
				return;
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
			this.Load += new System.EventHandler(Page_Load);
		}
		#endregion
	}
}
