using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataJuggler.Core.UltimateHelper;
using System.Net;
using System.IO;
using System.Threading.Tasks;

namespace PirateSample
{
    public partial class _Default : System.Web.UI.Page
    {
        #region Constants

        /// <summary>
        /// the web URL for the Pirate web service, from the PirateWebUrl setting in Web.config
        /// </summary>
        private static readonly string PirateWebUrl = ConfigurationManager.AppSettings["PirateWebUrl"];

        #endregion

        #region Protected Methods

        /// <summary>
        /// Zeroing the Session-backed values before Refresh keeps the rebinding Page_Load from
        /// writing the old count back into the text box.
        /// </summary>
        protected void ClearButton_Click(object sender, EventArgs e)
        {
            // Reset these properties
            NumberPirates = 0;
            // NumberCoins must be 0 here, because Page_Load rebinds the result label whenever it
            // is greater than 0.
            NumberCoins = 0;

            // Clear the NumberPirates
            NumberPiratesTextBox.Text = string.Empty;

            // Reset
            ResultsLabel.Text = "Min Gold Coins: ";

            // Enable the SubmitButton
            SubmitButton.Enabled = true;

            // Refresh
            Refresh();
        }

        /// <summary>
        /// The timer is switched off first so that one lookup runs per submit; the service call
        /// here blocks the request until it returns or fails, and a failure leaves NumberCoins at
        /// 0.
        /// </summary>
        protected void LookupValueTimer_Tick(object sender, EventArgs e)
        {
            // Disable 
            LookupValueTimer.Enabled = false;

            // The calculation is done here, and the NumberCoins updated
            NumberCoins = GetNumberCoins(NumberPirates);

            // No longer loading
            Loading = false;

            // Refresh
            Refresh();
        }

        /// <summary>
        /// This method is called on prerender 
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // call the base class, then manually add the triggers
            base.OnPreRender(e);
            
            // Get a handle to the SiteMaster
            SiteMaster siteMaster = (SiteMaster) this.Controls[0];

            // Add triggers
            siteMaster.AddTrigger(SubmitButton.UniqueID, "Click");
            // The event names are the controls' own events, not the names of their handlers.
            siteMaster.AddTrigger(LookupValueTimer.UniqueID, "Tick");
        }

        /// <summary>
        /// This method is called when the page loads
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Make the LoadingImage visible or not based on the Loading status
            LoadingImage.Visible = Loading;

            // if the application is loading, begin the lookup process
            if (Loading)
            {
                // Get the NumberPirates in case page load has happened and we have lost these values
                int numberPirates = NumberPirates;

                // If we have a legitimate Number of Pirates
                if (numberPirates > 0)
                {
                    // Bind the results
                    NumberPiratesTextBox.Text = numberPirates.ToString();

                    // Enable the LookupValueTimer
                    LookupValueTimer.Enabled = true;
                }   
            }
            else
            {
                // If the NumberCoins is valid
                if (NumberCoins > 0)
                {
                    // Get the NumberPirates in case page load has happened and we have lost these values
                    int numberPirates = NumberPirates;

                    // Bind the results
                    NumberPiratesTextBox.Text = numberPirates.ToString();
                    // Text entered while Loading is false is replaced by the Session value on
                    // every load once a result exists.
                    ResultsLabel.Text = "Min Gold Coins: " + NumberCoins.ToString();
                }
            }
        }

        /// <summary>
        /// This method is called when the SubmitButton is clicked
        /// </summary>
        protected void SubmitButton_Click(object sender, EventArgs e)
        {
            // We need to retrieve a valid integer from the NumberPiratesTextBox.
            int numberPirates = NumericHelper.ParseInteger(NumberPiratesTextBox.Text, 0, -1);

            // if the value is greater than 0, there is input
            if (numberPirates > 0)
            {
                // Reset
                ValidationLabel.Visible = false;

                // Loading to true to show the timer work
                Loading = true;

                // Set this to cache the value leaving this page
                NumberPirates = numberPirates;
                
                // Reset
                NumberCoins = 0;

                // Disable the Submit Button so the use can't
                SubmitButton.Enabled = false;

                // Refresh
                Refresh();
            }
            else
            {
                // Make the ValidationLabel visible
                ValidationLabel.Visible = true;
            }
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// this method refreshes the UpdatePanel and rebinds the page
        /// </summary>
        private void Refresh()
        {
            // Get a handle to the SiteMaster
            SiteMaster siteMaster = (SiteMaster) this.Page.Master;

            // Update the UpdatePanel for a UI refresh
            siteMaster.RefreshUpdatePanel();

            // Simulate a post back
            Page_Load(this, new EventArgs());
        }

        /// <summary>
        /// This method returns a valid number of coins for a number of pirates
        /// </summary>
        public async Task<int> WaitAsynchronouslyAsync(int numberPirates)
        {
            // define the factory
            TaskFactory factory = new TaskFactory(TaskCreationOptions.PreferFairness, TaskContinuationOptions.ExecuteSynchronously);

            // run the calculation on the factory and return its value
            return await factory.StartNew(() => GetNumberCoins(numberPirates));
        }
        /// <summary>
        /// This method returns the number of coins the pirates must have to be evenly split
        /// </summary>
        private int GetNumberCoins(int numberPirates)
        {
            // initial value
            int numberCoins = 0;

            // Any failure, including an empty or non-numeric response, leaves the result at 0,
            // which the page treats as no result.
            try
            {
                // Get the responseText from the web service
                string responseText = GetNumberCoinsResponseText(numberPirates);

                // if the responseText exists
                if (TextHelper.Exists(responseText))
                {
                    // parse the coins
                    numberCoins = NumericHelper.ParseInteger(responseText, 0, -1);
                }
            }
            catch (Exception exception)
            {
                // The exception is turned into a string and dropped, so errors are not shown or
                // logged.
                exception.ToString();
            }

            // return value
            return numberCoins;
        }

        /// <summary>
        /// This method returns the number coins for the number of Pirates
        /// </summary>
        private string GetNumberCoinsResponseText(int numberPirates)
        {
            // response text from the web service
            string responseText = "";

            // If numberPirates is 0 or less, no request is sent and an empty string comes back.
            try
            {
                // if this is a valid number
                if (numberPirates > 0)
                {
                    // Create the Url
                    // For example, 5 pirates gives the request address PirateWebUrl followed by
                    // "5".
                    string url = PirateWebUrl + numberPirates.ToString();

                    // call the service by a web address
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

                    // Set to the Get
                    httpWebRequest.Method = "Get";
                    httpWebRequest.ContentType = "application/json; charset=utf-8";

                    // call the service and get the response
                    HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();

                    // read the response stream
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Read the text returned from the service
                        responseText = streamReader.ReadToEnd();
                    }
                }
            }
            catch (Exception exception)
            {
                // show unhandled exceptions
                exception.ToString();
            }

            // return value
            return responseText;
        }
        #endregion

        #region Properties

        /// <summary>
        /// This property returns the value for 'Loading'
        /// </summary>
        public bool Loading
        {
            // Session holds the state between the timer postbacks. A missing key reads as false.
            get
            {
                // The default of false means a new session starts with the loading image hidden.
                bool loading = false;

                // If the Session variable is not null
                if (Session["Loading"] != null)
                {
                    // A direct cast; any non-bool value stored under this key would throw here.
                    loading = (bool) Session["Loading"];
                }

                // return value
                return loading;
            }
            // Page_Load reads this value to decide whether the lookup timer starts.
            set
            {
                // persist the value in Session so it lasts between Page loads
                Session["Loading"] = value;
            }
        }

        /// <summary>
        /// This property returns the value for 'NumberCoins'
        /// </summary>
        public int NumberCoins
        {
            // A missing key reads as 0, the same value used for no result.
            get
            {
                // Page_Load treats 0 as no result to display.
                int numberCoins = 0;

                // If the Session object is not null
                if (Session["NumberCoins"] != null)
                {
                    // A direct cast; any non-int value stored under this key would throw here.
                    numberCoins = (int) Session["NumberCoins"];
                }
                
                // return value
                return numberCoins;
            }
            // The result is stored in Session so it survives the timer postback and later loads.
            set
            {
                // Persist in session as the value must live between page loads
                Session["NumberCoins"] = value;
            }
        }

        /// <summary>
        /// This property returns the value for 'NumberPirates'
        /// </summary>
        public int NumberPirates
        {
            // A missing key reads as 0, which keeps the lookup timer from starting.
            get
            {
                // Page_Load starts the lookup only when this value is greater than 0.
                int numberPirates = 0;

                // If the Session object is not null
                if (Session["NumberPirates"] != null)
                {
                    // A direct cast; any non-int value stored under this key would throw here.
                    numberPirates = (int)Session["NumberPirates"];
                }

                // return value
                return numberPirates;
            }
            // This value is set on submit and read again on each load to rebind the text box.
            set
            {
                // Persist in session as the value must live between page loads
                Session["NumberPirates"] = value;
            }
        }
        #endregion
    }
}
