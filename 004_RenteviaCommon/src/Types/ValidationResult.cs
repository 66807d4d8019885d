using System.Collections.Generic;

namespace Rentevia.Common.Types
{
    /// <summary>
    /// Outcome of a checked request of the older session classes: the errors found, each under the
    /// index of the input field it belongs to. Valid while no error was added.
    /// </summary>
    public class ValidationResult
    {
        private readonly Dictionary<int, string> _validationErrors = new Dictionary<int, string>();

        public ValidationResult()
        {
        }

        public ValidationResult(string validationError)
        {
            AddValidationError(0, validationError);
        }

        public bool Valid
        {
            get { return _validationErrors.Count == 0; }
        }

        /// <summary>
        /// A second error for the same field replaces the first.
        /// </summary>
        public void AddValidationError(int field, string validationError)
        {
            _validationErrors[field] = validationError;
        }
    }

    /// <summary>
    /// A validation result that carries the value of a successful request.
    /// </summary>
    public class ValidationResult<T> : ValidationResult
    {
        public ValidationResult()
        {
        }

        public ValidationResult(string validationError)
            : base(validationError)
        {
        }

        public T ReturnValue { get; set; }
    }
}
