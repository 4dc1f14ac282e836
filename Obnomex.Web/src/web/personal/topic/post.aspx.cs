/*
 * The page for posting a new topic. Page_Load loads the user by the session ID and sends anyone
 * without a record to sign-in. It then loads that user's grade and allows posting only when the
 * grade exists and its canPost is exactly 1. For allowed users it fills the sort dropdown.
 */
using System;
using System.Collections;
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
	using User = Obnomex.Components.Data.User;
	/// <summary>
	/// 新主题编辑类
	/// </summary>
	public class Post : Page
	{
    protected Literal luiTitle;
    protected HtmlInputText title;
    protected HtmlSelect sortid;
    protected HtmlInputText tags;

  	
    private void Page_Load(object sender, System.EventArgs e) {
      #region 权限验证
      int total = 0;
      User usr = new User();
      Hashtable userinfo = usr.Detail(Base.toInt(Base.getSession("ID")));
      if (userinfo == null) {
        Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
        // & is swapped for | so the return URL passes as one value to sign-in.
        Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&", "|"));
        return;
      }

      Grade grade = new Grade();
      // The grade comes from the user record's GradeID, not from session.
      Hashtable gradeinfo = grade.Detail(Base.toInt(userinfo["GradeID"]));
      if (gradeinfo == null) {
        Base.setAction(1, "对不起！您所在的分组没有发贴权限。");
        Response.Redirect(Base.sysLocal + "/web/personal/default.aspx");
        return;
      }
      // Only 1 grants posting; 0, a missing value or any other number is refused.
      if (Base.toInt(gradeinfo["canPost"]) != 1) {
        Base.setAction(1, "对不起！您所在的分组没有发贴权限。");
        Response.Redirect(Base.sysLocal + "/web/personal/default.aspx");
        return;
      }
      #endregion

      Sort sort = new Sort();
      // The dropdown uses GradeID from session, while the permission check above used the grade on
      // the user record.
      sortid.DataSource = sort.GetMySorts(Base.toInt(Base.getSession("GradeID")), ref total);
      sortid.DataTextField = "NamePath";
      sortid.DataValueField = "ID";
      sortid.DataBind();
      // The placeholder goes in after DataBind so binding does not remove it; its value is empty.
      sortid.Items.Insert(0, new ListItem(" -- 选择主题分类", ""));

      Common.Output_Meta(luiTitle, "发表新主题", "发表新主题", "personal.js,editor.js", "editor.css");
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
