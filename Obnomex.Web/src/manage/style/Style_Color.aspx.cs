/*
 * Shows the site's stored interface colours on a page, one text box per colour setting. On each
 * Load, Page_Load reads every setting from the style resource under a key spelled like its field,
 * falls back to a hex default written in the code, puts the result in the box and sets the box's
 * CSS background to that same text, so each code and its swatch appear together. Nothing checks
 * IsPostBack, so this runs on postbacks too. Its last step hands the title literal to a shared
 * helper with a page title and a script name. OnInit wires Page_Load to the Load event before the
 * base Init runs.
 */
using System;

namespace Obnomex.Manage.Style
{
    /// <summary>
    /// Style_Color 的摘要说明。
    /// </summary>
    public class Style_Color : System.Web.UI.Page
    {
        /// <summary>
        /// Not filled in this class. It is passed as the first argument to Output_Meta at the end
        /// of Page_Load, together with the page title text and the script name.
        /// </summary>
        protected System.Web.UI.WebControls.Literal luiTitle;

        /// <summary>
        /// ASP.NET binds each protected HtmlInputText field to the markup control with the same ID.
        /// The field name is also the style key read in Page_Load. Renaming a field therefore means
        /// changing the markup ID and the key string too. If the ID no longer matches, the field
        /// stays null and Page_Load throws on its first use.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_PAGES;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_PAGE;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_HEADER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_HEADER_SEARCH_TEXT;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_HEADER_MENU_A;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_HEADER_MENU_HOVER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_SUBMENU;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_SUBMENU_HOVER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_BODIER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_FOOTER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOPIC_HEADER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOPIC_CONTENT;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOPIC_REPLY;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOPIC_QUITE;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_SPECIAL_HEADER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOPIC_VOTES;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_TOOLS;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_GRID;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_GRID_TH;

        /// <summary>
        /// Border and rule colours (BR, HR, HR1) are loaded and tinted exactly like the background
        /// colours. The swatch shows the stored colour as a box background whatever the key prefix,
        /// so a border colour is previewed as a fill.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_MENU_LI;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_HR_TOP;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_HR_BOTTOM;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_HEADER_MENU;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_SUBMENU;

        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_HEADER;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_CONTENT;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_GRID;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_GRID_TD;

        
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_REPLY;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_QUITE;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_PHOTO;

        /// <summary>
        /// Declared apart from its neighbours but handled like them. Page_Load fills it between
        /// COLOR_BG_MENU_LI and COLOR_HR_TOP.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BG_MENU_SUB;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_HR1_TOP;
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_HR1_BOTTOM;

        /// <summary>
        /// These two border colours are read in Page_Load right after COLOR_BG_TOPIC_QUITE and
        /// before COLOR_BG_SPECIAL_HEADER.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_VOTES_LEFT;   
        protected System.Web.UI.HtmlControls.HtmlInputText COLOR_BR_TOPIC_VOTES_RIGHT;

        protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
           
        /// <summary>
        /// Fills every colour box from the style setting whose key matches the field's name, using
        /// the hex default shown when nothing is stored. Each box is then tinted with its own value
        /// so the colour is visible next to its code. The key string and the field name must stay
        /// in step. A misspelled key silently shows the default, and what appears then is not what
        /// is stored.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

            // The value must be set before it is copied into the style. If the pair is reversed,
            // the box is tinted with its old, empty value. The same order applies to every pair
            // below.
            COLOR_BG_PAGE.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_PAGE"), "#215963");
            // The stored text goes straight into the CSS background. If it is not a valid colour,
            // the browser drops the declaration and the box stays untinted while still showing the
            // text.
            COLOR_BG_PAGE.Style["background"] = COLOR_BG_PAGE.Value;

            // Example: when the default is used, Value becomes "#47A4BE" and the box renders with
            // value="#47A4BE" and style="background:#47A4BE". Each pair touches only its own
            // control, so the pairs can be reordered freely as long as each Value is set before
            // its Style.
            COLOR_BG_HEADER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_HEADER"), "#47A4BE");
            COLOR_BG_HEADER.Style["background"] = COLOR_BG_HEADER.Value;

            COLOR_BG_HEADER_SEARCH_TEXT.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_HEADER_SEARCH_TEXT"), "#FFFFFF");
            COLOR_BG_HEADER_SEARCH_TEXT.Style["background"] = COLOR_BG_HEADER_SEARCH_TEXT.Value;

            COLOR_BG_HEADER_MENU_A.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_HEADER_MENU_A"), "#73BECE");
            COLOR_BG_HEADER_MENU_A.Style["background"] = COLOR_BG_HEADER_MENU_A.Value;

            COLOR_BG_HEADER_MENU_HOVER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_HEADER_MENU_HOVER"), "#215963");
            COLOR_BG_HEADER_MENU_HOVER.Style["background"] = COLOR_BG_HEADER_MENU_HOVER.Value;

            COLOR_BG_SUBMENU.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_SUBMENU"), "#FFFFFF");
            COLOR_BG_SUBMENU.Style["background"] = COLOR_BG_SUBMENU.Value;

            COLOR_BG_SUBMENU_HOVER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_SUBMENU_HOVER"), "#C4EAF2");
            COLOR_BG_SUBMENU_HOVER.Style["background"] = COLOR_BG_SUBMENU_HOVER.Value;

            // The key and field name COLOR_BG_BODIER are used as spelled. The lookup needs the
            // exact same string in the stored style data.
            COLOR_BG_BODIER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_BODIER"), "#FCFFFC");
            COLOR_BG_BODIER.Style["background"] = COLOR_BG_BODIER.Value;

            // Defaults may be in lower or upper case hex. Both are valid CSS colours.
            COLOR_BG_FOOTER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_FOOTER"), "#122d34");
            COLOR_BG_FOOTER.Style["background"] = COLOR_BG_FOOTER.Value;

            COLOR_BG_TOPIC_HEADER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOPIC_HEADER"), "#FFFFFF");
            COLOR_BG_TOPIC_HEADER.Style["background"] = COLOR_BG_TOPIC_HEADER.Value;

            COLOR_BG_TOPIC_CONTENT.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOPIC_CONTENT"), "#FFFFFF");
            COLOR_BG_TOPIC_CONTENT.Style["background"] = COLOR_BG_TOPIC_CONTENT.Value;

            COLOR_BG_TOPIC_REPLY.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOPIC_REPLY"), "#F7F7F7");
            COLOR_BG_TOPIC_REPLY.Style["background"] = COLOR_BG_TOPIC_REPLY.Value;

            COLOR_BG_TOPIC_QUITE.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOPIC_QUITE"), "#EAEAEA");
            COLOR_BG_TOPIC_QUITE.Style["background"] = COLOR_BG_TOPIC_QUITE.Value;

            // These two fields are filled with the other fields in the same way.
            COLOR_BR_TOPIC_VOTES_LEFT.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_VOTES_LEFT"), "#73BECE");
            // The left and right vote colours default to the same hex codes as
            // COLOR_BG_HEADER_MENU_A and COLOR_BG_PAGE. Each default is a separate literal, so
            // changing one does not change the others.
            COLOR_BR_TOPIC_VOTES_LEFT.Style["background"] = COLOR_BR_TOPIC_VOTES_LEFT.Value;

            COLOR_BR_TOPIC_VOTES_RIGHT.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_VOTES_RIGHT"), "#215963");
            COLOR_BR_TOPIC_VOTES_RIGHT.Style["background"] = COLOR_BR_TOPIC_VOTES_RIGHT.Value;


            COLOR_BG_SPECIAL_HEADER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_SPECIAL_HEADER"), "#FFFFFF");
            COLOR_BG_SPECIAL_HEADER.Style["background"] = COLOR_BG_SPECIAL_HEADER.Value;


            COLOR_BG_TOPIC_VOTES.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOPIC_VOTES"), "#47A4BE");
            COLOR_BG_TOPIC_VOTES.Style["background"] = COLOR_BG_TOPIC_VOTES.Value;



            COLOR_BG_GRID.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_GRID"), "#FFFFFF");
            COLOR_BG_GRID.Style["background"] = COLOR_BG_GRID.Value;


            COLOR_BG_GRID_TH.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_GRID_TH"), "#73BECE");
            COLOR_BG_GRID_TH.Style["background"] = COLOR_BG_GRID_TH.Value;


            COLOR_BG_TOOLS.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_TOOLS"), "#FFFFFF");
            COLOR_BG_TOOLS.Style["background"] = COLOR_BG_TOOLS.Value;

            // COLOR_BG_PAGES is the first field declared but one of the last filled. Its default
            // "#D6F8FF" differs from COLOR_BG_PAGE's "#215963", so the two keys, one letter apart,
            // must not be swapped.
            COLOR_BG_PAGES.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_PAGES"), "#D6F8FF");
            COLOR_BG_PAGES.Style["background"] = COLOR_BG_PAGES.Value;

            COLOR_BG_MENU_LI.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_MENU_LI"), "#215963");
            COLOR_BG_MENU_LI.Style["background"] = COLOR_BG_MENU_LI.Value;

            COLOR_BG_MENU_SUB.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BG_MENU_SUB"), "#FFFFFF");
            COLOR_BG_MENU_SUB.Style["background"] = COLOR_BG_MENU_SUB.Value;

            // The two rule colours are read and shown as separate swatches, "#DEE4DA" over
            // "#FFFFFF" by default. The HR1 pair below has its own darker defaults.
            COLOR_HR_TOP.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_HR_TOP"), "#DEE4DA");
            COLOR_HR_TOP.Style["background"] = COLOR_HR_TOP.Value;

            COLOR_HR_BOTTOM.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_HR_BOTTOM"), "#FFFFFF");
            COLOR_HR_BOTTOM.Style["background"] = COLOR_HR_BOTTOM.Value;


            COLOR_HR1_TOP.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_HR1_TOP"), "#133F4D");
            COLOR_HR1_TOP.Style["background"] = COLOR_HR1_TOP.Value;

            COLOR_HR1_BOTTOM.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_HR1_BOTTOM"), "#528789");
            COLOR_HR1_BOTTOM.Style["background"] = COLOR_HR1_BOTTOM.Value;
          

            // Six border keys from here down share the default "#CCCCCC", so on a fresh setup
            // their swatches all look alike. Only stored values set them apart.
            COLOR_BR_HEADER_MENU.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_HEADER_MENU"), "#CCCCCC");
            COLOR_BR_HEADER_MENU.Style["background"] = COLOR_BR_HEADER_MENU.Value;

            COLOR_BR_SUBMENU.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_SUBMENU"), "#CCCCCC");
            COLOR_BR_SUBMENU.Style["background"] = COLOR_BR_SUBMENU.Value;

            COLOR_BR_TOPIC_HEADER.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_HEADER"), "#CCCCCC");
            COLOR_BR_TOPIC_HEADER.Style["background"] = COLOR_BR_TOPIC_HEADER.Value;

            COLOR_BR_TOPIC_CONTENT.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_CONTENT"), "#CCCCCC");
            COLOR_BR_TOPIC_CONTENT.Style["background"] = COLOR_BR_TOPIC_CONTENT.Value;

            COLOR_BR_TOPIC_REPLY.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_REPLY"), "#CCCCCC");
            COLOR_BR_TOPIC_REPLY.Style["background"] = COLOR_BR_TOPIC_REPLY.Value;


            COLOR_BR_TOPIC_QUITE.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_TOPIC_QUITE"), "#CCCCCC");
            COLOR_BR_TOPIC_QUITE.Style["background"] = COLOR_BR_TOPIC_QUITE.Value;


            // COLOR_BR_GRID defaults to "#73BECE", the same as COLOR_BG_GRID_TH, while
            // COLOR_BR_GRID_TD uses its own lighter "#CEE4ED".
            COLOR_BR_GRID.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_GRID"), "#73BECE");
            COLOR_BR_GRID.Style["background"] = COLOR_BR_GRID.Value;

            COLOR_BR_GRID_TD.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_GRID_TD"), "#CEE4ED");
            COLOR_BR_GRID_TD.Style["background"] = COLOR_BR_GRID_TD.Value;

            // This is the last colour pair. The Output_Meta call that follows runs after every box
            // is filled, so the title is set whatever the colours contain.
            COLOR_BR_PHOTO.Value = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COLOR_BR_PHOTO"), "#DEE4DA");
            COLOR_BR_PHOTO.Style["background"] = COLOR_BR_PHOTO.Value;

            // Same title and script as the layout page, so both pages share one management script.
            Obnomex.Components.Plus.Common.Output_Meta(this.luiTitle, "界面风格管理", "界面风格管理", "manage.js", "");
        }
        #region Web Form Designer generated code
        /// <summary>
        /// Subscribing during Init attaches Page_Load before the page raises its Load event later
        /// in the life cycle. Without the InitializeComponent call, no code in this class runs
        /// Page_Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // base.OnInit raises the Init event to other subscribers. It comes after
            // InitializeComponent here, so the Load handler is already attached when they run.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
