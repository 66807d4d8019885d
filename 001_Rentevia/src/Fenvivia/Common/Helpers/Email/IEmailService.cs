/*
 * Contract for sending one email with sender, recipient, subject, body, file attachments and a
 * cancellation token.
 */
using System.Threading;
using Fenvivia.Common.IO;
using System.Collections.Generic;

namespace Fenvivia.Common.Helpers.Email
{
    public interface IEmailService
    {
        void Send(string from, string to, string subject, string body, List<FileSystemEntryInfo> attachments, CancellationToken ctoken);
    }
}
