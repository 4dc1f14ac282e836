/*
 * Lists the child categories of one parent in the manage area, after the same canConfig check that
 * redirects unauthorized users. The parentid request value picks the parent. When Sort.Detail
 * finds no such category, the page is treated as the top level. Otherwise the add button and
 * breadcrumb path are built from the parent's Name, ID, IDPath and NamePath. GetAll fills the
 * repeater and reports the count through its ref argument.
 */
namespace Obnomex.Manage.Option
{
	public class Sort:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lsPath;
		protected System.Web.UI.WebControls.Repeater rSort;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputButton badd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden parentid;
		private void Page_Load(object sender, System.EventArgs e)
		{
			int canconfig=Base.toInt(Base.getSession("canConfig"));
			if(canconfig<=0)
			{
				Base.setAction(1,"对不起！您不具备系统配置权限");
				this.Response.Redirect("../default/default.aspx");
			}
			int stat=0;
			int pid=Base.toInt(this.Request.Params["parentid"]);
			// Every & in the filterurl result is replaced by | so the whole query can be carried
			// as one value in a hidden field without splitting at ampersands.
			returnurl.Value=Base.filterurl(new string[] {"returnurl"}).Replace("&","|");
			Obnomex.Components.Data.Sort c=new Obnomex.Components.Data.Sort();
			System.Collections.Hashtable parentsort=c.Detail(pid);
			parentid.Value=pid.ToString();
			if(parentsort==null)
			{
				badd.Value="创建顶级分类";
				// The 0 passed to do_sort_add_ready matches the top-level case used when Detail
				// returns null for the requested parent.
				badd.Attributes.Add("onclick","javascript:do_sort_add_ready(this, 0);");
				this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>";
			}
			else
			{
				badd.Value="创建“"+parentsort["Name"]+"”子分类";
				badd.Attributes.Add("onclick","javascript:do_sort_add_ready(this, "+parentsort["ID"]+");");
				this.lsPath.Text="&gt;&gt; <a href='sort.aspx?parentid=0'>顶级分类</a>"+Obnomex.Components.Plus.Common.Sort_Path_Link_Manage(Base.toString(parentsort["IDPath"]),Base.toString(parentsort["NamePath"]));
			}
			// stat starts at 0 and is set by GetAll through ref before it is shown in lStat, so
			// the count matches the rows bound here.
			this.rSort.DataSource=c.GetAll(pid,ref stat);
			this.rSort.DataBind();
			lStat.Text="共有 <label>"+stat+"</label> 个主题分类";
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle,"主题分类管理","主题分类管理","manage.js","");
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
