/*
 * Shows the insert-multimedia dialog page. The code-behind only sets the title and links
 * editor.js.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Obnomex.Components;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Topic
{
	public class GetMedia : Page
	{
  	protected Literal luiTitle;

		// event
		private void Page_Load(object sender, EventArgs e) {
    	Common.Output_Meta(luiTitle, "插入多媒体", "插入多媒体", "editor.js", "");
		}
    		
		// Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// Attaches Page_Load to Load before the base initialisation runs.
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent() {    
			this.Load += new EventHandler(Page_Load);
		}
	}
}
