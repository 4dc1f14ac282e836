/*
 * Builds the personal home page from session data. It shows profile fields (nick, sex, age,
 * birthday, grade, mood, last visit, avatar) and then the counts from User.Stat. It then binds two
 * repeaters, one to message summaries and one to topic summaries, both for the session user ID.
 * Finally it writes the page title and footer through Common.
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

namespace Obnomex.Web.Personal
{
	public class _Default : Page
	{
    /// <summary>
    /// Page controls that Page_Load fills. The fields are declared here but never created here.
    /// </summary>
    protected Literal lNick, lSex, lAge, lBirthday, lMood, lLast;
    protected HtmlImage lHeader;
    protected Literal lMytopics, lMyreplys, lMymessages, lNewreplys, lNewjudges;
    protected Repeater rmSummary, rmAttention;
    protected Literal lMyspecials, lGrade, luiFooter, luiTitle;

	  #region 事件

    private void Page_Load(object sender, EventArgs e) {
			//个人信息
			int uid = Base.toInt(Base.getSession("ID"));
			// Nick and Mood go through HtmlEncode before going into Literal text, which renders as
			// raw markup. Sex, grade and dates are not encoded.
			lNick.Text = HttpUtility.HtmlEncode(Base.toString(Base.getSession("Nick")));
			// A Sex value of 0 shows 男 (male). Any other value, including 1, shows 女 (female).
			lSex.Text = Base.toInt(Base.getSession("Sex")) == 0 ? "男" : "女";
			// Age counts a year less until this year's birthday has come.
			DateTime birthday = Base.toDateTime(Base.getSession("Birthday"));
			// Example: a birthday in June, with the current date in March twenty-four years later,
			// gives 24 − 1 = 23.
			lAge.Text = Base.toString(DateTime.Now.Year - birthday.Year - (DateTime.Now < birthday.AddYears(DateTime.Now.Year - birthday.Year) ? 1 : 0));
			lBirthday.Text = Base.toDateTime(Base.getSession("Birthday")).ToLongDateString();
			lGrade.Text = Base.toString(Base.getSession("GradeName"));
			lMood.Text = HttpUtility.HtmlEncode(Base.toString(Base.getSession("Mood")));
			lLast.Text = Base.toDateTime(Base.getSession("Last")).ToString();
			// The second argument is a default-skin avatar path chosen by the raw session Sex
			// value. It is passed for when no Header image is set.
			lHeader.Src = Base.toString(Base.getSession("Header"), "../../resource/skins/default/noheader_" + Base.getSession("Sex") + ".gif");

			//用户个人统计
      Obnomex.Components.Data.User u = new Obnomex.Components.Data.User();
			// Stat is given the session's Last time along with the uid. A key it does not fill
			// comes back as null from the Hashtable indexer.
			Hashtable hStat = u.Stat(uid, Base.toDateTime(Base.getSession("Last")));
			lMytopics.Text = Base.toString(hStat["Mytopics"]);
			lMyreplys.Text = Base.toString(hStat["Myreplys"]);
			lMyspecials.Text = Base.toString(hStat["Myspecials"]);
			lMymessages.Text = Base.toString(hStat["Mymessages"]);
			lNewreplys.Text = Base.toString(hStat["Newreplys"]);
			lNewjudges.Text = Base.toString(hStat["Newjudges"]);

			Obnomex.Components.Data.Message mess = new Obnomex.Components.Data.Message();
      // The message and topic summaries both pass 10 along with the uid.
      MessageResults[] mrs = mess.Summary(uid, 10);
			rmSummary.DataSource = mrs;
			rmSummary.DataBind();

			Obnomex.Components.Data.Topic topic = new Obnomex.Components.Data.Topic();
      TopicResults[] trs = topic.Summary(uid, 10);
			rmAttention.DataSource = trs;
			rmAttention.DataBind();
      Common.Output_Meta(luiTitle, "我的个人中心", "我的个人中心", "personal.js", "");
			Common.Output_Footer(luiFooter);
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
		/// event fires.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
    private void InitializeComponent() {
			Load += new EventHandler(Page_Load);
		}
	#endregion
	}
}
