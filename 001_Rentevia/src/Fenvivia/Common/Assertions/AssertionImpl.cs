using System;

namespace Fenvivia.Common.Assertions
{
    /// <summary>
    /// The assertion implementation the programs set at start. Each failed check is reported
    /// through Assert.OnFailureDetected, tagged with the name of the check.
    /// </summary>
    public class AssertionImpl : IAssertion
    {
        public void Fail(string message, string detailedMessage)
        {
            Assert.OnFailureDetected(message, detailedMessage, null, "FAIL");
        }

        public void Fail(Exception e)
        {
            Assert.OnFailureDetected(null, null, e, "FAIL");
        }

        public void Fail(string message, Exception e)
        {
            Assert.OnFailureDetected(message, null, e, "FAIL");
        }

        public void IsTrue(bool condition)
        {
            IsTrue(condition, null);
        }

        public void IsTrue(bool condition, string message)
        {
            if (!condition) Assert.OnFailureDetected(message, null, null, "IsTrue");
        }

        public void IsFalse(bool condition)
        {
            IsFalse(condition, null);
        }

        public void IsFalse(bool condition, string message)
        {
            if (condition) Assert.OnFailureDetected(message, null, null, "IsFalse");
        }

        public void DoesNotThrow(Exception e)
        {
            DoesNotThrow(e, null);
        }

        public void DoesNotThrow(Exception e, string message)
        {
            Assert.OnFailureDetected(message, null, e, "DoesNotThrow");
        }

        public void NotNull(Object o)
        {
            NotNull(o, null);
        }

        public void NotNull(Object o, string message)
        {
            if (o == null) Assert.OnFailureDetected(message, null, null, "NotNull");
        }

        public void NotNullOrWhiteSpace(string str)
        {
            NotNullOrWhiteSpace(str, null);
        }

        public void NotNullOrWhiteSpace(string str, string message)
        {
            if (string.IsNullOrWhiteSpace(str)) Assert.OnFailureDetected(message, null, null, "NotNullOrWhiteSpace");
        }

        /// <summary>
        /// Assert passes the failure text in the second argument.
        /// </summary>
        public void OnlyCalledBy(string expectedCallerName, string message)
        {
            Assert.OnFailureDetected(expectedCallerName, message, null, "OnlyCalledBy");
        }
    }
}
