/*
 * Shows the system settings form to administrators. Each load first checks the session's canConfig
 * value and sends users without it back to the manage home page. It then copies every setting from
 * the static Config class into the matching form control. Each Boolean setting drives a pair of
 * radio buttons, and numeric settings are written as text. The page only fills the form; nothing
 * in this class reads posted values back.
 */
namespace Obnomex.Manage.Option
{
	public class Option:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Web.UI.HtmlControls.HtmlInputText keys;
		protected System.Web.UI.HtmlControls.HtmlTextArea introduce;
		protected System.Web.UI.HtmlControls.HtmlInputText datapath;
		protected System.Web.UI.HtmlControls.HtmlInputText datapass;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton onlyinvite1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton onlyinvite2;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton auditing1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton auditing2;
		protected System.Web.UI.HtmlControls.HtmlInputText timespan;
		protected System.Web.UI.HtmlControls.HtmlInputText uodextension;
		protected System.Web.UI.HtmlControls.HtmlInputText uodpath;
		protected System.Web.UI.HtmlControls.HtmlInputText uodblock;
		protected System.Web.UI.HtmlControls.HtmlInputText smtpserver;
		protected System.Web.UI.HtmlControls.HtmlInputText smtpemail;
		protected System.Web.UI.HtmlControls.HtmlInputText smtpaccount;
		protected System.Web.UI.HtmlControls.HtmlInputText smtppassword;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton smtpvalidate1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton smtpvalidate2;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton smtpjoin1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton smtpjoin2;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only a positive canConfig value passes, and anything that converts to zero or below
			// stops the page here.
			int canconfig=Base.toInt(Base.getSession("canConfig"));
			if(canconfig<=0)
			{
				Base.setAction(1,"对不起！您不具备系统配置权限");
				// Response.Redirect with one argument ends the response, so a denied user never
				// gets the settings filled in below.
				this.Response.Redirect("../default/default.aspx");
			}
			name.Value=Config.appName;
			keys.Value=Config.appKeys;
			introduce.Value=Config.appIntro;
			datapath.Value=Config.adoDatabase;
			datapass.Value=Config.adoPassword;
			onlyinvite1.Checked=Config.merOnlyInvite;
			// Each radio pair is set from one Boolean and its negation, so exactly one button is
			// checked. The first button is checked when the setting is true and the second when it
			// is false.
			onlyinvite2.Checked=!Config.merOnlyInvite;			
			timespan.Value=Config.topTimeSpan.ToString();
			auditing1.Checked=Config.topAuditing;
			auditing2.Checked=!Config.topAuditing;
			uodpath.Value=Config.uodPath;
			uodextension.Value=Config.uodExtensions;
			uodblock.Value=Config.uodBlock.ToString();
			smtpserver.Value=Config.popServer;
			smtpemail.Value=Config.popEmail;
			smtpaccount.Value=Config.popAccount;
			smtppassword.Value=Config.popPassword;
			smtpvalidate1.Checked=Config.popValidate;
			smtpvalidate2.Checked=!Config.popValidate;
			smtpjoin1.Checked=Config.popJoin;
			smtpjoin2.Checked=!Config.popJoin;
			// Output_Meta fills the luiTitle literal, here with the same title text passed twice
			// and the manage.js script name.
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle,"设置系统参数","设置系统参数","manage.js","");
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
