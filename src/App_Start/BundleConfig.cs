using System.Web.Optimization;

namespace PirateSample
{
    public class BundleConfig
    {
        /// <summary>
        /// This method registers the style bundle that the site master renders
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Add the site's style sheet
            bundles.Add(new StyleBundle("~/Content/css").Include("~/Content/Site.css"));
        }
    }
}
