/*
 * Lists the replies the session user has posted, paged 12 per page. The search text and sort order
 * come from the request. Both are echoed back into the hidden fields and inputs. The total count
 * drives the summary line and the pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Obnomex.Components;
using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Topic
{
	public class MyReply : Page
	{
    protected Literal luiTitle;
    protected Literal lStat;
    protected Literal lPage;
    protected HtmlInputHidden Command, returnurl, pageid;
    protected HtmlSelect sorder;
    protected Repeater rReply;
    protected HtmlInputText searchkey; 
  	
    private void Page_Load(object sender, System.EventArgs e) {
			int rCount = 0;
			int uid = Base.toInt(Base.getSession("ID"));
			// A missing, zero or negative PageID becomes page 1.
			int pageid = Base.toInt(Request.Params["PageID"]) <= 0 ? 1 : Base.toInt(Request.Params["PageID"]);
      int pageSize = 12;
			string key = Base.toString(Request.Params["searchkey"], "").Trim();
			string order = Base.toString(Request.Params["sorder"], "RDate Desc");
			// A sort value is kept only if it is the default or the value of an option in the
			// sorder dropdown. Anything else falls back to "RDate Desc" before it reaches
			// GetMyReply.
			if (order != "RDate Desc" && sorder.Items.FindByValue(order) == null) {
				order = "RDate Desc";
			}
			
      returnurl.Value = Base.filterurl("returnurl").Replace("&", "|");
			// The local int pageid hides the hidden-field member, so this. is needed to reach the
			// control.
			this.pageid.Value = pageid.ToString();
			this.searchkey.Value = key;
			sorder.Value = order;

      Obnomex.Components.Data.Topic topic = new Obnomex.Components.Data.Topic();
			// GetMyReply fills rCount with the total matching count, which the pager and summary below
			// need.
			rReply.DataSource = topic.GetMyReply(uid, key, order, pageid, pageSize, ref rCount);
      rReply.DataBind();

			// Example: 25 replies at 12 per page gives 25 / 12 = 2.08, which rounds up to 3 pages.
			// Zero replies gives 0 pages.
			int pc = (int)(Math.Ceiling((double)rCount / pageSize));
			// Order and key are URL-encoded so they carry across pages. The string ends with an
			// open pageid= for the page number.
			string url = "myreply.aspx?sorder=" + HttpUtility.UrlEncode(order) + "&searchkey=" + HttpUtility.UrlEncode(key) + "&pageid=";
      lStat.Text = "共回复过 <label>" + rCount + "</label> 个主题，每页 <label>" + pageSize + "</label> 个";
			lPage.Text = Common.Output_Pages(url, pageid, pc);
      Common.Output_Meta(luiTitle, "我发表的回复", "我发表的回复", "personal.js", "");
		}
    		
		// Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
    private void InitializeComponent() {    
			this.Load += new EventHandler(Page_Load);
		}
	}
}
