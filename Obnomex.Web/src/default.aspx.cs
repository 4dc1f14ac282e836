/*
 * Builds the home page from the first page of topics, 12 of them, ordered by Top and then by
 * RDate, both descending. It also fills a pager that points at the full topic list, plus the
 * shared title and footer. Page_Load runs on Load because OnInit wires it through
 * InitializeComponent before calling the base init.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex
{
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Repeater rTopics;
        protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Literal lPages;
        protected System.Web.UI.WebControls.Literal luiTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Site Site = new Site();
            Site.Refirshed_Today();

            int DataCount = 0;
            int PageID = 1;
            int PageSize = 12;
            Obnomex.Components.Data.Topic Topic = new Obnomex.Components.Data.Topic();
            // DataCount arrives through ref and is the only input to the page count below.
            rTopics.DataSource = Topic.GetDzh("Top Desc, RDate Desc", PageID, PageSize, ref DataCount);
            rTopics.DataBind();

            // The division is done in double so the remainder is kept. For example, 30 topics at
            // 12 per page gives Ceiling(2.5) = 3 pages, and 0 topics gives 0 pages.
            int PageCount = (int)Math.Ceiling((double)DataCount / PageSize);
            // Pager links lead to the topic list page, because this page always shows page 1.
            string URLPage = "web/topic/default.aspx?pageid=";
            lPages.Text = Common.Output_Pages(URLPage, PageID, PageCount);

            Common.Output_Meta(luiTitle, "", "");
            Common.Output_Footer(luiFooter);
        }

        protected override void OnInit(EventArgs e)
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
