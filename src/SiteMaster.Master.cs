using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PirateSample
{
    public partial class SiteMaster : MasterPage
    {
        #region Private Constants
        /// <summary>
        /// The same name is used for both the cookie and the ViewState entry.
        /// </summary>
        private const string AntiXsrfTokenKey = "__AntiXsrfToken";
        /// <summary>
        /// The ViewState entry binds the rendered page to the user name present when it was first
        /// served.
        /// </summary>
        private const string AntiXsrfUserNameKey = "__AntiXsrfUserName";
        #endregion

        #region Private Variables
        /// <summary>
        /// This value is set in Page_Init on every request, before PreLoad compares it.
        /// </summary>
        private string _antiXsrfTokenValue;
        #endregion

        #region Methods

        /// <summary>
        /// Method made internal to allow triggers
        /// </summary>
        internal void AddTrigger(string controlID, string eventName)
        {
            // create the trigger
            AsyncPostBackTrigger trigger = new AsyncPostBackTrigger();
            // The ID is expected to be a UniqueID, so the trigger can find controls inside the
            // content page.
            trigger.ControlID = controlID;
            // The event name must match an event the control exposes.
            trigger.EventName = eventName;

            // add the trigger
            MainUpdate.Triggers.Add(trigger);
        }

        /// <summary>
        /// On the first GET this stores the token; on a postback it checks that the token and user
        /// name still match.
        /// </summary>
        protected void master_Page_PreLoad(object sender, EventArgs e)
        {
            // On the first request there is nothing to validate yet, so the values are only
            // recorded.
            if (!IsPostBack)
            {
                // Set Anti-XSRF token
                ViewState[AntiXsrfTokenKey] = Page.ViewStateUserKey;
                // A null name becomes an empty string so that anonymous users compare as equal.
                ViewState[AntiXsrfUserNameKey] = Context.User.Identity.Name ?? String.Empty;
            }
            else
            {
                // Validate the Anti-XSRF token
                if ((string)ViewState[AntiXsrfTokenKey] != _antiXsrfTokenValue
                    || (string)ViewState[AntiXsrfUserNameKey] != (Context.User.Identity.Name ?? String.Empty))
                {
                    // A mismatch stops the request instead of processing the postback.
                    throw new InvalidOperationException("Validation of Anti-XSRF token failed.");
                }
            }
        }

        /// <summary>
        /// This method initializes the page
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            // The code below helps to protect against XSRF attacks
            var requestCookie = this.Request.Cookies[AntiXsrfTokenKey];
            // The cookie is reused only when it parses as a Guid; otherwise a new token is issued.
            Guid requestCookieGuidValue;
            // A missing or malformed cookie falls through to generating a new token.
            if (requestCookie != null && Guid.TryParse(requestCookie.Value, out requestCookieGuidValue))
            {
                // Use the Anti-XSRF token from the cookie
                _antiXsrfTokenValue = requestCookie.Value;
                // The ViewStateUserKey ties ViewState to this token, so ViewState from another
                // token fails validation.
                Page.ViewStateUserKey = _antiXsrfTokenValue;
            }
            else
            {
                // Generate a new Anti-XSRF token and save to the cookie
                _antiXsrfTokenValue = Guid.NewGuid().ToString("N");
                // The "N" format gives 32 hex digits with no hyphens.
                Page.ViewStateUserKey = _antiXsrfTokenValue;

                // Make this a httponly style cookie
                var responseCookie = new HttpCookie(AntiXsrfTokenKey)
                {
                    HttpOnly = true,
                    Value = _antiXsrfTokenValue
                };

                // if the app requires an secure connection
                if (FormsAuthentication.RequireSSL && Request.IsSecureConnection)
                {
                    // require one
                    responseCookie.Secure = true;
                }

                // Set the value
                Response.Cookies.Set(responseCookie);
            }

            // Add the event
            Page.PreLoad += master_Page_PreLoad;
        }

        /// <summary>
        /// The master page has no load-time work; the handler is left empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The panel must be updated explicitly so a partial postback redraws it.
        /// </summary>
        internal void RefreshUpdatePanel()
        {
            // Update the MainPanel
            MainUpdate.Update();
        }
        #endregion
    }

}
