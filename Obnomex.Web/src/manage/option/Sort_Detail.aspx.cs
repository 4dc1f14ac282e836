/*
 * Prepares the add-or-edit form for one category. After the canConfig check, the parentid request
 * value selects the parent used for the breadcrumb and the add title. The sortid value decides the
 * mode. A positive sortid that Sort.Detail finds loads that category's fields and sets the hidden
 * Command to Sort_Edit. A zero or unknown sortid falls back to an empty form with Command set to
 * Sort_Add. The hidden sortid, parentid and Command fields carry this choice along with the posted
 * form.
 */
namespace Obnomex.Manage.Option
{
	public class Sort_Detail:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lgName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden parentid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden sortid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden iconurl;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Web.UI.HtmlControls.HtmlTextArea remark;
		protected System.Web.UI.HtmlControls.HtmlInputFile icon;
		protected System.Web.UI.WebControls.Literal lsPath;
		protected System.Web.UI.HtmlControls.HtmlInputText tags;
		protected System.Web.UI.HtmlControls.HtmlInputButton bok;
		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			int canconfig=Base.toInt(Base.getSession("canConfig"));
			if(canconfig<=0)
			{
				Base.setAction(1,"对不起！您不具备系统配置权限");
				this.Response.Redirect("../default/default.aspx");
			}
			int sortid=Base.toInt(this.Request.Params["sortid"]);
			int parentid=Base.toInt(this.Request.Params["parentid"]);
			string title1,title;
			Obnomex.Components.Data.Sort c=new Obnomex.Components.Data.Sort();
			System.Collections.Hashtable parentsort=c.Detail(parentid);
			if(parentsort==null)
			{
				title1="顶级分类";
				this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>";
			}
			else
			{
				title1="“"+parentsort["Name"]+"”子分类";
				this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>"+Obnomex.Components.Plus.Common.Sort_Path_Link_Manage(Base.toString(parentsort["IDPath"]),Base.toString(parentsort["NamePath"]));
			}
			// A positive sortid that does not resolve is handled the same as sortid 0. An edit
			// link to a missing category therefore opens an add form under the requested parent,
			// with the hidden sortid reset to 0.
			if(sortid>0)
			{
				System.Collections.Hashtable ht=c.Detail(sortid);
				if(ht==null)
				{
					title="增加"+title1;
					this.sortid.Value="0";
					this.parentid.Value=parentid.ToString();
					this.lgName.Text="增加"+title1;	
					this.Command.Value="Sort_Add";
					this.bok.Value="确定增加";
				}
				else
				{
					title="修改分类“"+ht["Name"]+"”信息";
					this.sortid.Value=sortid.ToString();
					// In edit mode the hidden parentid comes from the stored ParentID, not the
					// request. A URL whose parentid differs does not move the category, although
					// the breadcrumb above still follows the request value.
					this.parentid.Value=Base.toString(ht["ParentID"]);
					this.iconurl.Value=Base.toString(ht["Icon"]);
					this.lgName.Text=title;	
					this.name.Value=Base.toString(ht["Name"]);
					this.remark.Value=Base.toString(ht["Remark"]);
					this.tags.Value=Base.toString(ht["Tags"]);
					this.Command.Value="Sort_Edit";
					this.bok.Value="确定修改";
				}
			}
			else
			{
				title="增加"+title1;
				this.sortid.Value="0";
				this.parentid.Value=parentid.ToString();
				this.lgName.Text="增加"+title1;	
				this.Command.Value="Sort_Add";
				this.bok.Value="确定增加";
			}
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle,title,title,"manage.js","");
		}

		#region Web Form Designer generated code
		override protected void OnInit(System.EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
