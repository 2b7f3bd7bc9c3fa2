using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PirateSample
{
    public partial class About : Page
    {
        /// <summary>
        /// Browsers that ASP.NET reports as mobile devices get the page in the mobile master page
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // if the browser is a mobile device
            if (Request.Browser.IsMobileDevice)
            {
                // Use the mobile master page
                MasterPageFile = "~/Site.Mobile.Master";
            }
        }

        /// <summary>
        /// The page has no server-side setup; the handler is left empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
