namespace Rentevia.UserManagment
{
    using Rentevia.Core.IUserManagment;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a policy 
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Policy : IPolicy
    {

        /// <summary>
        /// policy key
        /// </summary>
        private string mKey;

        /// <summary>
        /// policy value
        /// </summary>
        private string mValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="Policy" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public Policy(string key, string value)
        {
            // A plain key/value pair. Value may be null; User's numeric policy readers treat a
            // null value like a missing policy, and its boolean flags look only at whether the key
            // is present.
            this.Key = key;
            this.Value = value;
        }

        #region IPolicy

        /// <summary>
        /// Gets the Policy key
        /// </summary>
        public string Key
        {
            get { return this.mKey; }
            set { this.mKey = value; }
        }

        /// <summary>
        /// Gets the Policy value
        /// </summary>
        public string Value
        {
            get { return this.mValue; }
            set { this.mValue = value; }
        }

        #endregion
    }
}
