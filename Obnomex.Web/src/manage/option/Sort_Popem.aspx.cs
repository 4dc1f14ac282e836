/*
 * Shows the read and post grade permissions of one category. After the canConfig check, sortid
 * must name a category that Sort.Detail finds; otherwise the page redirects to the category list.
 * For a found category, parentid only shapes the breadcrumb and the hidden field. ReadGrade and
 * PostGrade each fill their own repeater, keyed by the same sortid.
 */
namespace Obnomex.Manage.Option
{
	public class Sort_Popem:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lgName;
		protected System.Web.UI.WebControls.Literal lsPath;
		protected System.Web.UI.WebControls.Repeater rReadGrades;
		protected System.Web.UI.WebControls.Repeater rPostGrades;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden parentid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden sortid;
		protected System.Web.UI.WebControls.Literal lsReadName;
		protected System.Web.UI.WebControls.Literal lsPostName;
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
			// parentid is read from the request, not from the category's stored ParentID, so the
			// breadcrumb and hidden parentid follow the link that opened the page.
			int parentid=Base.toInt(this.Request.Params["parentid"]);
			string title;
			Obnomex.Components.Data.Sort c=new Obnomex.Components.Data.Sort();
			System.Collections.Hashtable ht=c.Detail(sortid);
			if(ht==null)
			{
				Base.setAction(1,"对不起！您选择的分类不存在或已被删除。");
				// The redirect ends the request, and the else branch also keeps the code below
				// from reading ht when it is null.
				this.Response.Redirect("sort.aspx");
			}
			else
			{
				System.Collections.Hashtable parentsort=c.Detail(parentid);
				if(parentsort==null)
					this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>";
				else
					this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>"+Obnomex.Components.Plus.Common.Sort_Path_Link_Manage(Base.toString(parentsort["IDPath"]),Base.toString(parentsort["NamePath"]));
				title="分类“"+ht["Name"]+"”权限设置";
				this.lgName.Text=title;
				this.parentid.Value=parentid.ToString();
				this.sortid.Value=sortid.ToString();
				// The category name is written to two literals, one shown with each grade list.
				lsReadName.Text=Base.toString(ht["Name"]);
				lsPostName.Text=Base.toString(ht["Name"]);
				this.rReadGrades.DataSource=c.ReadGrade(sortid);
				this.rReadGrades.DataBind();
				this.rPostGrades.DataSource=c.PostGrade(sortid);
				this.rPostGrades.DataBind();
				Obnomex.Components.Plus.Common.Output_Meta(luiTitle,title,title,"manage.js","");
			}
			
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
