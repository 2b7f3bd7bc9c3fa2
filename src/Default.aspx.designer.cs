namespace PirateSample
{
    public partial class _Default
    {
        protected global::System.Web.UI.Timer LookupValueTimer;

        protected global::System.Web.UI.WebControls.Image PiratesImage;

        protected global::System.Web.UI.WebControls.Label NumberPiratesLabel;

        protected global::System.Web.UI.WebControls.TextBox NumberPiratesTextBox;

        protected global::System.Web.UI.WebControls.Button SubmitButton;

        protected global::System.Web.UI.WebControls.Button ClearButton;

        protected global::System.Web.UI.WebControls.Label ResultsLabel;

        protected global::System.Web.UI.WebControls.Image LoadingImage;

        protected global::System.Web.UI.WebControls.Label ValidationLabel;
    }
}
