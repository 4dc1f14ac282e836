/*
 * Builds HTML fragments for ASP.NET pages: head markup (title, meta tags, stylesheets and scripts
 * under the default skin folder), action-result and login banners, an analytics footer, pager and
 * breadcrumb strings, and tag and moderation links. Some static methods write into a Literal or
 * Repeater passed in by the caller, and the others return a string for the caller to embed.
 * Per-user state is read through Base session lookups and the login ticket. Base.sysLocal supplies
 * the site root that prefixes the site links, except in Output_Pages, whose base url comes from
 * the caller. Output_Status calls Base.resetAction after reading a pending action result.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Obnomex.Components.Plus
{
	/// <summary>
	/// Common 的摘要说明。
	/// </summary>
	public class Common
	{
		public Common() {}

		/// <summary>
		/// 首页输出META相关信息
		/// </summary>
		public static void Output_Meta(Literal Name, string Title)
		{
			string HOST = Base.sysLocal;
			StringBuilder sbStr = new StringBuilder();
			if (Name != null)
			{
				// A blank Title yields just the configured appName; otherwise the HTML-encoded
				// Title comes first, then " -- " and appName, so Title "News" gives <title>News --
				// appName</title>.
				if (Base.isNull(Title))
					sbStr.Append("<title>" + Obnomex.Config.appName + "</title>\n");
				else
					sbStr.Append("<title>" + HttpUtility.HtmlEncode(Title) + " -- " + Obnomex.Config.appName + "</title>\n");
			}
			// Keywords and description come straight from Config, and the two default-skin
			// stylesheets are written before the two scripts in a fixed order.
			sbStr.Append("\t\t<meta http-equiv=\"content-type\" content=\"text/html; charset=gb2312\">\n");
			sbStr.Append("\t\t<meta name=\"keywords\" content=\"" + Obnomex.Config.appKeys + "\" />\n");
			sbStr.Append("\t\t<meta name=\"description\" content=\"" + Obnomex.Config.appIntro + "\" />\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/base.css\">\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/common.css\">\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/base.js\"></script>\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/common.js\"></script>");
			Name.Text = sbStr.ToString();
			sbStr.Remove(0, sbStr.Length);
			sbStr = null;
		}

		/// <summary>
		/// 页面功能输出META相关信息
		/// </summary>
		public static void Output_Meta(Literal Name, string Title, string Keys)
		{
			string HOST = Base.sysLocal;
			StringBuilder sbStr = new StringBuilder();
			if (Name != null)
			{
				if (Base.isNull(Title))
					sbStr.Append("<title>" + Obnomex.Config.appName + "</title>\n");
				else
					sbStr.Append("<title>" + HttpUtility.HtmlEncode(Title) + " -- " + Obnomex.Config.appName + "</title>\n");
			}
			// Unlike the two-argument overload, this one HTML-encodes the page's own Keys and puts
			// them before the site-wide keywords with a comma between them, so Keys "a,b" gives
			// content "a,b,siteKeys". No description meta is written.
			sbStr.Append("\t\t<meta name=\"keywords\" content=\"" + HttpUtility.HtmlEncode(Keys) + "," + Obnomex.Config.appKeys + "\" />\n");
			sbStr.Append("\t\t<meta http-equiv=\"content-type\" content=\"text/html; charset=gb2312\">\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/base.css\">\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/common.css\">\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/base.js\"></script>\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/common.js\"></script>");
			Name.Text = sbStr.ToString();
			sbStr.Remove(0, sbStr.Length);
			sbStr = null;
		}

		/// <summary>
		/// 页面功能输出META相关信息
		/// </summary>
		public static void Output_Meta(Literal Name, string Title, string Keys, string Js, string Css)
		{
			string HOST = Base.sysLocal;
			StringBuilder sbStr = new StringBuilder();
			if (Name != null)
			{
				if (Base.isNull(Title))
					sbStr.Append("<title>" + Obnomex.Config.appName + "</title>\n");
				else
					sbStr.Append("<title>" + HttpUtility.HtmlEncode(Title) + " -- " + Obnomex.Config.appName + "</title>\n");
			}
			sbStr.Append("\t\t<meta name=\"keywords\" content=\"" + HttpUtility.HtmlEncode(Keys) + "," + Obnomex.Config.appKeys + "\" />\n");
			sbStr.Append("\t\t<meta http-equiv=\"content-type\" content=\"text/html; charset=gb2312\">\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/base.css\">\n");
			sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/common.css\">\n");
			// Css is a comma-separated list of file names relative to the default skin folder.
			// Blank entries are skipped, so "x.css,,y.css" adds two links, both after common.css.
			string[] c_sub = Base.toString(Css, "").Split(System.Convert.ToChar(","));
			for (int i_sub = 0; i_sub < c_sub.Length; i_sub++)
				if (!Base.isNull(c_sub[i_sub])) sbStr.Append("\t\t<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HOST + "/resource/skins/default/" + c_sub[i_sub] + "\">\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/base.js\"></script>\n");
			sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/common.js\"></script>\n");
			// Js is handled the same way, and its extra scripts follow common.js, so they load
			// after the base scripts.
			string[] j_sub = Base.toString(Js, "").Split(System.Convert.ToChar(","));
			for (int i_sub = 0; i_sub < j_sub.Length; i_sub++)
				if (!Base.isNull(j_sub[i_sub])) sbStr.Append("\t\t<script language=\"javascript\" src=\"" + HOST + "/resource/skins/default/" + j_sub[i_sub] + "\"></script>\n");
			Name.Text = sbStr.ToString();
			sbStr.Remove(0, sbStr.Length);
			sbStr = null;
		}

		/// <summary>
		/// 输出用户登陆状态
		/// </summary>
		public static void Output_Status(Literal Name)
		{
			if (Name != null)
			{
				// A result of -1 means no banner. Results 0, 1 and 2 wrap Base.getActionMessage in
				// the success, error and warning CSS classes.
				int Result = Base.getActionResult();
				if (Result != -1)
				{
					switch (Result)
					{
						case 0:
							Name.Text = "<div class=\"cls_success\">" + Base.getActionMessage() + "</div>";
							break;
						case 1:
							Name.Text = "<div class=\"cls_error\">" + Base.getActionMessage() + "</div>";
							break;
						case 2:
							Name.Text = "<div class=\"cls_warning\">" + Base.getActionMessage() + "</div>";
							break;
					}
					// The reset runs for every result other than -1, including codes outside 0–2,
					// which leave Name.Text untouched.
					Base.resetAction();
				}
			}
		}

		/// <summary>
		/// 用户登陆信息输出
		/// </summary>
		public static void Output_Person(Literal Name, string[] Text)
		{
			// Text must hold three format templates: [0] and [1] for visitors and [2] for
			// signed-in users. With fewer than three, nothing is written.
			if (Name != null && Text.Length > 2)
			{
				string HOST = Base.sysLocal;
				string skin = "default";
				// An empty ticket from Base.getTicket(true) means no login. Config.merOnlyInvite
				// then picks the visitor template ([1] when set, else [0]), which receives HOST as
				// {0}.
				if (Base.isNull(Base.getTicket(true)))
				{
					Name.Text = string.Format((Config.merOnlyInvite ? Text[1] : Text[0]), HOST);
				}
				else
				{
					// Each permission flag counts as granted only when its session value converts
					// to exactly 1.
					int MessageCount = Base.toInt(Base.getSession("Messages"));
					bool canTopic = (Base.toInt(Base.getSession("canTopic")) == 1);
					bool canSpecial = (Base.toInt(Base.getSession("canSpecial")) == 1);
					bool canUser = (Base.toInt(Base.getSession("canUser")) == 1);
					bool canConfig = (Base.toInt(Base.getSession("canConfig")) == 1);
					string NickName = HttpUtility.HtmlEncode((string)Base.getSession("Nick"));
					// A positive unread count is shown in bold yellow and zero in a disabled font,
					// so 3 gives a highlighted "(3)".
					string MessageLink = (MessageCount > 0) ? "<font color=yellow><b>(" + MessageCount + ")</b></font>" : "<font disabled>(" + MessageCount + ")</font>";
					// The management link needs both a non-empty Base.getTicket(false) and at
					// least one of the four permission flags; otherwise {4} is an empty string.
					string SetLink = ((!Base.isNull(Base.getTicket(false)) && (canTopic || canSpecial || canUser || canConfig))) ? "<a href=\"" + HOST + "/manage/default/default.aspx\"><font color=\"#FFFF00\"><b>后台管理</b></font></a>" : "";
					// The template receives {0} HOST, {1} the encoded nickname, {2} the skin name,
					// {3} the message-count markup and {4} the management link.
					Name.Text = string.Format(Text[2], HOST, NickName, skin, MessageLink, SetLink);
				}
			}
		}

		/// <summary>
		/// 输出统计代码
		/// </summary>
		public static void Output_Footer(Literal Name)
		{
			// Unlike the other writers, this method treats a missing control as an HTTP 500 error
			// instead of skipping silently.
			if (Name == null) throw new HttpException(500, "页面控件不存在");
			string _strScript = "<script type=\"text/javascript\">\r";
			_strScript += "var gaJsHost = ((\"https:\" == document.location.protocol) ? \"https://ssl.\" : \"http://www.\");\r";
			_strScript += "document.write(unescape(\"%3Cscript src='\" + gaJsHost + \"google-analytics.com/ga.js' type='text/javascript'%3E%3C/script%3E\"));\r";
			_strScript += "</script>\r";
			_strScript += "<script type=\"text/javascript\">\r";
			_strScript += "var pageTracker = _gat._getTracker(\"UA-XXXXXXX-X\");\r";
			_strScript += "pageTracker._initData();\r";
			_strScript += "pageTracker._trackPageview();\r";
			_strScript += "</script>";
			Name.Text = _strScript;
		}

		/// <summary>
		/// 输出$.Load_XML
		/// </summary>
		public static void Output_Xml(Repeater Name, string virual)
		{
			if (Name != null)
			{
				DataSet result = new DataSet();
				try {
					// The schema at virual + ".schema" is read before the data, so the data loads
					// into the tables the schema defines. Any failure while reading or binding
					// disposes the DataSet and leaves the Repeater unbound.
					result.ReadXmlSchema(Base.mapPath(virual + ".schema"));
					result.ReadXml(Base.mapPath(virual));

					Name.DataSource = result;
					Name.DataBind();
				} catch {
					result.Dispose();
				}
			}
		}

		/// <summary>
		/// 输出分页导航（模板版）
		/// </summary>
		public static string Output_Pages(string url, int pageid, int pagecount)
		{
			// url is joined directly to the page number, so it must end with the parameter prefix,
			// such as "list.aspx?page=". For page 3 of 5 this gives first and previous links to 1
			// and 2, then "[第3页/共5页]", then next and last links to 4 and 5. On the first or last
			// page, that side becomes grey text instead.
			string pageFirst, pageNext, pageInto;
			pageFirst = (pageid <= 1) ? "<font color=\"#969696\" disabled>上一页</font>" : "<a href=\"" + url + "1\">首页</a> <a href=\"" + url + ( pageid - 1 ) + "\">上一页</a>";
			pageNext = (pageid >= pagecount) ? "<font color=\"#969696\" disabled>下一页</font>" : "<a href=\"" + url + ( pageid + 1 ) + "\">下一页</a> <a href=\"" + url + pagecount + "\">末页</a>";
			pageInto = "[第" + pageid + "页/共" + pagecount + "页]";
			return pageFirst + " " + pageInto + " " + pageNext;
		}

		/// <summary>
		/// 输出Tags的链接格式
		/// </summary>
		public static string Topic_Tags_Link(object Tags)
		{
			// Tags is a comma-separated list, and each tag becomes a link with a URL-encoded
			// target and HTML-encoded text. The links are joined by commas, so "a,b" gives two
			// anchors. An empty string still splits into one empty element and produces one
			// anchor.
			string result = ""; string[] c_sub = Base.toString(Tags, "").Split(System.Convert.ToChar(","));
			for (int i_sub = 0; i_sub < c_sub.Length; i_sub++)
				if (i_sub == 0)
					result = result + "<a href=\"" + Base.sysLocal + "/web/Topic/Tag," + Base.urlEncode(c_sub[i_sub]) + ".aspx\" target=\"_blank\">" + HttpUtility.HtmlEncode(c_sub[i_sub]) + "</a>";
				else
					result = result + ",<a href=\"" + Obnomex.Base.sysLocal + "/web/Topic/Tag," + Base.urlEncode(c_sub[i_sub]) + ".aspx\" target=\"_blank\">" + HttpUtility.HtmlEncode(c_sub[i_sub]) + "</a>";
			return result;
		}

		/// <summary>
		/// 返回树状的栏目路径（Topic）
		/// </summary>
		public static string Sort_Path_Link_Topic(string IDPath, string NamePath)
		{
			string result = "";
			if (!Base.isNull(IDPath))
			{
				// IDPath and NamePath are parallel dash-separated lists matched by index, so
				// NamePath needs at least as many segments. Blank ID segments are skipped, so
				// IDPath "-3-7-" with NamePath "-News-Sports-" gives " -&gt; News -&gt; Sports",
				// linking to sort,3 and sort,7.
				string[] c_sub = IDPath.Split(System.Convert.ToChar("-"));
				string[] n_sub = NamePath.Split(System.Convert.ToChar("-"));
				for (int i_sub = 0; i_sub < c_sub.Length ; i_sub++)
					if (!Base.isNull(c_sub[i_sub]))
					{
						result += " -&gt; <a href='" + Base.sysLocal + "/web/topic/sort," + c_sub[i_sub] + ".aspx' class='b1'>" + HttpUtility.HtmlEncode(n_sub[i_sub]) + "</a>";
					}
			}
			return result;
		}

		/// <summary>
		/// 返回树状的栏目路径（Manage）
		/// </summary>
		public static string Sort_Path_Link_Manage(string IDPath, string NamePath)
		{
			string result = "";
			if (!Base.isNull(IDPath))
			{
				// This parses the paths the same way as Sort_Path_Link_Topic, but each crumb links
				// to the management sort page with the ID as parentid.
				string[] c_sub = IDPath.Split(System.Convert.ToChar("-"));
				string[] n_sub = NamePath.Split(System.Convert.ToChar("-"));
				for (int i_sub = 0; i_sub < c_sub.Length ; i_sub++)
					if (!Base.isNull(c_sub[i_sub]))
					{
						result += " -&gt; <a href='" + Base.sysLocal + "/manage/option/sort.aspx?parentid=" + c_sub[i_sub] + "'>" + HttpUtility.HtmlEncode(n_sub[i_sub]) + "</a>";
					}
			}
			return result;
		}

		/// <summary>
		/// 输出Topic资料管理链接
		/// </summary>
		public static string Topic_Manage_Link(object UserID, object Parentid, object Topicid) 
		{
			// Ownership is tested first: when the session ID equals UserID, the author gets a
			// JavaScript delete call. Otherwise a session canTopic value of 1 gives a server-side
			// delete link. Every branch includes the complaint link.
			int i_user = Base.toInt(UserID, 0);
			int i_login = Base.toInt(Base.getSession("ID"));
			bool canTopic = (Base.toInt(Base.getSession("canTopic")) == 1);
			string HOST = Base.sysLocal;
			if (i_login == i_user)
				return " <a href='" + HOST + "/web/topic/action.aspx?Command=Complaint&topicid=" + Topicid + "' class='w1'>投诉</a> <a href='javascript:do_topic_delete(" + Parentid + ", " + Topicid + ");' class='w1'>删除</a>";
			else if (canTopic)
				return " <a href='" + HOST + "/web/topic/action.aspx?Command=Complaint&topicid=" + Topicid + "' class='w1'>投诉</a> <a href='" + HOST + "/web/topic/action.aspx?Command=Delete&topicid=" + Topicid + "' class='w1'>删除</a>";
			else
				return " <a href='" + HOST + "/web/topic/action.aspx?Command=Complaint&topicid=" + Topicid + "' class='w1'>投诉</a>";
		}

		/// <summary>
		/// 输出帖子发表的位置
		/// </summary>
		public static string Topic_Positin_Text(object Position, int PageSize)
		{
			// Position is the zero-based index within the current page, and pageid comes from the
			// request with a default of 1. For example, Position 4 on page 3 with PageSize 10
			// gives 4 + 1 + 20 = "25".
			int result = Base.toInt(Position, 0);
			int pageid = Base.toInt(HttpContext.Current.Request.Params["pageid"], 1);
			return ( result + 1 + (pageid - 1) * PageSize ).ToString();
		}
	}
}
