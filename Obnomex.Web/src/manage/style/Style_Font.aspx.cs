/*
 * Shows the admin form for the site's font colours and font settings. On every load, each text
 * input is filled from the stored style item whose key matches the input's own name, via
 * Resource.Style.GetItem and Base.toString with a literal second argument. Colour inputs then take
 * their own value as inline text colour, so each box previews the colour it holds. The page title
 * is set last through Output_Meta. There is no IsPostBack check, so a postback also refills every
 * input from the store.
 */
namespace Obnomex.Manage.Style
{
	using System;
	using System.Web.UI;

	/// <summary>
	/// Code-behind page class whose declared controls line up with ids in the .aspx markup;
	/// Page_Load reaches them only through these fields.
	/// </summary>
	public class Style_Font : Page
	{
		/// <summary>
		/// Literal handed to Output_Meta at the end of Page_Load, so the header output lands in
		/// this control.
		/// </summary>
		protected global::System.Web.UI.WebControls.Literal luiTitle;
		/// <summary>
		/// Each COLOR_FONT_* input holds a CSS colour string such as #00849C, and its field name
		/// doubles as the key looked up in the style store, so renaming a field without renaming
		/// the key breaks the lookup.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B2_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B2_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B1_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B1_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B2_VISITED;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_B2_ACTIVE;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_W1_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_W1_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_W2_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_W2_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_G1_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_G1_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_G2_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_G2_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_H1;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_H11;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_H2;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_H3;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_H31;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_LI3;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_LEBEL;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_SUBMENU_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_HEADER_MENU_A;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_HEADER_MENU_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_SUBMENU_HOVER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_FOOTER_SPAN;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_MENU_SELECTED;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_PAGE_TD;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_PERSON_SPAN;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_MENU_LI;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_TOPIC_TITLE;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_TOPIC_BODIER;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_GRID_TH;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_TOPIC_VOTES;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_TOPIC_AFFIX;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_PAGE;
		/// <summary>
		/// The FONT_PAGE_* inputs hold CSS font shorthand (size, optional weight, family, as in
		/// bold 14px 宋体) rather than a colour, so Page_Load never copies them into an inline color
		/// style.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_DEFAULT;
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_TITLE;
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_CONTENT;
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_H1;
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_H2;
		protected global::System.Web.UI.HtmlControls.HtmlInputText FONT_PAGE_H3;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_HINT;
		protected global::System.Web.UI.HtmlControls.HtmlInputText COLOR_FONT_HINT1;
		/// <summary>
		/// Declared for the markup's submit button; Page_Load reads no posted values and this class
		/// wires no click handler to it.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlInputButton Submit1;

		/// <summary>
		/// Fills the inputs one by one in a fixed sequence that only mirrors the layout of the
		/// form; no input depends on another, so reordering the pairs is harmless as long as each
		/// pair stays together.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			// The key string and the field name must match; the second argument to Base.toString
			// is the literal used alongside the stored item, here black.
			COLOR_FONT_PAGE.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_PAGE"), "#000000");
			// Must come after the Value assignment on the line above, since it copies that value;
			// swapped, the preview would take the control's prior value instead. For example, a
			// stored value of #FF0000 yields an input whose text reads #FF0000 in red.
			COLOR_FONT_PAGE.Style["color"] = COLOR_FONT_PAGE.Value;
			// Font inputs get only a Value, and no inline style, because their text is a font
			// shorthand rather than a colour.
			FONT_PAGE_DEFAULT.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_DEFAULT"), "12px 宋体");
			FONT_PAGE_TITLE.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_TITLE"), "14px 宋体");
			FONT_PAGE_CONTENT.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_CONTENT"), "14px 宋体");
			// The heading settings pair a font entry with a colour entry, e.g. FONT_PAGE_H1 here
			// and COLOR_FONT_H1 with COLOR_FONT_H11 next, each read with its own key.
			FONT_PAGE_H1.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_H1"), "20px 黑体");
			// Same two-step pattern as COLOR_FONT_PAGE: read the stored colour into Value, then
			// reuse Value as the inline colour.
			COLOR_FONT_H1.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_H1"), "#FF3485");
			COLOR_FONT_H1.Style["color"] = COLOR_FONT_H1.Value;
			COLOR_FONT_H11.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_H11"), "#99CD09");
			COLOR_FONT_H11.Style["color"] = COLOR_FONT_H11.Value;
			// The H2 and H3 font entries are read between the colour pairs, so each font value is
			// set before its matching colour.
			FONT_PAGE_H2.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_H2"), "bold 14px 宋体");
			COLOR_FONT_H2.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_H2"), "#FF4500");
			COLOR_FONT_H2.Style["color"] = COLOR_FONT_H2.Value;
			// Literal default here is bold 12px 宋体, one step smaller than the H2 entry above.
			FONT_PAGE_H3.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("FONT_PAGE_H3"), "bold 12px 宋体");
			COLOR_FONT_H3.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_H3"), "#47A4BE");
			COLOR_FONT_H3.Style["color"] = COLOR_FONT_H3.Value;
			COLOR_FONT_H31.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_H31"), "#CEE4ED");
			COLOR_FONT_H31.Style["color"] = COLOR_FONT_H31.Value;
			COLOR_FONT_LI3.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_LI3"), "#696969");
			COLOR_FONT_LI3.Style["color"] = COLOR_FONT_LI3.Value;
			COLOR_FONT_LEBEL.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_LEBEL"), "#215963");
			COLOR_FONT_LEBEL.Style["color"] = COLOR_FONT_LEBEL.Value;
			COLOR_FONT_HINT.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_HINT"), "#969696");
			COLOR_FONT_HINT.Style["color"] = COLOR_FONT_HINT.Value;
			COLOR_FONT_HINT1.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_HINT1"), "#C4EAF2");
			COLOR_FONT_HINT1.Style["color"] = COLOR_FONT_HINT1.Value;
			// Link colours come in _A and _HOVER pairs (and VISITED and ACTIVE for B2), each a
			// separate store key read independently.
			COLOR_FONT_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_A"), "#00849C");
			COLOR_FONT_A.Style["color"] = COLOR_FONT_A.Value;
			COLOR_FONT_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_HOVER"), "#215963");
			COLOR_FONT_HOVER.Style["color"] = COLOR_FONT_HOVER.Value;
			COLOR_FONT_B1_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B1_A"), "#215963");
			COLOR_FONT_B1_A.Style["color"] = COLOR_FONT_B1_A.Value;
			COLOR_FONT_B1_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B1_HOVER"), "#00849C");
			COLOR_FONT_B1_HOVER.Style["color"] = COLOR_FONT_B1_HOVER.Value;
			COLOR_FONT_B2_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B2_A"), "#00849C");
			COLOR_FONT_B2_A.Style["color"] = COLOR_FONT_B2_A.Value;
			COLOR_FONT_B2_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B2_HOVER"), "#215963");
			COLOR_FONT_B2_HOVER.Style["color"] = COLOR_FONT_B2_HOVER.Value;
			COLOR_FONT_B2_VISITED.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B2_VISITED"), "#215963");
			COLOR_FONT_B2_VISITED.Style["color"] = COLOR_FONT_B2_VISITED.Value;
			COLOR_FONT_B2_ACTIVE.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_B2_ACTIVE"), "#00849C");
			COLOR_FONT_B2_ACTIVE.Style["color"] = COLOR_FONT_B2_ACTIVE.Value;
			// The W1 and W2 literals are all #FFFFFF; a white preview can be hard to read if the
			// input background is also white.
			COLOR_FONT_W1_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_W1_A"), "#FFFFFF");
			COLOR_FONT_W1_A.Style["color"] = COLOR_FONT_W1_A.Value;
			COLOR_FONT_W1_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_W1_HOVER"), "#FFFFFF");
			COLOR_FONT_W1_HOVER.Style["color"] = COLOR_FONT_W1_HOVER.Value;
			COLOR_FONT_W2_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_W2_A"), "#FFFFFF");
			COLOR_FONT_W2_A.Style["color"] = COLOR_FONT_W2_A.Value;
			COLOR_FONT_W2_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_W2_HOVER"), "#FFFFFF");
			COLOR_FONT_W2_HOVER.Style["color"] = COLOR_FONT_W2_HOVER.Value;
			COLOR_FONT_G1_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_G1_A"), "#2D8D0F");
			COLOR_FONT_G1_A.Style["color"] = COLOR_FONT_G1_A.Value;
			COLOR_FONT_G1_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_G1_HOVER"), "#8AB459");
			COLOR_FONT_G1_HOVER.Style["color"] = COLOR_FONT_G1_HOVER.Value;
			COLOR_FONT_G2_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_G2_A"), "#2D8D0F");
			COLOR_FONT_G2_A.Style["color"] = COLOR_FONT_G2_A.Value;
			COLOR_FONT_G2_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_G2_HOVER"), "#8AB459");
			COLOR_FONT_G2_HOVER.Style["color"] = COLOR_FONT_G2_HOVER.Value;
			// Menu, header and footer entries follow the same read-then-preview pattern with their
			// own keys.
			COLOR_FONT_HEADER_MENU_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_HEADER_MENU_A"), "#FFFFFF");
			COLOR_FONT_HEADER_MENU_A.Style["color"] = COLOR_FONT_HEADER_MENU_A.Value;
			COLOR_FONT_HEADER_MENU_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_HEADER_MENU_HOVER"), "#FFFF00");
			COLOR_FONT_HEADER_MENU_HOVER.Style["color"] = COLOR_FONT_HEADER_MENU_HOVER.Value;
			COLOR_FONT_SUBMENU_A.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_SUBMENU_A"), "#215963");
			COLOR_FONT_SUBMENU_A.Style["color"] = COLOR_FONT_SUBMENU_A.Value;
			COLOR_FONT_SUBMENU_HOVER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_SUBMENU_HOVER"), "#215963");
			COLOR_FONT_SUBMENU_HOVER.Style["color"] = COLOR_FONT_SUBMENU_HOVER.Value;
			COLOR_FONT_PERSON_SPAN.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_PERSON_SPAN"), "#FFFF00");
			COLOR_FONT_PERSON_SPAN.Style["color"] = COLOR_FONT_PERSON_SPAN.Value;
			COLOR_FONT_FOOTER_SPAN.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_FOOTER_SPAN"), "#FFFFFF");
			COLOR_FONT_FOOTER_SPAN.Style["color"] = COLOR_FONT_FOOTER_SPAN.Value;
			COLOR_FONT_MENU_LI.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_MENU_LI"), "#FFFFFF");
			COLOR_FONT_MENU_LI.Style["color"] = COLOR_FONT_MENU_LI.Value;
			COLOR_FONT_MENU_SELECTED.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_MENU_SELECTED"), "#215963");
			COLOR_FONT_MENU_SELECTED.Style["color"] = COLOR_FONT_MENU_SELECTED.Value;
			// Topic-related colours (title, affix, body, votes) are read in this block, one key
			// per input.
			COLOR_FONT_TOPIC_TITLE.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_TOPIC_TITLE"), "#63B4CD");
			COLOR_FONT_TOPIC_TITLE.Style["color"] = COLOR_FONT_TOPIC_TITLE.Value;
			COLOR_FONT_TOPIC_AFFIX.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_TOPIC_AFFIX"), "#696969");
			COLOR_FONT_TOPIC_AFFIX.Style["color"] = COLOR_FONT_TOPIC_AFFIX.Value;
			COLOR_FONT_TOPIC_BODIER.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_TOPIC_BODIER"), "#363636");
			COLOR_FONT_TOPIC_BODIER.Style["color"] = COLOR_FONT_TOPIC_BODIER.Value;
			COLOR_FONT_TOPIC_VOTES.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_TOPIC_VOTES"), "#FFFF00");
			COLOR_FONT_TOPIC_VOTES.Style["color"] = COLOR_FONT_TOPIC_VOTES.Value;
			// The grid header and the page cell colour are the last two inputs filled.
			COLOR_FONT_GRID_TH.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_GRID_TH"), "#FFFFFF");
			COLOR_FONT_GRID_TH.Style["color"] = COLOR_FONT_GRID_TH.Value;
			COLOR_FONT_PAGE_TD.Value = Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_FONT_PAGE_TD"), "#122D34");
			COLOR_FONT_PAGE_TD.Style["color"] = COLOR_FONT_PAGE_TD.Value;
			// Runs after every input is filled; it receives the title Literal, the same heading
			// text for two parameters, the script name manage.js and an empty final argument.
			Obnomex.Components.Plus.Common.Output_Meta(this.luiTitle, "界面风格管理", "界面风格管理", "manage.js", "");
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Calls InitializeComponent before base.OnInit, so the Load handler is attached during
		/// initialisation, well before the Load phase fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Base call raises the Init event; leaving it out would skip the page's own
			// initialisation.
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
	}
}
