/*
 * Turns an armored, signed offline license text into a license object. The text loses its
 * BEGIN/END marker lines and is Base64-decoded into a JSON envelope. The envelope's type and
 * version are checked, and its inner license bytes are checked against its signature with
 * SignatureVerifier.VerifyRsaData. Only then are the licensee, email, date range and policies read
 * from that inner JSON.
 */
namespace Rentevia.KeyServer
{
    using Fenvivia.Common.Helpers;
    using Rentevia.Core.IKeyServer;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class FileKeyServerLicense : IFileKeyServerLicense
    {
        public string Licensee { get; set; }
        public string Email { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<IKeyServerPolicy> Policies { get; set; }

        public static FileKeyServerLicense ParseAndVerifyLicense(string license)
        {
            var cleaned = license.Replace("-----BEGIN SIGNED LICENSE-----", string.Empty).Replace("-----END SIGNED LICENSE-----", string.Empty).Trim();
            var registrationToken = JToken.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(cleaned)));

            // Only an envelope with type "Offline License" and version 1 gets past this check.
            if (registrationToken["type"].Value<string>() != "Offline License" || registrationToken["version"].Value<int>() != 1)
            {
                throw new Exception("Invalid license type");
            }

            var base64License = registrationToken["license"].Value<string>();
            var base64Signature = registrationToken["signature"].Value<string>();

            var licenseData = Convert.FromBase64String(base64License);
            var signatureData = Convert.FromBase64String(base64Signature);

            // The signature is checked over the decoded license bytes, not over the Base64 text,
            // so no license field is read before these bytes pass.
            if (SignatureVerifier.VerifyRsaData(licenseData, signatureData) == false)
            {
                throw new Exception("Invalid license signature");
            }

            // Decodes the same Base64 text a second time, so the JSON parsed here comes from the
            // same bytes that were verified as licenseData.
            var offlineLicense = JToken.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(base64License)));

            var kfslicense = new FileKeyServerLicense();
            kfslicense.Licensee = offlineLicense["licensee"].Value<string>();
            kfslicense.Email = offlineLicense["email"].Value<string>();
            kfslicense.StartDate = offlineLicense["startDate"].Value<DateTime>();
            kfslicense.EndDate = offlineLicense["endDate"].Value<DateTime>();
            // The token is passed as dynamic to match the parser's parameter; a missing "policies"
            // member reaches it as null and gives an empty list.
            dynamic policies = offlineLicense["policies"];
            kfslicense.Policies = KeyServerPolicy.ParseKeyServerPolicies(policies);
            return kfslicense;
        }
    }
}
