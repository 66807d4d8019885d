/*
 * Picks the command object from the raw argument string. Quit words are tried first, then "start",
 * then the sign-in words, and anything else, including null or empty input, becomes a
 * DefaultCommand. Every command shares one messenger, which is taken from the signal client
 * singleton on the first call.
 */
namespace Rentevia.UI.CLI
{
    using Rentevia.UI.WPF.Messaging;

    using System;
    using System.Linq;

    public static class CommandFactory
    {
        private static PipeClient _messenger;

        public static AbstractCommand Create( string args)
        {
            if (_messenger == null) { _messenger = RenteviaPipeSignalClient.Instance; }

            var commands = new[] { "q", "quit" };

            // This is a prefix test on the trimmed string, unlike the whole-first-word tests
            // below.
            if (!String.IsNullOrEmpty(args) && commands.Any(args.Trim().StartsWith))
            {
                return new TerminateCommand(args, _messenger);
            }
            // The first word decides, as the reply pipe's option follows it.
            if (!String.IsNullOrEmpty(args) && args.Trim().Split(' ').First() == "start")
            {
                return new StartCommand(args, _messenger);
            }
            if (!String.IsNullOrEmpty(args) && new[] { "sign-in", "signin" }.Contains(args.Trim().Split(' ').First()))
            {
                return new SignInCommunicatorCommand(args, _messenger);
            }

            return new DefaultCommand(args, _messenger);
        }
    }
}
