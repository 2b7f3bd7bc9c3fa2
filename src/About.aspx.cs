using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PirateSample
{
    public partial class About : Page
    {
        /// <summary>
        /// The page has no server-side setup; the handler is left empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
