/*
 * Registers the application's bundles with the global bundle table once, when the ASP.NET
 * application starts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace PirateSample
{
    public class Global : HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
        }
    }
}
