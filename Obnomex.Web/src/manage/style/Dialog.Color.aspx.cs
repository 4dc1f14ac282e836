/*
 * Builds a colour-picker palette as one HTML string when the page loads and puts it into the
 * lcHtml literal. The palette has twelve rows in two blocks of six. Each row starts with one
 * standalone swatch, followed by eighteen swatches drawn from the 216 web-safe colours. Clicking a
 * swatch calls the client-side do_select_color with its six-digit hex code.
 */
namespace Obnomex.Manage.Style
{
	public class DialogColor : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Literal lcHtml;
		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
            string strHTML = "";
            // Each swatch's hex code is three entries of _c concatenated (red, green, blue), so
            // every colour uses these six channel levels.
            string[] _c= new string[]{"00","33","66","99","CC","FF"};
            string[] _n= new string[]{"FF0000","00FF00","0000FF","FFFF00","00FFFF","FF00FF"};
            // The k=0 block takes red levels 00–66 and the k=1 block takes 99–FF. Twelve rows of
            // eighteen swatches therefore cover each of the 216 combinations exactly once.
            for (int k = 0; k < 2; k++)
            {
                for (int j = 0; j < 6; j++)
                {
                    strHTML += "<div style=\"width:100%; padding:0px 0px 0px 12px;\">";
                    string strColor;
                    // Sets the leading swatch: with j=2, k=0 gives grey 666666 and k=1 gives
                    // 0000FF.
                    if (k == 0)
                        strColor = _c[j] + _c[j] + _c[j];
                    else
                        strColor = _n[j];
                    strHTML += "<a isColor=true onclick=\"javascript:do_select_color('" + strColor + "');\" "
                        + "style=\"font-size: 1px; float: left; width: 11px; line-height: 11px; height: 11px; color:#"
                        + strColor + "; margin:1px 12px 0px 0px; background-color:#"
                        + strColor + "; cursor:hand;\">a</a>";
                    for (int i = 0; i < 3; i++)
                    {
                        for (int y = 0; y < 6; y++)
                        {
                            // Red comes from _c[i + k*3], green from y and blue from the row index
                            // j. For example, k=1, i=0, y=5, j=2 gives 99FF66.
                            strColor = _c[i + k * 3] + _c[y] + _c[j];
                            strHTML += "<a isColor=true onclick=\"javascript:do_select_color('" + strColor + "');\" "
                                + "style=\"font-size: 1px; float: left; width: 11px; line-height: 11px; height: 11px; color:#"
                                + strColor + "; margin:1px 0px 0px 1px; background-color:#"
                                + strColor + "; cursor:hand;\">a</a>";
                        }
                    }
                    strHTML += "</div>";
                }
            }
            // The markup is assigned once, after both loops have built it.
            lcHtml.Text = strHTML;
			Obnomex.Components.Plus. Common.Output_Meta(this.luiTitle,"色彩选择","色彩选择");
        }



		#region Web Form Designer generated code
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached to Load during
			// initialisation.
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
