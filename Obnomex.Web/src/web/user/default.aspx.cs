/*
 * Lists registered members, optionally limited to one group by the gradeid request value, 12 per
 * page, sorted either by registration or by last sign-in. Page_Load builds the heading from the
 * group name and picks the sort order along with a link to the other order. It then binds the
 * repeater to User.GetMember, which returns the total through its ref argument, and turns that
 * total into page links.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.User
{	
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Literal luOrder;
        protected System.Web.UI.WebControls.Literal luLinks;
        protected System.Web.UI.WebControls.Literal luTitle;
        protected System.Web.UI.WebControls.Repeater rUsers;
        protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lPages;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            int DataCount = 0;
            int PageSize = 12;
            int GradeID = Base.toInt(Request.Params["gradeid"]);
            int PageID = (Base.toInt(Request.Params["PageID"]) <= 0) ? 1 : Base.toInt(Request.Params["PageID"]);
            string PageUrl, TitlePrefix = "";
            string Order = "First Desc";
            string sOrder = Request.Params["sorder"];
            Obnomex.Components.Data.Grade Grade = null;
            Hashtable hashGrade = null;

            // Without a positive gradeid, or when no group is found for it, the heading has no
            // group prefix.
            if (GradeID > 0)
            {
                Grade = new Grade();
                hashGrade = Grade.Detail(GradeID);
                if (hashGrade != null)
                    TitlePrefix = "分组“" + hashGrade["Name"] + "”的";
                else
                    TitlePrefix = "";
            }
            luTitle.Text = TitlePrefix + "注册会员";

            // Only the exact value "First" sorts by registration. Any other value, including a
            // missing sorder, sorts by last sign-in, and the link always offers the opposite
            // order.
            switch (sOrder)
            {
                case "First" : 
                    Order = "First Desc";
                    luOrder.Text = "最新注册";
                    luLinks.Text = "<a href=\"default.aspx?gradeid=" + GradeID + "&sorder=Last\" class=\"w1\">最近登录</a> ";
                    break;
                default :
                    Order = "Last Desc";
                    luOrder.Text = "最近登录";
                    luLinks.Text = "<a href=\"default.aspx?gradeid=" + GradeID + "&sorder=First\" class=\"w1\">最新注册</a> ";
                    break;
            }

            Obnomex.Components.Data.User User = new Obnomex.Components.Data.User();
            rUsers.DataSource = User.GetMember(GradeID, Order, PageID, PageSize, ref DataCount);
            rUsers.DataBind();

            // For example, 30 members at 12 per page give ceil(2.5) = 3 pages, and zero members
            // give 0 pages.
            int PageCount = (int)Math.Ceiling((double)DataCount / PageSize);
            // The raw sorder is kept in the page links, so a missing value stays empty and again
            // falls to the last sign-in order on later pages.
            PageUrl = "default.aspx?gradeid=" + GradeID + "&sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";
            lStats.Text = "共有 <label>" + DataCount + "</label> 个会员，每页 <label>" + PageSize + "</label> 个";
            lPages.Text = Common.Output_Pages(PageUrl, PageID, PageCount);

            Common.Output_Meta(luiTitle, "注册会员", "注册会员");
            Common.Output_Footer(luiFooter);
        }
        #endregion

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
