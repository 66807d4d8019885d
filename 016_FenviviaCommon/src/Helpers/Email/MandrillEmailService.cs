/*
 * Sends a text email to one recipient, with file attachments, through an HTTP JSON mail API. Each
 * attachment file is read fully into memory, Base64-encoded and wrapped in an Attachment object.
 * These attachments, together with the sender, a single "to" recipient, the subject and the body,
 * form an ApiMessage. That message is serialized with Json.NET and POSTed through a client from
 * HttpClientFactory. Any response status other than 200 OK raises an exception that carries the
 * status code.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers.Email.Mandrill;

using Fenvivia.Common.Http;
using Fenvivia.Common.IO;



namespace Fenvivia.Common.Helpers.Email
{
    internal sealed class MandrillEmailService : IEmailService
    {
        public MandrillEmailService()
        {
        }

        public void Send(string eMailFrom, string eMailTo, string subject, string message, List<FileSystemEntryInfo> attachements, CancellationToken cToken)
        {
            var attachmentsB64 = new List<Fenvivia.Common.Helpers.Email.Mandrill.Attachment>();

            // A null list throws here, while an empty list sends the message without attachments.
            foreach (var attachment in attachements)
            {
                var attachmentB64 = new Fenvivia.Common.Helpers.Email.Mandrill.Attachment();
                attachmentB64.Name = attachment.FileName;
                attachmentB64.Type = "File";

                using (var ms = new Fenvivia.Common.IO.MemoryStream())
                {
                    // The whole file is copied into memory before encoding, and Base64 adds a
                    // third on top (a 300 KB file becomes a 400 KB string), so large attachments
                    // cost memory.
                    using (var file = Fenvivia.Common.IO.File.Open(attachment.FullPath, FileMode.Open, FileSystemRights.Read, FileShare.Read))
                    {
                        file.CopyTo(ms);
                        attachmentB64.Content = Convert.ToBase64String(ms.ToArray());
                    }
                }

                attachmentsB64.Add(attachmentB64);
            }

            var apiMessage = new ApiMessage
            {
                Key = "YOUR_MANDRILL_API_KEY",
                Message = new Fenvivia.Common.Helpers.Email.Mandrill.Message
                {
                    From = eMailFrom,
                    To = new List<Fenvivia.Common.Helpers.Email.Mandrill.To>()
                    {
                     new Fenvivia.Common.Helpers.Email.Mandrill.To()
                     {
                         Email =  eMailTo,
                         Type = "to"
                     }
                    },
                    Subject = subject,
                    Text = message,
                    Attachments = attachmentsB64
                }
            };

            var client = Fenvivia.Common.Http.HttpClientFactory.Create();
            var request = new Fenvivia.Common.Http.HttpRequest(Fenvivia.Common.Http.HttpMethod.POST, "https://mandrillapp.com/api/1.0/messages/send.json");

            var contentString = Newtonsoft.Json.JsonConvert.SerializeObject(apiMessage);
            request.Content = new StringContent() { ContentString = contentString };

            // The token is passed on to the request, and only exactly 200 counts as success, so a
            // 201 or 204 also throws.
            var response = client.Execute(request, cToken);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                throw new Exception($"Sending eMail was not possible. -> {response.StatusCode}");

        }
    }
}
