/*
 * Defines two analytics activities for login button clicks, each passing a fixed button label to
 * ButtonClickedActivity.
 */
namespace Rentevia.UI.Analytics
{
    public class LoginButtonClickedActivity : ButtonClickedActivity
    {
        public LoginButtonClickedActivity() : base("Login")
        {
        }
    }

    public class LoginCancelledButtonClickedActivity : ButtonClickedActivity
    {
        /// <summary>
        /// Overrides Name with a fixed string, while the Login activity keeps the inherited value.
        /// </summary>
        public override string Name
        {
            get { return "LoginCancelledButtonClickedActivity"; }
        }

        public LoginCancelledButtonClickedActivity() : base("LoginCancelled")
        {
        }
    }
}
