namespace Obnomex.Manage.Option
{
	public class Tags:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.WebControls.DataList rTag;
		protected System.Web.UI.HtmlControls.HtmlTextArea newtags;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Same canConfig check as the options page. The redirect ends the response before any
			// tags are loaded.
			int canconfig=Base.toInt(Base.getSession("canConfig"));
			if(canconfig<=0)
			{
				Base.setAction(1,"对不起！您不具备系统配置权限");
				this.Response.Redirect("../default/default.aspx");
			}
			int stat=0;
			// '&' becomes '|', so the return address carries no query separators of its own.
			// Whatever reads it must map '|' back.
			returnurl.Value=Base.filterurl(new string[] {"returnurl"}).Replace("&","|");
			Obnomex.Components.Data.Tag t=new Obnomex.Components.Data.Tag();
			// stat is only filled by this call, so lStat has to be built after it.
			rTag.DataSource=t.GetVouchAll(ref stat);
			rTag.DataBind();
			lStat.Text="共推荐了 "+stat+" 个标签";
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle,"推荐标签管理","推荐标签管理","manage.js","");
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
