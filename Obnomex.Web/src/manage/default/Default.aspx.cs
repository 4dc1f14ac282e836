/*
 * Renders the back-office home page with site statistics, site settings and news from an external
 * version-check service. Page_Load asks Site.Stat() for a Hashtable of counters and converts each
 * entry to text for its literal. It then sends several of the same counters plus the version
 * string as query parameters of a request and shows the returned text in lcNews. Config values
 * fill the name, keywords and introduction, and the shared helpers write the page head and footer.
 */
using System;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Default
{
	/// <summary>
	///组件：后台默认页
	///描述：系统后台的默认页面
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lcVer;
		protected System.Web.UI.WebControls.Literal lcNews;
		protected System.Web.UI.WebControls.Literal lcName;
		protected System.Web.UI.WebControls.Literal lcKeys;
		protected System.Web.UI.WebControls.Literal lcIntroduce;
		protected System.Web.UI.WebControls.Literal lsTodayTopics;
		protected System.Web.UI.WebControls.Literal lsTodayReplys;
		protected System.Web.UI.WebControls.Literal lsTodayMembers;
		protected System.Web.UI.WebControls.Literal lsTodayFiles;
		protected System.Web.UI.WebControls.Literal lsTopics;
		protected System.Web.UI.WebControls.Literal lsTopicsReady;
		protected System.Web.UI.WebControls.Literal lsReplys;
		protected System.Web.UI.WebControls.Literal lsMembers;
		protected System.Web.UI.WebControls.Literal lsFiles;
		protected System.Web.UI.WebControls.Literal lsFilesLength;
		protected System.Web.UI.WebControls.Literal lsTopicsPublic;
		protected System.Web.UI.WebControls.Literal lsTodaySpecials;
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.WebControls.Literal lsSpecials;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
				Site dSite = new Site();
				System.Collections.Hashtable _sStat = dSite.Stat();
				lsTodayTopics.Text = Base.toString(_sStat["Today_Topics"]);
				lsTodayReplys.Text = Base.toString(_sStat["Today_Replys"]);
				lsTodaySpecials.Text = Base.toString(_sStat["Today_Specials"]);
				lsTodayMembers.Text = Base.toString(_sStat["Today_Members"]);
				lsTodayFiles.Text = Base.toString(_sStat["Today_Files"]);
				lsTopics.Text = Base.toString(_sStat["Topics"]);
				lsTopicsPublic.Text = Base.toString(_sStat["Topics_Public"]);
				lsTopicsReady.Text = Base.toString(_sStat["Topics_Ready"]);
				lsReplys.Text = Base.toString(_sStat["Replys"]);
				lsSpecials.Text = Base.toString(_sStat["Specials"]);
				lsMembers.Text = Base.toString(_sStat["Members"]);
				lsFiles.Text = Base.toString(_sStat["Files"]);
				// Files_Length is converted to long and formatted by formatSize instead of being
				// shown raw like the other counters.
				lsFilesLength.Text = Base.formatSize(Base.toLong(_sStat["Files_Length"]));
			
				// Counters are appended unencoded, in the order topics, replys, specials, members,
				// files, then appver.
				string _info = "http://www.vendor-updates.example/system/validate.asp?topics=" + Base.toString(_sStat["Topics"]);
				_info+="&replys="+Base.toString(_sStat["Replys"])+"&specials="+Base.toString(_sStat["specials"]);
				_info+="&members="+Base.toString(_sStat["Members"])+"&files="+Base.toString(_sStat["Files"]);
				_info+="&appver=Ver 1.2.0";
				// The request runs inside Page_Load, so the page is not returned until
				// Client.Request gives back its text.
				string _news=Obnomex.Components.Net.Client.Request(_info);
				// Keep this in step with the appver parameter sent above; both use the literal
				// "Ver 1.2.0".
				lcVer.Text = "Ver 1.2.0";
				lcNews.Text = _news;
				lcName.Text = Config.appName;
				lcKeys.Text = Config.appKeys;
				lcIntroduce.Text = Config.appIntro;
			
				Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "后台管理", "后台管理", "manage.js", "");
				Obnomex.Components.Plus.Common.Output_Footer(luiFooter);
	}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
