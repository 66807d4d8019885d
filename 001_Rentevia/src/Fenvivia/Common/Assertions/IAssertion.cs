using System;

namespace Fenvivia.Common.Assertions
{
    /// <summary>
    /// The checks behind Assert. A check that holds does nothing; a failed one is reported by the
    /// implementation.
    /// </summary>
    public interface IAssertion
    {
        void Fail(string message, string detailedMessage);

        void Fail(Exception e);

        void Fail(string message, Exception e);

        void IsTrue(bool condition);

        void IsTrue(bool condition, string message);

        void IsFalse(bool condition);

        void IsFalse(bool condition, string message);

        void DoesNotThrow(Exception e);

        void DoesNotThrow(Exception e, string message);

        void NotNull(Object o);

        void NotNull(Object o, string message);

        void NotNullOrWhiteSpace(string str);

        void NotNullOrWhiteSpace(string str, string message);

        void OnlyCalledBy(string expectedCallerName, string message);
    }
}
