namespace PirateSample
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.UpdatePanel MainUpdate;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
