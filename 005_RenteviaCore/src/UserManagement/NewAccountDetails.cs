/*
 * Bundles identity and name fields for a new account with a local key file path.
 */
namespace Rentevia.Core.UserManagement
{
    public class NewAccountDetails
    {
        public NewAccountDetails(string id, string email, string firstname, string lastname, string localKeyFilePath)
        {
            Id = id;
            Email = email;
            Firstname = firstname;
            Lastname = lastname;
            LocalKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// Private setters keep these fields read-only outside this class.
        /// </summary>
        public string Id { get; private set; }

        public string Email { get; private set; }

        public string Firstname { get; private set; }

        public string Lastname { get; private set; }

        /// <summary>
        /// Only this property can be reassigned by callers after construction.
        /// </summary>
        public string LocalKeyFilePath { get; set; }
    }
}
