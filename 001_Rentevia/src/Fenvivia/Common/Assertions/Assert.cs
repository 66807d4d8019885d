/*
 * Static assertion facade whose checks run only in builds that define DEBUG or TESTBUILD, because
 * the Conditional attributes remove the calls, arguments included, from other builds. Each check
 * returns early in design mode and otherwise delegates to the IAssertion held in mAssertion, doing
 * nothing until UseDefaultAssertionImplementation installs one. The installed implementation
 * derives from Avoid, which tests each condition and routes failures to OnFailureDetected with a
 * tag naming the check. OnlyCalledBy inspects the stack to compare the actual caller with an
 * expected method name.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Assertions
{
    public static partial class Assert
    {
        /// <summary>
        /// Null until an implementation is installed; every check uses ?. so the uninstalled state
        /// lets all checks pass silently.
        /// </summary>
        private static IAssertion mAssertion;

        static Assert()
        {
            
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void UseSentryAssertImplementation()
        {
            
        }

        /// <summary>
        /// Conditional on DEBUG only, so in a build that defines TESTBUILD alone this method
        /// installs nothing.
        /// </summary>
        [Conditional("DEBUG")]
        public static void UseDefaultAssertionImplementation()
        {
            mAssertion = new DefaultAssertionImplementation();
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void IsTrue(bool condition)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.IsTrue(condition);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void IsTrue(bool condition, string message)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.IsTrue(condition, message);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void IsFalse(bool condition)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.IsFalse(condition);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void IsFalse(bool condition, string message)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.IsFalse(condition, message);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void Fail(string message = null, string detailedMessage = null)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.Fail(message, detailedMessage);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void Fail(Exception e)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.Fail(e);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void Fail(string message, Exception e)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.Fail(message, e);
        }

        /// <summary>
        /// When neither symbol is defined the call is removed entirely, so the action never runs
        /// and any side effects it has vanish in those builds. An exception from the action is
        /// caught and passed to the implementation, never rethrown, so the caller continues either
        /// way.
        /// </summary>
        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void DoesNotThrow(Action action)
        {
            if (DesignData.IsInDesignMode) return;
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                mAssertion?.DoesNotThrow(e);
            }
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void DoesNotThrow(Action action, string message)
        {
            if (DesignData.IsInDesignMode) return;
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                mAssertion?.DoesNotThrow(e, message);
            }
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void NotNull(Object o)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.NotNull(o);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void NotNull(Object o, string message)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.NotNull(o, message);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void NotNullOrWhiteSpace(string str)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.NotNullOrWhiteSpace(str);
        }

        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void NotNullOrWhiteSpace(string str, string message)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.NotNullOrWhiteSpace(str, message);
        }
        
        /// <summary>
        /// Performs the same check as NotNull(Object).
        /// </summary>
        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void ShouldNotBeNull(Object o)
        {
            if (DesignData.IsInDesignMode) return;
            mAssertion?.NotNull(o);
        }

        /// <summary>
        /// Compiled only with DEBUG. The implementation receives message as the failure message and
        /// the stack-based detail built by IsOnlyCalledByFailing as the detailed text.
        /// </summary>
        [Conditional("DEBUG")]
        public static void OnlyCalledBy(string expectedCallerName, string message = "Assert.OnlyCalledBy failed!")
        {
            if (DesignData.IsInDesignMode) return;
            string exceptionMessage;
            if (IsOnlyCalledByFailing(expectedCallerName, out exceptionMessage))
            {
                mAssertion?.OnlyCalledBy(message, exceptionMessage);
            }
        }

        /// <summary>
        /// Not conditional: when no implementation is installed the exception is logged. It is
        /// returned so the caller can write throw Assert.Exception(new X(...), log).
        /// </summary>
        public static T Exception<T>(T exception, Log log) where T : Exception
        {
            if (mAssertion == null) log.Error(exception);
            return exception;
        }

        /// <summary>
        /// Frame 0 is this method, 1 is OnlyCalledBy, 2 is the method that asserted and 3 is
        /// whoever called it. Frame 3 is therefore compared with expectedCallerName, and frame 2
        /// names the asserting method in the message. Both names pass through SanitizeMethodName,
        /// so anonymous functions compare by the name inside their angle brackets.
        /// </summary>
        private static bool IsOnlyCalledByFailing(string expectedCallerName, out string exceptionMessage)
        {
            var stackTrace = new StackTrace(false);
            string actualCallerName = SanitizeMethodName(stackTrace.GetFrame(3).GetMethod().Name);

            if (expectedCallerName == actualCallerName)
            {
                exceptionMessage = null;
                return false;
            }

            var calledByName = SanitizeMethodName(stackTrace.GetFrame(2).GetMethod().Name);
            exceptionMessage = $"\n    Method: '{calledByName}' expected to be called by '{expectedCallerName}' but instead called by: '{actualCallerName}'\n";
            return true;
        }

        /// <summary>
        /// Uses the caller's name as the prefix when no message is given; otherwise it puts the
        /// message first, followed by the formatted exception on an indented line.
        /// </summary>
        private static string GetMessageOfException(Exception e, string message, string calledByName)
        {
            if (message == null)
                return $"\n    Exception in call by '{calledByName}': {Log.ExceptionToString(e)}";

            return $"{message}\n    {Log.ExceptionToString(e)}";
        }
        
        // Regex for sanitize method names of anonymoius functions.
        internal static string SanitizeMethodName(string methodName)
        {
            // Takes the word between angle brackets, so "<Run>b__0" becomes "Run". Failing that,
            // it takes the word between ">g__" and the next "|". A name that matches neither, such
            // as "Run", is returned unchanged.
            var matcher = Regex.Match(methodName, @"<(\w+)>|>g__(\w+?)\|");
            var matchingCounterpart = matcher.Groups["1"];
            if (matchingCounterpart.Success)
                return matchingCounterpart.Value;
            matchingCounterpart = matcher.Groups["2"];
            if (matchingCounterpart.Success)
                return matchingCounterpart.Value;
            return methodName;
        }

        /// <summary>
        /// Base implementation: each check tests its condition and, on failure, calls
        /// OnFailureDetected with the message, the detailed text, the exception and a tag naming
        /// the check. Its OnlyCalledBy does nothing, so that check reports a failure only through a
        /// subclass that overrides it.
        /// </summary>
        private class Avoid : IAssertion
        {
            [Obsolete("Only Assert should instanciate this class")]
            internal Avoid()
            {

            }
            
            public virtual void Fail(string message, string detailedMessage)
            {
                OnFailureDetected(message, detailedMessage, null, "FAIL");
            }

            public virtual void Fail(Exception e)
            {
                OnFailureDetected(null, null, e, "FAIL");
            }

            public virtual void Fail(string message, Exception e)
            {
                OnFailureDetected(message, null, e, "FAIL");
            }

            public virtual void IsTrue(bool condition, string message)
            {
                if (!condition) OnFailureDetected(message, null, null, "IsTrue");
            }

            public virtual void IsTrue(bool condition)
            {
                if (!condition) OnFailureDetected(null, null, null, "IsTrue");
            }

            public virtual void IsFalse(bool condition, string message)
            {
                if (condition) OnFailureDetected(message, null, null, "IsFalse");
            }

            public virtual void IsFalse(bool condition)
            {
                if (condition) OnFailureDetected(null, null, null, "IsFalse");
            }

            /// <summary>
            /// The caught exception is itself the failure, so no condition is tested.
            /// </summary>
            public virtual void DoesNotThrow(Exception e)
            {
                OnFailureDetected(null, null, e, "DoesNotThrow");
            }

            public virtual void DoesNotThrow(Exception e, string message)
            {
                OnFailureDetected(message, null, e, "DoesNotThrow");
            }

            public virtual void NotNull(Object o)
            {
                if (o == null) OnFailureDetected(null, null, null, "NotNull");
            }

            public virtual void NotNull(Object o, string message)
            {
                if (o == null) OnFailureDetected(message, null, null, "NotNull");
            }

            public virtual void NotNullOrWhiteSpace(string str)
            {
                if (string.IsNullOrWhiteSpace(str)) OnFailureDetected(null, null, null, "NotNullOrWhiteSpace");
            }

            public virtual void NotNullOrWhiteSpace(string str, string message)
            {
                if (string.IsNullOrWhiteSpace(str)) OnFailureDetected(message, null, null, "NotNullOrWhiteSpace");
            }
            
            public virtual void OnlyCalledBy(string expectedCallerName, string message)
            {
                
            }
        }

        /// <summary>
        /// Passes every check straight to Avoid; the only added behaviour is in OnlyCalledBy.
        /// </summary>
        private sealed class DefaultAssertionImplementation : Avoid
        {
            [Obsolete("Only Assert should instanciate this class")]
            internal DefaultAssertionImplementation()
            {

            }

            public override void Fail(string message, string detailedMessage)
            {
                base.Fail(message, detailedMessage);
            }

            public override void Fail(Exception e)
            {
                base.Fail(e);
            }

            public override void Fail(string message, Exception e)
            {
                base.Fail(message, e);
            }

            public override void IsTrue(bool condition, string message)
            {
                base.IsTrue(condition, message);
            }

            public override void IsTrue(bool condition)
            {
                base.IsTrue(condition);
            }

            public override void IsFalse(bool condition, string message)
            {
                base.IsFalse(condition, message);
            }

            public override void IsFalse(bool condition)
            {
                base.IsFalse(condition);
            }

            public override void DoesNotThrow(Exception e)
            {
                base.DoesNotThrow(e);
            }

            public override void DoesNotThrow(Exception e, string message)
            {
                base.DoesNotThrow(e, message);
            }

            public override void NotNull(Object o)
            {
                base.NotNull(o);
            }

            public override void NotNull(Object o, string message)
            {
                base.NotNull(o, message);
            }

            public override void NotNullOrWhiteSpace(string str)
            {
                base.NotNullOrWhiteSpace(str);
            }

            public override void NotNullOrWhiteSpace(string str, string message)
            {
                base.NotNullOrWhiteSpace(str, message);
            }

            /// <summary>
            /// Assert.OnlyCalledBy passes its message and the stack-based detail here, so they
            /// arrive in expectedCallerName and message respectively. After the base call, which
            /// does nothing, they are reported through Fail(string, string) with the FAIL tag.
            /// </summary>
            public override void OnlyCalledBy(string expectedCallerName, string message)
            {
                base.OnlyCalledBy(expectedCallerName, message);
                Fail(expectedCallerName, message);
            }
        }
    }
}
