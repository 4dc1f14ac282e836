/*
 * Saves the site style settings posted from the admin style pages. Page_Load turns off caching,
 * sends visitors without a sign-in ticket to the sign-in page, and refuses users whose canStyle
 * session value is not positive. It then picks a handler from the Command parameter. Style_Common,
 * Style_Color and Style_Font each write request values into Style with SetItem, call
 * Style.Refirshed, log the change under the session ID, set a success message and redirect back to
 * their own settings page. Style_Common also accepts an uploaded logo, but only when isImageName
 * matches its extension to an installed image decoder.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Resource;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Service
{
	using Style = Obnomex.Components.Resource.Style;
	/// <summary>
	/// 风格操作逻辑
	/// </summary>
	public class Style_Action : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Buffered output, an absolute expiry one hour in the past, Expires of zero and
			// no-cache together stop browsers and proxies from reusing a cached response to this
			// action.
			Response.Buffer = true;
			Response.ExpiresAbsolute = System.DateTime.Now - new TimeSpan(1, 0, 0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";

			// The current query, minus any returnurl, becomes the return address; '&' is replaced
			// with '|' so its parameters are not read as separate parameters of the sign-in URL.
			if(Base.isNull(Base.getTicket(true)))
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl(new string[] { "returnurl" }).Replace("&","|"));
			else if(Base.toInt(Base.getSession("canStyle"))<=0)
			{
				// This page passes 1 to setAction with refusal text and 0 with the success
				// messages in the handlers below.
				Base.setAction(1,"对不起！您不具备风格管理权限");
				Response.Redirect("../default/default.aspx");
			}
			else
			{
				// A missing or unrecognised Command, including null, reaches Default, which writes
				// nothing and does not redirect.
				switch(Request.Params["Command"])
				{
					case "Style_Common":
						Style_Common();
						break;
					case "Style_Color":
						Style_Color();
						break;
					case "Style_Font":
						Style_Font();
						break;
					default:
						Default();
						break;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
		/// is in place for the page's Load stage.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// 页面设置
		/// </summary>
		private void Style_Common()
		{
			// Width and alignment are stored exactly as posted, with no range or format check
			// here.
			Style.SetItem("WIDTH_PAGE",Request.Params["WIDTH_PAGE"]);//页面宽度
			Style.SetItem("ALIGN_PAGE",Request.Params["ALIGN_PAGE"]);//对齐方式

			// Reads back the logo file name that this method stored earlier. For example,
			// "url(mylogo.png) left 5px no-repeat" yields "mylogo.png"; the lazy match stops at
			// the first ')'. With no match the group is empty.
			string logo = System.Text.RegularExpressions.Regex.Match(Base.toString(Style.GetItem("COMMON_HEAD_LOGO_IMAGE"), ""), @"url\((.+?)\)").Groups[1].Value;//没有上传新图标时保留原图标
			// An empty result from the regex falls back to logo.gif, so COMMON_HEAD_LOGO_IMAGE
			// always gets a file name.
			if(Base.isNull(logo)) logo = "logo.gif";
			if(Request.Files["LOGO_IMAGE"] != null && !Base.isNull(Request.Files["LOGO_IMAGE"].FileName))
			{
				string name = Base.fileName(Request.Files["LOGO_IMAGE"].FileName);
				// A name that fails the image check is ignored silently and the previous logo
				// stays in use.
				if(isImageName(name))
				{
					logo = name;
					// The upload is stored under the default skin folder with its own file name,
					// which is the name written into the logo style items below.
					Request.Files["LOGO_IMAGE"].SaveAs(Base.mapPath(Base.sysLocal + "/resource/skins/default/" + logo));
				}
			}

			// Only 0 stores "0"; any other integer, negative ones included, stores "1".
			int IS_BACKGROUND =Base.toInt(Request.Params["background"]);//背景
			if(IS_BACKGROUND==0)
				Style.SetItem("COMMON_BACKGROUND","0");//无背景
			else
				Style.SetItem("COMMON_BACKGROUND","1");

			int IS_HEAD_LAYOUT =Base.toInt(Request.Params["header_layout"]);//头部布局
			if(IS_HEAD_LAYOUT==0)
			{
				Style.SetItem("COMMON_HEAD_LAYOUT","0");//次序是LOGO，菜单
				Style.SetItem("COMMON_HEAD_LOGO_FLOAT","float:left");//浮动
				Style.SetItem("COMMON_HEAD_LOGO_IMAGE","url(" + logo + ") left 5px no-repeat");//图标
				Style.SetItem("COMMON_HEAD_MENU_FLOAT","margin-left:320; text-align:right");
			}
			else
			{
				Style.SetItem("COMMON_HEAD_LAYOUT","1");
				Style.SetItem("COMMON_HEAD_LOGO_FLOAT","float:right");//浮动
				Style.SetItem("COMMON_HEAD_LOGO_IMAGE","url(" + logo + ") right 5px no-repeat");//图标
				Style.SetItem("COMMON_HEAD_MENU_FLOAT","margin-right:320; text-align:left");
			}
			// Only 2 and 1 are matched exactly; 0 and every other value use the last branch.
			// Properties appear twice, once with !important; a browser that honours !important
			// uses the first value over the later plain one.
			int IS_CENTER_LAYOUT =Base.toInt(Request.Params["CENTER_LAYOUT"]);//中部布局			
			if(IS_CENTER_LAYOUT==2)
			{
				Style.SetItem("CENTER_LAYOUT","2");//次序是左中右
				Style.SetItem("COMMON_CENTER_GUIDE_FLOAT","float:right; margin-right:5px; margin-left:5px");
				Style.SetItem("COMMON_CENTER_SUMMARY_FLOAT","float:right; margin-left:5px !important; margin-left:2px");
				Style.SetItem("COMMON_CENTER_CONTENT_FLOAT","margin-right:385px !important; margin-right:372px; margin-left:5px" );
				Style.SetItem("COMMON_CENTER_MENU_FLOAT","float:right; margin-right:5px; margin-left:0px !important; margin-left:-3px");
				Style.SetItem("COMMON_CENTER_MENU_BG","url(bg_menu_right.gif) right top no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LINE","url(bg_menu_line.gif) 9px bottom no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LEFT","7px");
				Style.SetItem("COMMON_CENTER_OPERANT_FLOAT","margin-right:195px !important; margin-right:192px; margin-left:5px");
			}
			else if(IS_CENTER_LAYOUT==1)
			{
				Style.SetItem("CENTER_LAYOUT","1");//次序是中左右
				Style.SetItem("COMMON_CENTER_GUIDE_FLOAT","float:left; margin-left:5px; margin-right:5px");
				Style.SetItem("COMMON_CENTER_SUMMARY_FLOAT","float:left; margin-right:5px !important; margin-right:2px");
				Style.SetItem("COMMON_CENTER_CONTENT_FLOAT","margin-left:385px !important; margin-left:372px; margin-right:5px");
				Style.SetItem("COMMON_CENTER_MENU_FLOAT","float:left; margin-left:5px; margin-right:0px !important; margin-right:-3px");
				Style.SetItem("COMMON_CENTER_MENU_BG","url(bg_menu_left.gif) left top no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LINE","url(bg_menu_line.gif) 12px bottom no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LEFT","21px");
				Style.SetItem("COMMON_CENTER_OPERANT_FLOAT","margin-left:195px !important; margin-left:192px; margin-right:5px");
			}
			else
			{
				Style.SetItem("CENTER_LAYOUT","0");//次序是左右中
				Style.SetItem("COMMON_CENTER_GUIDE_FLOAT","float:left; margin-left:5px; margin-right:5px !important; margin-right:2px");
				Style.SetItem("COMMON_CENTER_SUMMARY_FLOAT","float:right; margin-left:5px !important; margin-left:2px; margin-right:5px");
				// In this layout the content gets a 170px left margin and a 220px right margin,
				// leaving room for the left-floated guide and the right-floated summary.
				Style.SetItem("COMMON_CENTER_CONTENT_FLOAT","margin-left:170px !important; margin-left:167px; margin-right:220px !important; margin-right:217px");
				Style.SetItem("COMMON_CENTER_MENU_FLOAT","float:left; margin-left:5px; margin-right:0px !important; margin-right:-3px");
				Style.SetItem("COMMON_CENTER_MENU_BG","url(bg_menu_left.gif) left top no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LINE","url(bg_menu_line.gif) 12px bottom no-repeat");
				Style.SetItem("COMMON_CENTER_MENU_LEFT","21px");
				Style.SetItem("COMMON_CENTER_OPERANT_FLOAT","margin-left:195px !important; margin-left:192px; margin-right:5px");
			}
			// Called after every SetItem in this handler and before logging and redirecting, the
			// same order the other two handlers use.
			Style.Refirshed();

			Log log = new Log();
			// The log entry is tied to the session ID, converted to an integer.
			log.Add(Base.toInt(Base.getSession("ID")),"修改界面风格");
			Base.setAction(0,"恭喜您！修改界面风格成功");
			// Response.Redirect with one argument ends the request, so nothing after it in this
			// method would run.
			Response.Redirect("../style/default.aspx");
		}

		/// <summary>
		/// 色彩设置
		/// </summary>
		private void Style_Color()
		{
			// Every colour field is copied as posted, under the key of the same name, with no
			// check on its format.
			Style.SetItem("COLOR_BG_PAGE",Request.Params["COLOR_BG_PAGE"]);//页面
			Style.SetItem("COLOR_BG_HEADER",Request.Params["COLOR_BG_HEADER"]);//头部
			Style.SetItem("COLOR_BG_HEADER_SEARCH_TEXT",Request.Params["COLOR_BG_HEADER_SEARCH_TEXT"]);//头部
			Style.SetItem("COLOR_BG_HEADER_MENU_A",Request.Params["COLOR_BG_HEADER_MENU_A"]);//头部
			Style.SetItem("COLOR_BG_HEADER_MENU_HOVER",Request.Params["COLOR_BG_HEADER_MENU_HOVER"]);//头部
			Style.SetItem("COLOR_BG_SUBMENU",Request.Params["COLOR_BG_SUBMENU"]);//子菜单
			Style.SetItem("COLOR_BG_SUBMENU_HOVER",Request.Params["COLOR_BG_SUBMENU_HOVER"]);//子菜单HOVER
			Style.SetItem("COLOR_BG_BODIER",Request.Params["COLOR_BG_BODIER"]);//主体
			Style.SetItem("COLOR_BG_FOOTER",Request.Params["COLOR_BG_FOOTER"]);//底部

			Style.SetItem("COLOR_BG_TOPIC_HEADER",Request.Params["COLOR_BG_TOPIC_HEADER"]);//贴子(标题栏)
			Style.SetItem("COLOR_BG_TOPIC_CONTENT",Request.Params["COLOR_BG_TOPIC_CONTENT"]);//贴子(正文)
			Style.SetItem("COLOR_BG_TOPIC_REPLY",Request.Params["COLOR_BG_TOPIC_REPLY"]);//贴子(回贴)
			Style.SetItem("COLOR_BG_TOPIC_QUITE",Request.Params["COLOR_BG_TOPIC_QUITE"]);//贴子(引用)
			Style.SetItem("COLOR_BG_SPECIAL_HEADER",Request.Params["COLOR_BG_SPECIAL_HEADER"]);//专栏
			Style.SetItem("COLOR_BG_TOPIC_VOTES",Request.Params["COLOR_BG_TOPIC_VOTES"]);//投票
			Style.SetItem("COLOR_BG_GRID",Request.Params["COLOR_BG_GRID"]);//表格
			Style.SetItem("COLOR_BG_GRID_TH",Request.Params["COLOR_BG_GRID_TH"]);//表格(标题栏)
			Style.SetItem("COLOR_BG_TOOLS",Request.Params["COLOR_BG_TOOLS"]);//工具
			Style.SetItem("COLOR_BG_PAGES",Request.Params["COLOR_BG_PAGES"]);//分页
			Style.SetItem("COLOR_BG_MENU_LI",Request.Params["COLOR_BG_MENU_LI"]);//菜单（专栏）
			Style.SetItem("COLOR_BG_MENU_SUB",Request.Params["COLOR_BG_MENU_SUB"]);//菜单（专栏，子菜单）
			Style.SetItem("COLOR_HR_TOP",Request.Params["COLOR_HR_TOP"]);//版块分割
			Style.SetItem("COLOR_HR_BOTTOM",Request.Params["COLOR_HR_BOTTOM"]);
			Style.SetItem("COLOR_HR1_TOP",Request.Params["COLOR_HR1_TOP"]);//区块分割
			Style.SetItem("COLOR_HR1_BOTTOM",Request.Params["COLOR_HR1_BOTTOM"]);
			Style.SetItem("COLOR_BR_HEADER_MENU",Request.Params["COLOR_BR_HEADER_MENU"]);//边框(全局)
			Style.SetItem("COLOR_BR_SUBMENU",Request.Params["COLOR_BR_SUBMENU"]);//边框 (菜单)			
			Style.SetItem("COLOR_BR_TOPIC_HEADER",Request.Params["COLOR_BR_TOPIC_HEADER"]);//边框 (贴子标题栏)
			Style.SetItem("COLOR_BR_TOPIC_CONTENT",Request.Params["COLOR_BR_TOPIC_CONTENT"]);//边框(贴子正文)
			Style.SetItem("COLOR_BR_TOPIC_REPLY",Request.Params["COLOR_BR_TOPIC_REPLY"]);//边框(贴子回贴)
			Style.SetItem("COLOR_BR_TOPIC_QUITE",Request.Params["COLOR_BR_TOPIC_QUITE"]);//边框(贴子引用)
			Style.SetItem("COLOR_BR_TOPIC_VOTES_LEFT",Request.Params["COLOR_BR_TOPIC_VOTES_LEFT"]);//边框(投票)
			Style.SetItem("COLOR_BR_TOPIC_VOTES_RIGHT",Request.Params["COLOR_BR_TOPIC_VOTES_RIGHT"]);
			Style.SetItem("COLOR_BR_GRID",Request.Params["COLOR_BR_GRID"]);//边框(表格)
			Style.SetItem("COLOR_BR_GRID_TD",Request.Params["COLOR_BR_GRID_TD"]);
			Style.SetItem("COLOR_BR_PHOTO",Request.Params["COLOR_BR_PHOTO"]);//边框(头像)

			// These four items do not read fields of their own. They reuse other posted fields:
			// the works and small-user backgrounds copy the header search text colour, the special
			// submenu hover copies the submenu hover, and the special header border copies the
			// topic header border. Changing one of those form fields therefore changes several
			// items.
			Style.SetItem("COLOR_BG_WORKS",Request.Params["COLOR_BG_HEADER_SEARCH_TEXT"]);//作品库-背景
			Style.SetItem("COLOR_BG_USER_SMALL",Request.Params["COLOR_BG_HEADER_SEARCH_TEXT"]);//会话-背景
			Style.SetItem("COLOR_BG_MENU_SUB_HOVER",Request.Params["COLOR_BG_SUBMENU_HOVER"]);//菜单（专栏，子菜单鼠标指向）
			Style.SetItem("COLOR_BR_SPECIAL_HEADER",Request.Params["COLOR_BR_TOPIC_HEADER"]);//边框(专栏)

			Style.Refirshed();

			Log log = new Log();
			log.Add(Base.toInt(Base.getSession("ID")),"修改主题色彩");
			Base.setAction(0,"恭喜您！修改主题色彩成功");
			Response.Redirect("../style/style_color.aspx");
		}

		/// <summary>
		/// 字体设置
		/// </summary>
		private void Style_Font()
		{
			// Font and colour fields are stored as posted, in the same way as Style_Color.
			Style.SetItem("COLOR_FONT_PAGE",Request.Params["COLOR_FONT_PAGE"]);//页面
			Style.SetItem("FONT_PAGE_DEFAULT",Request.Params["FONT_PAGE_DEFAULT"]);//字体+大小
			Style.SetItem("FONT_PAGE_TITLE",Request.Params["FONT_PAGE_TITLE"]);
			Style.SetItem("FONT_PAGE_CONTENT",Request.Params["FONT_PAGE_CONTENT"]);

			Style.SetItem("FONT_PAGE_H1",Request.Params["FONT_PAGE_H1"]);//H
			Style.SetItem("COLOR_FONT_H1",Request.Params["COLOR_FONT_H1"]);//主题栏
			Style.SetItem("COLOR_FONT_H11",Request.Params["COLOR_FONT_H11"]);//分页 

			Style.SetItem("FONT_PAGE_H2",Request.Params["FONT_PAGE_H2"]);
			Style.SetItem("COLOR_FONT_H2",Request.Params["COLOR_FONT_H2"]);//专栏标题 

			Style.SetItem("FONT_PAGE_H3",Request.Params["FONT_PAGE_H3"]);//子菜单
			Style.SetItem("COLOR_FONT_H3",Request.Params["COLOR_FONT_H3"]);

			Style.SetItem("COLOR_FONT_H31",Request.Params["COLOR_FONT_H31"]);//子菜单-汉字
			Style.SetItem("COLOR_FONT_LI3",Request.Params["COLOR_FONT_LI3"]);//子菜单-点
			Style.SetItem("COLOR_FONT_LEBEL",Request.Params["COLOR_FONT_LEBEL"]);//用户名

			// Hint text takes the submenu dot colour, and hint time (next line) takes the user
			// name colour; neither has a form field of its own.
			Style.SetItem("COLOR_FONT_HINT",Request.Params["COLOR_FONT_LI3"]);//提示
			Style.SetItem("COLOR_FONT_HINT1",Request.Params["COLOR_FONT_LEBEL"]);//时间

			Style.SetItem("COLOR_FONT_A",Request.Params["COLOR_FONT_A"]);//链接
			Style.SetItem("COLOR_FONT_HOVER",Request.Params["COLOR_FONT_HOVER"]);//链接HOVER
			Style.SetItem("COLOR_FONT_B1_A",Request.Params["COLOR_FONT_B1_A"]);//链接B1
			Style.SetItem("COLOR_FONT_B1_HOVER",Request.Params["COLOR_FONT_B1_HOVER"]);//链接B1 HOVER
			Style.SetItem("COLOR_FONT_B2_A",Request.Params["COLOR_FONT_B2_A"]);//链接B2
			Style.SetItem("COLOR_FONT_B2_HOVER",Request.Params["COLOR_FONT_B2_HOVER"]);//链接B2 HOVER
			Style.SetItem("COLOR_FONT_B2_VISITED",Request.Params["COLOR_FONT_B2_VISITED"]);//链接B2 VISITED
			Style.SetItem("COLOR_FONT_B2_ACTIVE",Request.Params["COLOR_FONT_B2_ACTIVE"]);//链接B2 ACTIVE
			Style.SetItem("COLOR_FONT_W1_A",Request.Params["COLOR_FONT_W1_A"]);//链接W1
			Style.SetItem("COLOR_FONT_W1_HOVER",Request.Params["COLOR_FONT_W1_HOVER"]);//链接W1 HOVER
			Style.SetItem("COLOR_FONT_W2_A",Request.Params["COLOR_FONT_W2_A"]);//链接W2
			Style.SetItem("COLOR_FONT_W2_HOVER",Request.Params["COLOR_FONT_W2_HOVER"]);//链接W2 HOVER
			Style.SetItem("COLOR_FONT_G1_A",Request.Params["COLOR_FONT_G1_A"]);//链接G1
			Style.SetItem("COLOR_FONT_G1_HOVER",Request.Params["COLOR_FONT_G1_HOVER"]);//链接G1 HOVER
			Style.SetItem("COLOR_FONT_G2_A",Request.Params["COLOR_FONT_G2_A"]);//链接G2
			Style.SetItem("COLOR_FONT_G2_HOVER",Request.Params["COLOR_FONT_G2_HOVER"]);//链接G2 HOVER

			Style.SetItem("COLOR_FONT_HEADER_MENU_A",Request.Params["COLOR_FONT_HEADER_MENU_A"]);//一级菜单链接
			Style.SetItem("COLOR_FONT_HEADER_MENU_HOVER",Request.Params["COLOR_FONT_HEADER_MENU_HOVER"]);
			Style.SetItem("COLOR_FONT_SUBMENU_A",Request.Params["COLOR_FONT_SUBMENU_A"]);//二级菜单链接
			Style.SetItem("COLOR_FONT_SUBMENU_HOVER",Request.Params["COLOR_FONT_SUBMENU_HOVER"]);

			Style.SetItem("COLOR_FONT_PERSON_SPAN",Request.Params["COLOR_FONT_PERSON_SPAN"]);//成员组

			Style.SetItem("COLOR_FONT_FOOTER_SPAN",Request.Params["COLOR_FONT_FOOTER_SPAN"]);//版权

			Style.SetItem("COLOR_FONT_MENU_LI",Request.Params["COLOR_FONT_MENU_LI"]);//菜单（专栏）
			Style.SetItem("COLOR_FONT_MENU_SELECTED",Request.Params["COLOR_FONT_MENU_SELECTED"]);//菜单（专栏，选中）

			Style.SetItem("COLOR_FONT_TOPIC_TITLE",Request.Params["COLOR_FONT_TOPIC_TITLE"]);//贴子
			Style.SetItem("COLOR_FONT_TOPIC_AFFIX",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);//贴子（附言）
			Style.SetItem("COLOR_FONT_TOPIC_BODIER",Request.Params["COLOR_FONT_TOPIC_BODIER"]);//贴子 (正文)
			Style.SetItem("COLOR_FONT_TOPIC_VOTES",Request.Params["COLOR_FONT_TOPIC_VOTES"]);//投票
			// Links, author and statistics text all take the posted topic affix colour.
			Style.SetItem("COLOR_FONT_TOPIC_LINKS",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);//推荐链接
			Style.SetItem("COLOR_FONT_TOPIC_AUTHOR",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);//发言人
			Style.SetItem("COLOR_FONT_TOPIC_STAT",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);//统计

			// The special column and sort items mirror the topic title, affix and body fields, so
			// topic and special content always share these colours.
			Style.SetItem("COLOR_FONT_SPECIAL_TITLE",Request.Params["COLOR_FONT_TOPIC_TITLE"]);//专栏
			Style.SetItem("COLOR_FONT_SPECIAL_AFFIX",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);
			Style.SetItem("COLOR_FONT_SPECIAL_BODIER",Request.Params["COLOR_FONT_TOPIC_BODIER"]);
			Style.SetItem("COLOR_FONT_SPECIAL_LINKS",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);

			Style.SetItem("COLOR_FONT_SORT_AUTHOR",Request.Params["COLOR_FONT_TOPIC_AFFIX"]);//查看
			Style.SetItem("COLOR_FONT_SORT_BODIER",Request.Params["COLOR_FONT_TOPIC_BODIER"]);

			Style.SetItem("COLOR_FONT_GRID_TH",Request.Params["COLOR_FONT_GRID_TH"]);//表格(标题栏)
			Style.SetItem("COLOR_FONT_PAGE_TD",Request.Params["COLOR_FONT_PAGE_TD"]);//表格(内容)

			Style.Refirshed();//刷新

			Log log = new Log();
			log.Add(Base.toInt(Base.getSession("ID")),"修改主题字体");
			Base.setAction(0,"恭喜您！修改主题字体成功");
			Response.Redirect("../style/style_font.aspx");
		}

		/// <summary>
		/// 未知命令
		/// </summary>
		private void Default()
		{

		}

		/// <summary>
		/// 文件名是否为图片文件名
		/// </summary>
		private static bool isImageName(string name)
		{
			// Null or empty names fail, as do names holding characters that the platform forbids
			// in file names.
			if(name == null || name.Length == 0 || name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
				return false;
			// GetExtension keeps the leading dot, so a length under 2 rejects names that have no
			// extension or end in a bare dot.
			string ext = System.IO.Path.GetExtension(name);
			if(ext == null || ext.Length < 2)
				return false;
			// Each installed decoder lists its extensions as patterns joined by ';', such as
			// "*.PNG". Trimming spaces and the leading '*' leaves ".PNG", which is compared with
			// ext ignoring case, so "logo.png" matches.
			foreach(System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
			{
				if(codec.FilenameExtension == null)
					continue;
				foreach(string pattern in codec.FilenameExtension.Split(';'))
				{
					if(string.Compare(pattern.Trim().TrimStart('*'), ext, true) == 0)
						return true;
				}
			}
			// Reached when no decoder pattern matches the extension, so the upload is not saved.
			return false;
		}
	}
}
