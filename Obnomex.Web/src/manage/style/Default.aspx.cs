/*
 * An admin page that shows the current interface style. Page_Load reads each stored item through
 * Style.GetItem and presets the controls to match: page width, page alignment, background, header
 * layout and center layout. This handler only reads values; nothing here reads bok or LOGO_IMAGE.
 */
namespace Obnomex.Manage.Style
{
	public class _Default : System.Web.UI.Page
	{
		/// <summary>
		/// The radio fields come in groups, one per style item, and each radio stands for one
		/// stored value.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton HEADER_LAYOUT_0;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton HEADER_LAYOUT_1;

        protected System.Web.UI.HtmlControls.HtmlInputRadioButton CENTER_LAYOUT_0;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton CENTER_LAYOUT_1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton CENTER_LAYOUT_2;

		protected System.Web.UI.HtmlControls.HtmlInputRadioButton BACKGROUND_0;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton BACKGROUND_1;

		protected System.Web.UI.HtmlControls.HtmlInputButton bok;

		/// <summary>
		/// Holds the page width text, such as "100%".
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputText WIDTH_PAGE;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton ALIGN_PAGE_0;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton ALIGN_PAGE_1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton ALIGN_PAGE_2;
        protected System.Web.UI.HtmlControls.HtmlInputFile LOGO_IMAGE;

		protected System.Web.UI.WebControls.Literal luiTitle;


		private void Page_Load(object sender, System.EventArgs e)
		{
			 
			// If no width is stored, the box shows "100%".
			this.WIDTH_PAGE.Value=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem ("WIDTH_PAGE"),"100%");

			// A missing alignment reads as "center", so ALIGN_PAGE_1 is checked; a stored value
			// other than left, center or right leaves all three unchecked.
			this.ALIGN_PAGE_0.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem("ALIGN_PAGE"),"center")=="left";
			this.ALIGN_PAGE_1.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem("ALIGN_PAGE"),"center")=="center";
			this.ALIGN_PAGE_2.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem("ALIGN_PAGE"),"center")=="right";

			// A missing background reads as "0"; only "0" and "1" check a radio.
			this.BACKGROUND_0.Checked =Obnomex.Base .toString(Obnomex .Components .Resource .Style .GetItem ("COMMON_BACKGROUND"),"0")=="0";
            this.BACKGROUND_1.Checked = Obnomex.Base.toString(Obnomex.Components.Resource.Style.GetItem("COMMON_BACKGROUND"), "0") == "1";
			// Header layout is read without a default, and HEADER_LAYOUT_1 is the exact opposite
			// of HEADER_LAYOUT_0, so exactly one of the pair is always checked.
			this.HEADER_LAYOUT_0.Checked=Obnomex .Components .Resource .Style .GetItem ("COMMON_HEAD_LAYOUT")=="0";
            this.HEADER_LAYOUT_1.Checked = Obnomex.Components.Resource.Style.GetItem("COMMON_HEAD_LAYOUT") != "0";

			// Center layout reads as "0" when missing; a value outside 0, 1 and 2 leaves all three
			// radios unchecked.
			this.CENTER_LAYOUT_0.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem ("CENTER_LAYOUT"),"0")=="0";
			this.CENTER_LAYOUT_1.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem ("CENTER_LAYOUT"),"0")=="1";
			this.CENTER_LAYOUT_2.Checked=Obnomex .Base .toString(Obnomex .Components .Resource .Style .GetItem ("CENTER_LAYOUT"),"0")=="2";
			
			
			// The same text is passed twice to Output_Meta, along with the manage.js script.
			Obnomex .Components .Plus. Common.Output_Meta(this.luiTitle,"界面风格管理","界面风格管理","manage.js","");
		}


		#region Web Form Designer generated code
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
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
