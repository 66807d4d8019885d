/*
 * Maps cloud-storage operations onto WebDAV requests: PUT for upload, a download request, COPY,
 * MOVE, DELETE, MKCOL, and PROPFIND for listings and existence checks. The constructor derives
 * HostNoPort, HostWithPort and Port from the authenticator's base URL once. Most later methods
 * pass ids through adaptUrlOnTrailingSlashExtension, which removes a known host prefix and puts
 * HostWithPort in front, so requests always go to an absolute URL. Write operations that fail are
 * retried with more of the name, path or source URL-encoded, and only the last attempt's exception
 * reaches the caller. Listings parse the PROPFIND multistatus XML, drop the entry for the queried
 * collection itself, and classify each remaining entry with testIfIsDirectory.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Http;
using Fenvivia.Common.Helpers;
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Helper;
using Fenvivia.Common.Http.Exceptions;
using System.Threading;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    /// <summary>
    /// Every request built here goes through Authenticator.AddAuthorization before Execute, so the
    /// authenticator given by the subclass decorates each attempt, including every retry.
    /// </summary>
    public abstract class AbstractWebDAVStorageOperator : AbstractCloudStorageOperator
    {
        #region Constructor

        /// <summary>
        /// The host fields are filled here, before any operation can run.
        /// adaptUrlOnTrailingSlashExtension reads them on almost every call.
        /// </summary>
        protected AbstractWebDAVStorageOperator(AbstractWebDAVStorageAuthenticator authenticator)
            : base(authenticator)
        {
            SetupClient(authenticator.BaseUrl, authenticator.CertificateThumbprint);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Base URL without an explicit port and without trailing slashes. It is an alternative
        /// prefix to strip from hrefs and a way to recognise the server root in PROPFIND replies.
        /// </summary>
        protected string HostNoPort { get; set; }

        /// <summary>
        /// Base URL with a port and without trailing slashes. Every request URL is built as this
        /// value followed by a path.
        /// </summary>
        protected string HostWithPort { get; set; }

        /// <summary>
        /// Stays 0 when the base URL cannot be parsed.
        /// </summary>
        protected int Port { get; set; }

        /// <summary>
        /// Ids are paths below the server base, so the root is "/". Assigning a different root is
        /// rejected with NotSupportedException.
        /// </summary>
        public override string RootId {
            get => "/";
            set => throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Produces two spellings of the base URL, with and without a port, so hrefs returned by
        /// the server can be matched whichever form they use. Also registers an optional
        /// certificate pin and creates the HTTP client.
        /// </summary>
        private void SetupClient(string baseUrl, string certThumbprint)
        {
            // preapre host names

            string hostNoPort;
            string hostWithPort;
            // Keeps the value 0 only when the parse below throws.
            int port = 0;

            try
            {
                // UriBuilder throws on text it cannot parse. The catch below then falls back to
                // the raw string.
                UriBuilder baseUri = new UriBuilder(baseUrl);

                // no port specified

                if (baseUri.Port < 0)
                {
                    // A negative port means the builder holds no port. The port-less text is
                    // captured first, then a port is chosen from the scheme and written in, so
                    // HostWithPort always carries a number.
                    hostNoPort = baseUri.ToString();
                    // The scheme test is an exact comparison with "http". Any other scheme, https
                    // included, gets 443.
                    if (baseUri.Scheme.Equals("http"))
                        port = 80;
                    else
                        port = 443;
                    baseUri.Port = port;
                    hostWithPort = baseUri.ToString();
                }
                else // port specified
                {
                    // With an explicit port the builder is printed once with it, then set to -1 so
                    // that UriBuilder omits the port for the second form. For example, a base on
                    // port 8080 yields one form containing ":8080" and one without.
                    port = baseUri.Port;
                    hostWithPort = baseUri.ToString();
                    baseUri.Port = -1;
                    hostNoPort = baseUri.ToString();
                }
            }
            catch (Exception)
            {
                // If the URL is unparsable, both forms equal the raw text and Port stays 0.
                hostNoPort = baseUrl;
                hostWithPort = baseUrl;
            }

            #region Remove trailing slashes

            // Trailing slashes are stripped so that joins such as HostWithPort + "/" or
            // HostWithPort + a path do not produce "//". A text ending in several slashes loses
            // all of them.
            while(hostNoPort.EndsWith("/"))
                hostNoPort = hostNoPort.Substring(0, hostNoPort.Length - 1);

            while(hostWithPort.EndsWith("/"))
                hostWithPort = hostWithPort.Substring(0, hostWithPort.Length - 1);

            #endregion

            // The properties are assigned only after trimming, and all later prefix comparisons
            // assume these slash-free forms.
            HostNoPort = hostNoPort;
            HostWithPort = hostWithPort;
            Port = port;

            #region Create default client

            // A pinned thumbprint is registered under both the bare host and the authority (host
            // plus any non-default port), so the verifier sees both spellings of the server name.
            if (certThumbprint != null)
            {
                Uri baseUri = new Uri(baseUrl);
                SSLVerifierHelper.Implementation.AddSSLVerifier(new SSLVerifier(new[] { baseUri.Host, baseUri.Authority }, new[] { certThumbprint }));
            }

            // The client is created after the verifier is registered.
            HttpClient = HttpClientFactory.Create(null, false);

            #endregion
        }

        #region Public Methods

        /// <summary>
        /// Uploads the local file into parentId under the file name taken from the local path. It
        /// tries three URL spellings in turn: the raw name, the name alone encoded with
        /// HttpUtils.UrlEncode, and finally the whole absolute URL encoded. Each attempt builds a
        /// fresh authorized request with the same content object. Because each catch takes any
        /// Exception, failures unrelated to naming, such as a cancelled token or a network error,
        /// also lead to the next attempt. Only the third attempt's exception reaches the caller.
        /// </summary>
        public override void Upload(string existingId,
                                    string parentId,
                                    string fileToUploadPath,
                                    IProgress<long> progress,
                                    CancellationToken cancellationToken)
        {
            // determine correct file name

            string fileName = Path.GetFileName(fileToUploadPath);

            // determine destination id & make sure it's a directory

            string destinationId = parentId;

            // The slash is added before adapting so that destinationId + fileName names a child.
            // For example, parent "/docs" becomes "/docs/", and a file "report.txt" goes to
            // HostWithPort + "/docs/report.txt".
            if (!destinationId.EndsWith("/"))
                destinationId += "/";

            #region Express trailing slash into URL

            // Turns the parent path into an absolute URL that starts with HostWithPort.
            destinationId = adaptUrlOnTrailingSlashExtension(destinationId);

            #endregion

            // create file content

            FileContent content = new FileContent(fileToUploadPath);

            // default upload: directly to destination

            string uploadId = destinationId + fileName;

            try
            {
                HttpUploadRequest uploadRequest = new HttpUploadRequest(
                    HttpMethod.PUT, uploadId, progress);
                uploadRequest.Content = content;
                Authenticator.AddAuthorization(uploadRequest);

                Execute(uploadRequest, cancellationToken);
            }
            catch (Exception)
            {
                // second upload: url encoded filename

                uploadId = destinationId + HttpUtils.UrlEncode(fileName);

                // Second attempt: only the file name is encoded, and the directory part stays
                // literal.
                try
                {
                    HttpUploadRequest uploadRequest = new HttpUploadRequest(
                        HttpMethod.PUT, uploadId, progress);
                    uploadRequest.Content = content;
                    Authenticator.AddAuthorization(uploadRequest);

                    Execute(uploadRequest, cancellationToken);
                }
                catch (Exception)
                {
                    // third upload: completely encoded

                    uploadId = HttpUtils.UrlEncode(destinationId + fileName);

                    // Third attempt: the concatenated absolute URL is encoded, host prefix
                    // included. There is no catch around it, so its failure ends the upload with
                    // an exception.
                    HttpUploadRequest uploadRequest = new HttpUploadRequest(
                        HttpMethod.PUT, uploadId, progress);
                    uploadRequest.Content = content;
                    Authenticator.AddAuthorization(uploadRequest);

                    Execute(uploadRequest, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Downloads file.Id into targetPath. After any exception it retries once with the whole
        /// adapted URL encoded, and a failure of that retry propagates.
        /// </summary>
        public override void Download(IStorageEntryInfo file,
            string targetPath,
            IProgress<long> progress,
            CancellationToken cancellationToken)
        {
            // determine direct download URL

            string downloadUrl = adaptUrlOnTrailingSlashExtension(file.Id);

            try
            {
                // not encoded

                HttpDownloadRequest d1 = new HttpDownloadRequest(downloadUrl, targetPath, progress);
                Authenticator.AddAuthorization(d1);

                Execute(d1, cancellationToken);
            }
            catch (Exception)
            {
                // try encoding

                HttpDownloadRequest d2 = new HttpDownloadRequest(HttpUtils.UrlEncode(downloadUrl), targetPath, progress);
                Authenticator.AddAuthorization(d2);

                Execute(d2, cancellationToken);
            }
        }

        /// <summary>
        /// Runs a Depth 0 PROPFIND on id and returns true only when an entry comes back that
        /// testIfIsDirectory does not classify as a directory. An empty multistatus and
        /// ResourceNotFoundException both give false. Other exceptions, including XML parse errors,
        /// propagate.
        /// </summary>
        public override bool FileExists(string id, CancellationToken cancellationToken)
        {
            try
            {
                Response r = getResourceProperties(id, cancellationToken);

                if (r == null)
                    return false;

                return !testIfIsDirectory(r);
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup with the opposite classification, so for an existing resource exactly one of
        /// FileExists and DirectoryExists returns true.
        /// </summary>
        public override bool DirectoryExists(string id, CancellationToken cancellationToken)
        {
            try
            {
                Response r = getResourceProperties(id, cancellationToken);

                if (r == null)
                    return false;

                return testIfIsDirectory(r);
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Server-side WebDAV COPY of id into targetParentId, keeping the last path component as
        /// the name. The Destination header holds the absolute target URL. Six attempts cover two
        /// source spellings (raw, encoded) times three destination spellings (raw, name encoded,
        /// whole URL encoded). Each catch moves on to the next combination, and only the sixth
        /// attempt's exception reaches the caller.
        /// </summary>
        public override void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            string adaptedId = adaptUrlOnTrailingSlashExtension(id);

            string adaptedTargetParentId = adaptUrlOnTrailingSlashExtension(targetParentId);

            // The slash is appended after adapting so the name is joined as a child. For example,
            // target "/backup" and id "/docs/a.txt" give the destination HostWithPort +
            // "/backup/a.txt".
            if (!adaptedTargetParentId.EndsWith("/"))
                adaptedTargetParentId += "/";

            // Taken from the adapted id with trailing slashes ignored, so a directory id
            // "/docs/sub/" yields "sub" and the destination gets no trailing slash.
            String fileName2 = getLastSignificantPathComponent(adaptedId);

            string destination = adaptedTargetParentId + fileName2;

            // default try - neither dest nor source encoded

            try
            {
                // First attempt: neither the source URL nor the destination is encoded.
                HttpRequest request = new HttpRequest(HttpMethod.COPY, adaptedId);

                request.AddHeader("Destination", destination);

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try, url encoded destination

                try
                {
                    // Only the name part of the destination is encoded. The parent URL stays
                    // literal.
                    destination = adaptedTargetParentId + HttpUtils.UrlEncode(fileName2);

                    HttpRequest request = new HttpRequest(HttpMethod.COPY, adaptedId);

                    request.AddHeader("Destination", destination);

                    Authenticator.AddAuthorization(request);

                    Execute(request, cancellationToken);
                }
                catch (Exception)
                {
                    // 3rd try, completely url encoded destination

                    try
                    {
                        // The whole destination URL is encoded, scheme and host included.
                        destination = HttpUtils.UrlEncode(adaptedTargetParentId + fileName2);

                        HttpRequest request = new HttpRequest(HttpMethod.COPY, adaptedId);

                        request.AddHeader("Destination", destination);

                        Authenticator.AddAuthorization(request);

                        Execute(request, cancellationToken);
                    }
                    catch (Exception)
                    {
                        // 4th try, url encoded source

                        try
                        {
                            // The destination is reset to its raw form because earlier attempts
                            // overwrote it. The source is now encoded.
                            destination = adaptedTargetParentId + fileName2;

                            HttpRequest request = new HttpRequest(HttpMethod.COPY, HttpUtils.UrlEncode(adaptedId));

                            request.AddHeader("Destination", destination);

                            Authenticator.AddAuthorization(request);

                            Execute(request, cancellationToken);
                        }
                        catch (Exception)
                        {
                            // 5th try, source & dest encoded

                            try
                            {
                                // Encoded source combined with a destination whose name alone is
                                // encoded.
                                destination = adaptedTargetParentId + HttpUtils.UrlEncode(fileName2);

                                HttpRequest request = new HttpRequest(HttpMethod.COPY, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                            catch (Exception)
                            {
                                // 6th try, url encoded source & completely url encoded destination

                                destination = HttpUtils.UrlEncode(adaptedTargetParentId + fileName2);

                                // Last combination, with no catch around it, so its exception ends
                                // the copy.
                                HttpRequest request = new HttpRequest(HttpMethod.COPY, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A COPY request on a collection uses the same form as on a file, so directory copies are
        /// delegated entirely to CopyFile. No Depth header is set here.
        /// </summary>
        public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            CopyFile(id, targetParentId, cancellationToken);
        }

        /// <summary>
        /// Same six-attempt matrix as CopyFile, but with MOVE, so after a successful attempt the
        /// resource is no longer found under id.
        /// </summary>
        public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            string adaptedId = adaptUrlOnTrailingSlashExtension(id);

            string adaptedTargetParentId = adaptUrlOnTrailingSlashExtension(targetParentId);

            if (!adaptedTargetParentId.EndsWith("/"))
                adaptedTargetParentId += "/";

            // For a directory id with a trailing slash this still yields the folder name, for
            // example "sub" from "/docs/sub/".
            String fileName2 = getLastSignificantPathComponent(adaptedId);

            string destination = adaptedTargetParentId + fileName2;

            // default try - neither dest nor source encoded

            try
            {
                HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                request.AddHeader("Destination", destination);

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try, url encoded destination

                try
                {
                    destination = adaptedTargetParentId + HttpUtils.UrlEncode(fileName2);

                    HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                    request.AddHeader("Destination", destination);

                    Authenticator.AddAuthorization(request);

                    Execute(request, cancellationToken);
                }
                catch (Exception)
                {
                    // 3rd try, completely url encoded destination

                    try
                    {
                        destination = HttpUtils.UrlEncode(adaptedTargetParentId + fileName2);

                        HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                        request.AddHeader("Destination", destination);

                        Authenticator.AddAuthorization(request);

                        Execute(request, cancellationToken);
                    }
                    catch (Exception)
                    {
                        // 4th try, url encoded source

                        try
                        {
                            // The destination is reset to raw after earlier attempts changed it.
                            // This time the source is encoded.
                            destination = adaptedTargetParentId + fileName2;

                            HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                            request.AddHeader("Destination", destination);

                            Authenticator.AddAuthorization(request);

                            Execute(request, cancellationToken);
                        }
                        catch (Exception)
                        {
                            // 5th try, source & dest encoded

                            try
                            {
                                destination = adaptedTargetParentId + HttpUtils.UrlEncode(fileName2);

                                HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                            catch (Exception)
                            {
                                // finally try with url encoded source & completely url encoded destination

                                destination = HttpUtils.UrlEncode(adaptedTargetParentId + fileName2);

                                // Final combination. An exception here propagates to the caller.
                                HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collections move with the same MOVE request, so this delegates to MoveFile.
        /// </summary>
        public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            MoveFile(id, targetParentId, cancellationToken);
        }

        /// <summary>
        /// Renames by issuing MOVE to a sibling path: the parent of the raw id plus the new name,
        /// tried with the same six spellings as MoveFile. For example, id "/docs/old.txt" with name
        /// "new.txt" gives parent "/docs/" and destination HostWithPort + "/docs/new.txt".
        /// </summary>
        public override void RenameFile(string id, string name, CancellationToken cancellationToken)
        {
            string adaptedId = adaptUrlOnTrailingSlashExtension(id);

            string destination2 = adaptUrlOnTrailingSlashExtension(getParentId(id));

            // Guarantees the joining slash even when the adapted parent is only HostWithPort, as
            // happens for an id that contains no slash and so has an empty parent.
            if (!destination2.EndsWith("/"))
                destination2 += "/";

            string destination = destination2 + name;

            // default try - neither dest nor source encoded

            try
            {
                HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                request.AddHeader("Destination", destination);

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try, url encoded destination

                try
                {
                    // Only the new name is encoded. The parent URL stays literal.
                    destination = destination2 + HttpUtils.UrlEncode(name);

                    HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                    request.AddHeader("Destination", destination);

                    Authenticator.AddAuthorization(request);

                    Execute(request, cancellationToken);
                }
                catch (Exception)
                {
                    // 3rd try, completely url encoded destination

                    try
                    {
                        // The full destination URL is encoded, host prefix included.
                        destination = HttpUtils.UrlEncode(destination2 + name);

                        HttpRequest request = new HttpRequest(HttpMethod.MOVE, adaptedId);

                        request.AddHeader("Destination", destination);

                        Authenticator.AddAuthorization(request);

                        Execute(request, cancellationToken);
                    }
                    catch (Exception)
                    {
                        // 4th try, url encoded source

                        try
                        {
                            // The destination is reset to raw after earlier attempts overwrote it,
                            // and the source is encoded from here on.
                            destination = destination2 + name;

                            HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                            request.AddHeader("Destination", destination);

                            Authenticator.AddAuthorization(request);

                            Execute(request, cancellationToken);
                        }
                        catch (Exception)
                        {
                            // 5th try, source & dest encoded

                            try
                            {
                                destination = destination2 + HttpUtils.UrlEncode(name);

                                HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                            catch (Exception)
                            {
                                // 6th try, url encoded source & completely url encoded destination

                                destination = HttpUtils.UrlEncode(destination2 + name);

                                // Last attempt, not wrapped in a catch, so its exception reaches
                                // the caller.
                                HttpRequest request = new HttpRequest(HttpMethod.MOVE, HttpUtils.UrlEncode(adaptedId));

                                request.AddHeader("Destination", destination);

                                Authenticator.AddAuthorization(request);

                                Execute(request, cancellationToken);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A directory rename is the same MOVE as a file rename, so this delegates to RenameFile.
        /// </summary>
        public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
        {
            RenameFile(id, name, cancellationToken);
        }

        /// <summary>
        /// Sends DELETE to the adapted id and, after any exception, retries once with the whole URL
        /// encoded. The retry's exception propagates. DeleteDirectory reuses this, since a WebDAV
        /// DELETE on a collection is the same request.
        /// </summary>
        public override void DeleteFile(string id, CancellationToken cancellationToken)
        {
            string adaptedId = adaptUrlOnTrailingSlashExtension(id);

            // default try - id not encoded

            try
            {
                HttpRequest request = new HttpRequest(HttpMethod.DELETE, adaptedId);

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try, url encoded id

                HttpRequest request = new HttpRequest(HttpMethod.DELETE, HttpUtils.UrlEncode(adaptedId));

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
        }

        public override void DeleteDirectory(string id, CancellationToken cancellationToken)
        {
            // Delegates because the DELETE request for a collection is built exactly as for a
            // file.
            DeleteFile(id, cancellationToken);
        }

        /// <summary>
        /// Creates a collection with MKCOL at parent plus name, trying three spellings as Upload
        /// does. Returns the URL of the attempt that succeeded, so the returned id carries the
        /// HostWithPort prefix and may be in encoded form. If all three attempts fail, the third
        /// exception propagates and nothing is returned.
        /// </summary>
        public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
        {
            // make parent a directory by adding a trailing slash
            string parentId2 = parentId;

            // The slash is added before adapting, so "/docs" with name "new" gives HostWithPort +
            // "/docs/new".
            if (!parentId2.EndsWith("/"))
                parentId2 += "/";

            parentId2 = adaptUrlOnTrailingSlashExtension(parentId2);

            string destination = parentId2 + name;

            // create default request

            try
            {
                HttpRequest request = new HttpRequest(HttpMethod.MKCOL, destination);

                Authenticator.AddAuthorization(request);

                Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try, url encoded destination

                try
                {
                    // Only the folder name is encoded.
                    destination = parentId2 + HttpUtils.UrlEncode(name);

                    HttpRequest request = new HttpRequest(HttpMethod.MKCOL, destination);

                    Authenticator.AddAuthorization(request);

                    Execute(request, cancellationToken);
                }
                catch (Exception)
                {
                    // 3rd try, completely url encoded destination

                    destination = HttpUtils.UrlEncode(parentId2 + name);

                    // The whole URL is encoded, and this attempt is not caught.
                    HttpRequest request = new HttpRequest(HttpMethod.MKCOL, destination);

                    Authenticator.AddAuthorization(request);

                    Execute(request, cancellationToken);
                }
            }

            // An attempt that throws never reaches this line, so destination holds the spelling
            // the server accepted.
            return destination;
        }

        /// <summary>
        /// Replaces only the first occurrence of oldValue, unlike string.Replace. For example,
        /// replaceFirst("/a/b/a", "/a", "") gives "/b/a". When there is no match the input comes
        /// back unchanged. An empty oldValue matches at index 0, so newValue is simply prepended.
        /// </summary>
        internal static string replaceFirst(string input, string oldValue, string newValue)
        {
            int firstMatch = input.IndexOf(oldValue);

            if (firstMatch < 0)
                return input;

            return input.Substring(0, firstMatch) + newValue + input.Substring(firstMatch + oldValue.Length);
        }

        /// <summary>
        /// Lists the direct children of parentId with a Depth 1 allprop PROPFIND, retrying once
        /// with the whole URL encoded. The reply contains the queried collection itself, so entries
        /// equal to parentId in any of several spellings are skipped. The rest become
        /// StorageEntryInfo records with parentId as parent and the raw href as id.
        /// </summary>
        public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
        {
            // preapre parent id to query

            string adaptedParentId = adaptUrlOnTrailingSlashExtension(parentId);

            // query

            HttpResponse response;

            try
            {
                // default try

                HttpRequest request = new HttpRequest(HttpMethod.PROPFIND, adaptedParentId);

                // The body asks for every property in the DAV: namespace, so names, sizes, dates
                // and type hints arrive in one reply.
                request.Content = new StringContent(
                                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                        "<propfind xmlns=\"DAV:\">" +
                                        "<allprop/>" +
                                        "</propfind>");

                // Depth 1 returns the collection and its direct members only, not deeper
                // descendants.
                request.AddHeader("Depth", "1");

                Authenticator.AddAuthorization(request);

                response = Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // 2nd try with url encoded id

                HttpRequest request = new HttpRequest(HttpMethod.PROPFIND, HttpUtils.UrlEncode(adaptedParentId));

                request.Content = new StringContent(
                                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                        "<propfind xmlns=\"DAV:\">" +
                                        "<allprop/>" +
                                        "</propfind>");

                request.AddHeader("Depth", "1");

                Authenticator.AddAuthorization(request);

                response = Execute(request, cancellationToken);
            }

            // parse XML response

            String responseString = ((StringContent)response.Content).ContentString;

            // Cancellation is checked once the network call returns and before the XML is parsed.
            cancellationToken.ThrowIfCancellationRequested();

            Multistatus multistatus = XmlSerialization.Deserialize<Multistatus>(responseString);

            // prepare host names

            string baseUrl_1 = null;

            string baseUrl_2 = null;

            {
                try
                {
                    // Builds two prefixes from HostWithPort for stripping hrefs: the absolute URI
                    // form and just its path. For example, a base with path "/dav" gives baseUrl_2
                    // "/dav", and baseUrl_1 the full URL.
                    Uri baseUri = new UriBuilder(HostWithPort).Uri;

                    baseUrl_1 = baseUri.AbsoluteUri;

                    baseUrl_2 = baseUri.AbsolutePath;

                    // avoid naming a file or folder "/"

                    if (baseUrl_1.Equals("/") || baseUrl_2.Equals("/"))
                    {
                        // When the base has no path, AbsolutePath is "/". Stripping "/" with
                        // replaceFirst would remove the leading slash of every href, turning
                        // "/docs/" into "docs/", so both prefixes are disabled and only raw
                        // comparisons remain. A UriBuilder failure also leaves both null.
                        baseUrl_1 = null;

                        baseUrl_2 = null;
                    }
                }
                catch (Exception)
                {

                }
            }

            // build up storage info structures

            List<StorageEntryInfo> statusList = new List<StorageEntryInfo>();

            foreach (Response r in multistatus.Responses)
            {
                // Checked per entry so that long listings can be abandoned part-way.
                cancellationToken.ThrowIfCancellationRequested();

                // skip parent

                if (r.Href.Equals(parentId) || (r.Href + "/").Equals(parentId) || r.Href.Equals(HostWithPort + RootId) || r.Href.Equals(HostNoPort + RootId))
                {
                    // The parent entry matches when the href equals parentId, with or without a
                    // trailing slash, or when it is the server root in either host form. For
                    // example, parentId "/docs/" skips the href "/docs".
                    continue;
                }

                // clean up base url and parent id

                if (baseUrl_1 != null && 
                    (
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(parentId) ||
                        (replaceFirst(r.Href, baseUrl_1, string.Empty) + "/").Equals(parentId) ||
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(HostWithPort + RootId) ||
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(HostNoPort + RootId)
                    )
                   )
                {
                    // The same parent test after removing the absolute base prefix, for servers
                    // that return absolute hrefs.
                    continue;
                }

                // The same test after removing the base path, for servers whose hrefs include it.
                // For example, with base path "/dav", href "/dav/docs/" and parentId "/docs/", the
                // entry is skipped.
                if (baseUrl_2 != null &&
                    (
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(parentId) ||
                        (replaceFirst(r.Href, baseUrl_2, string.Empty) + "/").Equals(parentId) ||
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(HostWithPort + RootId) ||
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(HostNoPort + RootId)
                    )
                   )
                {
                    continue;
                }

                string recordId = r.Href;

                if (baseUrl_1 != null)
                    recordId = replaceFirst(recordId, baseUrl_1, string.Empty);

                if (baseUrl_2 != null)
                    recordId = replaceFirst(recordId, baseUrl_2, string.Empty);

                // The default name is the last component of the decoded href, so "/docs/sub/"
                // gives "sub". A non-empty DisplayName below replaces it.
                string recordName = getLastSignificantPathComponent(HttpUtils.UrlDecode(r.Href));

                // Without properties, the size stays 0 and all three times keep DateTime's default
                // value.
                long recordSize = 0;
                DateTime creationTime = new DateTime();
                DateTime lastWriteTime = new DateTime();
                DateTime lastAccessTime = new DateTime();

                // The property block is entered only when both PropStat and Prop are present.
                // Inside it, a ContentLength that fails TryParse leaves size 0, because TryParse
                // writes 0 on failure.
                if (r.PropStat != null && r.PropStat.Prop != null)
                {
                    // name

                    if (!string.IsNullOrEmpty(r.PropStat.Prop.DisplayName))
                        recordName = r.PropStat.Prop.DisplayName;

                    // size

                    if (!string.IsNullOrEmpty(r.PropStat.Prop.ContentLength))
                        long.TryParse(r.PropStat.Prop.ContentLength, out recordSize);

                    // creation

                    if (r.PropStat.Prop.CreationDate != null)
                    {
                        // The DAV creation date is preferred. The Win32 value is consulted only
                        // when CreationDate is null, so an unparsable CreationDate leaves the
                        // default time without trying the Win32 value. Only FormatException is
                        // swallowed.
                        try
                        {
                            creationTime = DateTimeHelper.SafeParse(r.PropStat.Prop.CreationDate);
                        }
                        catch (FormatException)
                        {
                        }
                    }
                    else if (r.PropStat.Prop.Win32CreationTime != null)
                    {
                        try
                        {
                            creationTime = DateTimeHelper.SafeParse(r.PropStat.Prop.Win32CreationTime);
                        }
                        catch (FormatException)
                        {
                        }
                    }

                    // modify

                    if (r.PropStat.Prop.LastModified != null)
                    {
                        // The modification time follows the same rule: LastModified wins whenever
                        // it is present, and Win32LastModifiedTime is only a fallback for a null
                        // value.
                        try
                        {
                            lastWriteTime = DateTimeHelper.SafeParse(r.PropStat.Prop.LastModified);
                        }
                        catch (FormatException)
                        {
                        }
                    }
                    else if (r.PropStat.Prop.Win32LastModifiedTime != null)
                    {
                        try
                        {
                            lastWriteTime = DateTimeHelper.SafeParse(r.PropStat.Prop.Win32LastModifiedTime);
                        }
                        catch (FormatException)
                        {
                        }
                    }

                    // access

                    if (r.PropStat.Prop.Win32LastAccessTime != null)
                    {
                        // The access time comes only from the Win32 property, and it keeps the
                        // default value when that property is absent or unparsable.
                        try
                        {
                            lastAccessTime = DateTimeHelper.SafeParse(r.PropStat.Prop.Win32LastAccessTime);
                        }
                        catch (FormatException)
                        {
                        }
                    }
                }

                // get flags

                bool isDirectory = testIfIsDirectory(r);

                // Only the Directory bit is ever set. Files get no attribute bits.
                FileAttributes flags = (isDirectory ? FileAttributes.Directory : 0);

                // create record

                statusList.Add(
                    new StorageEntryInfo(parentId, r.Href, recordName, recordSize, creationTime, lastAccessTime, lastWriteTime, isDirectory, flags)
                    );
            }

            // final

            return statusList;
        }

        /// <summary>
        /// The cast relies on Authenticator being the AbstractWebDAVStorageAuthenticator passed to
        /// the constructor. The username serves as both display name and id.
        /// </summary>
        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            return new StorageAccountInfo()
            {
                // for storage provider accounts we use the username as display name and id

                DisplayName = ((AbstractWebDAVStorageAuthenticator)Authenticator).Username,
                Id = ((AbstractWebDAVStorageAuthenticator)Authenticator).Username
            };
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Runs a Depth 0 PROPFIND on one resource, with no encoded retry, unlike the listing.
        /// Returns the first response entry, or null when the multistatus has none. Errors from
        /// Execute propagate, and the callers above catch only ResourceNotFoundException.
        /// </summary>
        private Response getResourceProperties(string resourceId, CancellationToken cancellationToken)
        {
            string resourceId2 = adaptUrlOnTrailingSlashExtension(resourceId);

            HttpRequest request = new HttpRequest(HttpMethod.PROPFIND, resourceId2);

            request.Content = new StringContent(
                                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                    "<propfind xmlns=\"DAV:\">" +
                                    "<allprop/>" +
                                    "</propfind>");

            // Depth 0 limits the reply to the resource itself, without its members.
            request.AddHeader("Depth", "0");

            Authenticator.AddAuthorization(request);

            HttpResponse response = Execute(request, cancellationToken);

            // parse XML response

            String responseString = ((StringContent)response.Content).ContentString;

            Multistatus multistatus = XmlSerialization.Deserialize<Multistatus>(responseString);

            // The first entry is taken to be the requested resource, since Depth 0 asks for
            // nothing else.
            Response r = (multistatus.Responses == null || multistatus.Responses.Count == 0 ? null : multistatus.Responses[0]);

            return r;
        }

        /// <summary>
        /// Rebuilds a directory under targetParentId. It creates a new folder with the same last
        /// path component, lists the source's direct children, and copies each child into the new
        /// folder. Subdirectories go through CopyDirectory, which is a single server-side COPY, so
        /// this method itself descends only one level. Children are addressed by their raw href.
        /// </summary>
        internal void copyRecursive(String id, String targetParentId, CancellationToken cancellationToken)
        {
            string adaptedId = adaptUrlOnTrailingSlashExtension(id);

            string newName = getLastSignificantPathComponent(adaptedId);

            // The folder is created first. Its returned URL, in whichever spelling MKCOL accepted,
            // is the target parent for every child copy.
            string newFolderId = CreateDirectory(targetParentId, newName, cancellationToken);

            // query

            HttpRequest request = new HttpRequest(HttpMethod.PROPFIND, adaptedId);

            String contentString =
                                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                    "<propfind xmlns=\"DAV:\">" +
                                    "<allprop/>" +
                                    "</propfind>";

            request.Content = new StringContent(contentString);

            request.AddHeader("Depth", "1");

            // The first request is authorized before it runs. The catch builds and authorizes a
            // new request instead of reusing it.
            Authenticator.AddAuthorization(request);

            HttpResponse response;

            try
            {
                response = Execute(request, cancellationToken);
            }
            catch (Exception)
            {
                // second try with url encoded id

                request = new HttpRequest(HttpMethod.PROPFIND, HttpUtils.UrlEncode(adaptedId));

                request.Content = new StringContent(contentString);

                request.AddHeader("Depth", "1");

                Authenticator.AddAuthorization(request);

                response = Execute(request, cancellationToken);
            }

            // parse XML response

            String responseString = ((StringContent)response.Content).ContentString;

            // Cancellation is checked after the listing returns and again for each child below.
            cancellationToken.ThrowIfCancellationRequested();

            Multistatus multistatus = XmlSerialization.Deserialize<Multistatus>(responseString);

            // prepare host names

            string baseUrl_1 = null;

            string baseUrl_2 = null;

            {
                try
                {
                    // Same two stripping prefixes as in GetChildrenInfo, with both disabled when
                    // either is "/".
                    Uri baseUri = new UriBuilder(HostWithPort).Uri;

                    baseUrl_1 = baseUri.AbsoluteUri;

                    baseUrl_2 = baseUri.AbsolutePath;

                    // avoid naming a file or folder "/"

                    if (baseUrl_1.Equals("/") || baseUrl_2.Equals("/"))
                    {
                        baseUrl_1 = null;

                        baseUrl_2 = null;
                    }
                }
                catch (Exception)
                {

                }
            }

            // build up storage info structures

            foreach (Response r in multistatus.Responses)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // skip parent

                if (r.Href.Equals(id) || (r.Href + "/").Equals(id) || r.Href.Equals(HostWithPort + RootId) || r.Href.Equals(HostNoPort + RootId))
                {
                    // The source directory's own entry is compared against id here rather than
                    // parentId, so the folder is not copied into its own copy.
                    continue;
                }

                // clean up base url and parent id

                if (baseUrl_1 != null &&
                    (
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(id) ||
                        (replaceFirst(r.Href, baseUrl_1, string.Empty) + "/").Equals(id) ||
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(HostWithPort + RootId) ||
                        replaceFirst(r.Href, baseUrl_1, string.Empty).Equals(HostNoPort + RootId)
                    )
                )
                {
                    // The same self-entry test after removing the absolute base prefix from the
                    // href.
                    continue;
                }

                if (baseUrl_2 != null &&
                    (
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(id) ||
                        (replaceFirst(r.Href, baseUrl_2, string.Empty) + "/").Equals(id) ||
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(HostWithPort + RootId) ||
                        replaceFirst(r.Href, baseUrl_2, string.Empty).Equals(HostNoPort + RootId)
                    )
                )
                {
                    // The same self-entry test after removing the base path from the href.
                    continue;
                }

                // detect directory or file

                bool isDirectory = testIfIsDirectory(r);

                // Each child is classified so that folders are copied as collections and files as
                // single resources, both into newFolderId.
                if (isDirectory)
                    CopyDirectory(r.Href, newFolderId, cancellationToken);
                else
                    CopyFile(r.Href, newFolderId, cancellationToken);
            }
        }

        /// <summary>
        /// Checks type hints in order: IsFolder "t", IsCollection "1" or "true", a ContentType of
        /// "httpd/unix-directory" or "application/x-directory", then a resourcetype collection. The
        /// first hit returns true. All comparisons are exact and case-sensitive. Without
        /// properties, or when none match, the result falls back to the href ending in "/", so an
        /// entry with no properties and href "/docs/" counts as a directory.
        /// </summary>
        internal bool testIfIsDirectory(Response r)
        {
            if (r.PropStat != null && r.PropStat.Prop != null)
            {
                string isFolder = r.PropStat.Prop.IsFolder;

                string isCollection = r.PropStat.Prop.IsCollection;

                if ("t".Equals(isFolder))
                    return true;

                if ("1".Equals(isCollection) || "true".Equals(isCollection))
                    return true;

                if (r.PropStat.Prop.ContentType != null)
                {
                    foreach (string ocType in r.PropStat.Prop.ContentType)
                    {
                        if ("httpd/unix-directory".Equals(ocType) || "application/x-directory".Equals(ocType))
                            return true;
                    }
                }

                // A non-null Collection under ResourceType is enough, whatever its content.
                if (r.PropStat.Prop.ResourceType != null && r.PropStat.Prop.ResourceType.Collection != null)
                    return true;
            }

            // A null href counts as a file.
            return (r.Href != null && r.Href.EndsWith("/"));
        }

        //cull out the hostname for writing an URI
        internal string adaptUrlOnTrailingSlashExtension(String href)
        {
            {
                if (href.StartsWith(HostWithPort))
                {
                    href = href.Replace(HostWithPort, string.Empty);
                }
                else if (href.StartsWith(HostNoPort))
                {
                    href = href.Replace(HostNoPort, string.Empty);
                }
                else
                {
                    // port wildcard works
                    try
                    {
                        // The rebuilt forms drop any base path and keep the port only in the
                        // second. This handles hrefs that carry the server name but not the
                        // configured path. If parsing fails, the catch leaves href as given.
                        Uri baseUri = new Uri(HostNoPort);

                        string hostNoPort = baseUri.Scheme + "://" + baseUri.Host;

                        baseUri = new Uri(HostWithPort);

                        string hostWithPort = baseUri.Scheme + "://" + baseUri.Host + ":" + baseUri.Port;

                        if (href.StartsWith(hostNoPort))
                        {
                            href = href.Replace(hostNoPort, string.Empty);
                        }
                        else if (href.StartsWith(hostWithPort))
                        {
                            href = href.Replace(hostWithPort, string.Empty);
                        }
                        else if ((hostNoPort + href).StartsWith(HostNoPort))
                        {
                            // A path-only href that already contains the base path is reduced so
                            // the path is not doubled. For example, with base path "/dav", the
                            // href "/dav/x" reduces to "/x", and the result HostWithPort + "/x"
                            // contains "/dav/x" once. Without a base path, this step leaves href
                            // unchanged.
                            href = ((hostNoPort + href).Replace(HostNoPort, string.Empty));
                        }
                        else if ((hostWithPort + href).StartsWith(HostWithPort))
                        {
                            // The same reduction using the port form of the host.
                            href = ((hostWithPort + href).Replace(HostWithPort, string.Empty));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // build up correct URL

            string result = (HostWithPort + href);

            // final

            return result;
        }

        /// <summary>
        /// Ignores trailing slashes and returns the text after the last remaining slash.
        /// "/docs/sub/" gives "sub", "a.txt" gives "a.txt" (no slash, so the whole string), and "/"
        /// or "" gives "/".
        /// </summary>
        internal string getLastSignificantPathComponent(String path)
        {
            while (path.Length > 0 && path.EndsWith("/"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            // When there is no slash, LastIndexOf returns -1, so the substring starts at 0 and the
            // whole path is returned.
            string result = (path.Length == 0 ? "/" : path.Substring(path.LastIndexOf("/") + 1));

            return result;
        }

        /// <summary>
        /// Ignores trailing slashes and keeps everything up to and including the last remaining
        /// slash. "/docs/a.txt" and "/docs/sub/" both give "/docs/", "/a" gives "/", "/" gives "/",
        /// and a name without any slash gives "".
        /// </summary>
        private string getParentId(String path)
        {
            while (path.Length > 0 && path.EndsWith("/"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            string result = (path.Length == 0 ? "/" : path.Substring(0, path.LastIndexOf("/") + 1));

            return result;
        }

        #endregion
    }
}
