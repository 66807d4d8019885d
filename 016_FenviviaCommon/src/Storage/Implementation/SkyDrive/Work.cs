using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    /// <summary>
    /// Maps one entry of the "work" array in the profile JSON to an employer and a position.
    /// </summary>
    public class Work
    {
        private Employer _employer;
        private Position _position;

        /// <summary>
        /// Gets or sets the employer.
        /// </summary>
        /// <value>The employer.</value>
        [JsonProperty("employer")]
        public Employer Employer
        {
            get { return _employer; }
            set { _employer = value; }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        [JsonProperty("position")]
        public Position Position
        {
            get { return _position; }
            set { _position = value; }
        }
    }
}
