/*
 * Handles file-management commands in the manage area. Each request first turns off caching, then
 * requires a sign-in ticket and a positive canFile session value before it dispatches on the
 * Command parameter. Only File_Deletes has a handler, and any other value reaches the empty
 * Default method.
 */
namespace Obnomex.Manage.Service
{
	public class File_Action:System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Response.Buffer=true;
			// Setting the absolute expiry an hour in the past, together with Expires 0 and
			// no-cache, keeps a browser or proxy from reusing this response.
			this.Response.ExpiresAbsolute=System.DateTime.Now-new System.TimeSpan(1,0,0);
			this.Response.Expires=0;
			this.Response.CacheControl="no-cache";
			if(Base.isNull(Base.getTicket(true)))
			{
				// The current query, with & replaced by |, is appended as a single returnurl value
				// to the sign-in address built on Base.sysLocal.
				this.Response.Redirect(Base.sysLocal+"/web/member/signin.aspx?returnurl="+Base.filterurl(new string[] {"returnurl"}).Replace("&","|"));
			}
			else if(Base.toInt(Base.getSession("canFile"))<=0)
			{
				Base.setAction(1,"对不起！您不具备文件管理权限");
				this.Response.Redirect("../default/default.aspx");
			}
			else
			{
				switch(this.Request.Params["Command"])
				{
					case "File_Deletes":
						File_Deletes();
						break;
					default:
						Default();
						break;
				}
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

		private void File_Deletes()
		{
			string url;
			if(Base.isNull(this.Request.Params["File"]))
			{
				Base.setAction(1,"对不起！删除文件失败，您没有选择任何文件。");
			}
			else
			{
				Obnomex.Components.Data._File f=new Obnomex.Components.Data._File();
				// The raw File value is passed unchanged to Delete, which returns how many files
				// it removed. A result above zero is shown in the notice, and the same raw value
				// is logged under the session ID.
				int result=f.Delete(this.Request.Params["File"]);
				if(result>0)
				{
					Base.setAction(0,"恭喜您！删除文件成功，有 "+result+" 个文件被删除。");
					Obnomex.Components.Data.Log log=new Obnomex.Components.Data.Log();
					log.Add(Base.toInt(Base.getSession("ID")),"删除文件["+this.Request.Params["File"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！删除文件失败。");
				}
			}
			url=Base.returnUrl("../file/default.aspx");
			this.Response.Redirect(url);
		}

		private void Default()
		{
		}
	}
}
