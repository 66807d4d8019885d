/*
 * Turns a signed license text into licensee details, validity dates and a policy list, and
 * converts licenses to and from an encrypted base64 form for storage. Callers go through
 * CreateWithEncryptedRawLicense or CreateWithRawLicense, which build an instance and run Parse.
 * Parse checks the outer format and the RSA signature before it fills the dates, contact fields
 * and policies. AccountType and Policies then read those parsed values and fall back to local-user
 * rights or default policies once EndDate has passed. One static AES provider, built once, serves
 * both EncryptLicense and DecryptLicense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rentevia.Core.Models;
using Newtonsoft.Json.Linq;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;

namespace Rentevia.Core.KeyServer
{
    public class LocalKeyServerLicense
    {
        /// <summary>
        /// Public and settable, so replacing it changes how every later license is encrypted and
        /// decrypted.
        /// </summary>
        public static ISecAesCryptoServiceProvider Crypto;

        /// <summary>
        /// Runs once before the type is first used, building the provider from two fixed embedded
        /// byte values, so all instances and stored licenses share it.
        /// </summary>
        static LocalKeyServerLicense()
        {
            var secAesKey = Rentevia.Encryption.EncryptionService.Instance.GetAesKey(Convert.FromBase64String("IGwZw8hDaZghD7TrFMM+fJ=="));
            Crypto = Rentevia.Encryption.EncryptionService.Instance.GetAesCryptoProvider(secAesKey, Convert.FromBase64String("bTZwtFZzOPbjBpGvC0P8pz=="));
        }

        private readonly string _rawLicense;
        /// <summary>
        /// Stays null until Parse completes; Policies tests for null, and in AccountType a null
        /// list throws inside the try and ends in the local-user type.
        /// </summary>
        private List<KeyServerPolicy> _policies;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalKeyServerLicense"/> class.
        /// </summary>
        /// <param name="rawLicense">The raw license.</param>
        public LocalKeyServerLicense(string rawLicense)
        {
            // Stores the text only; no parsing or signature check happens, so an instance built
            // directly keeps default dates and a null policy list.
            this._rawLicense = rawLicense;
        }

        /// <summary>
        /// Creates a license instance based on an encrypted license.
        /// </summary>
        public static LocalKeyServerLicense CreateWithEncryptedRawLicense(string encryptedRawLicense)
        {
            // Null, empty or whitespace input yields null instead of an exception.
            if(string.IsNullOrWhiteSpace(encryptedRawLicense))
                return null;

            // Errors from base64 decoding or authenticated decryption propagate to the caller; the
            // trim keeps surrounding whitespace out of Parse.
            var rawLicense = DecryptLicense(encryptedRawLicense).Trim();

            return CreateWithRawLicense(rawLicense);
        }

        /// <summary>
        /// Parses the license and verfies its signature.
        /// </summary>
        /// <exception cref="Exception">The license is in an invalid format or the signature couldn't be verfiied.</exception>
        public static LocalKeyServerLicense CreateWithRawLicense(string rawLicense)
        {
            var license = new LocalKeyServerLicense(rawLicense);
            // Parse throws on a bad format or signature, so no half-filled instance is returned.
            license.Parse();

            return license;
        }

        #region Properties

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Email { get; set; }

        public string Licensee { get; set; }
        
        /// <summary>
        /// Derives the role from the guestReadOnly policy while the license is unexpired: "true"
        /// gives guest, "false" gives team member; a missing policy, an expired license or any
        /// exception gives local user. Example: with EndDate yesterday both checks are skipped and
        /// local user is returned.
        /// </summary>
        public string AccountType
        {
            get
            {
                try
                {
                    if(DateTime.Now < EndDate)
                    {
                        // Checked first, so if the list holds both a true and a false entry the
                        // guest type wins.
                        if(_policies.Any(s =>
                            s.Key == "guestReadOnly"
                            && s.Value == "true"))
                            return Account.AccountType_Guest;

                        if(_policies.Any(s =>
                            s.Key == "guestReadOnly"
                            && s.Value == "false"))
                            return Account.AccountType_TeamMember;
                    }
                }
                catch (Exception)
                {
                }
                return Account.AccountType_LocalUser;
            }
        }

        /// <summary>
        /// Returns the live parsed list only while parsed and unexpired; otherwise each call builds
        /// a new default list, so edits to it are not kept. Example: an expired license yields
        /// guestReadOnly false, teamMemberCreateGuestAccount false and maxDevices 0.
        /// </summary>
        public List<KeyServerPolicy> Policies
        {
            get
            {
                if (_policies != null && DateTime.Now < EndDate)
                    return _policies;

                return new List<KeyServerPolicy>()
                {
                    //default policies
                    new KeyServerPolicy("guestReadOnly", "false"),
                    new KeyServerPolicy("teamMemberCreateGuestAccount", "false"),
                    new KeyServerPolicy("maxDevices", "0")
                };
            }
        }

        /// <summary>
        /// Returns an encrypted version of the license that can be safely stored
        /// </summary>
        public string EncryptedLicense
        {
            get
            {
                // An instance built from empty or whitespace text yields null here.
                if (string.IsNullOrWhiteSpace(_rawLicense))
                    return null;
                return EncryptLicense(_rawLicense);
            }
        }

        #endregion

        #region Verification

        /// <summary>
        /// Decodes the armored license, checks algorithm and version, verifies the RSA signature
        /// over the inner data, then reads every field from that same verified data; bad base64,
        /// bad JSON or a failed check throws.
        /// </summary>
        private void Parse()
        {
            // Strips the license markers, trims, then strips the signature markers; line breaks
            // left between the sections are skipped by the base64 decoder, while any other stray
            // text makes it throw.
            var formattedLicense = _rawLicense.Replace("-----BEGIN RENTEVIA LICENSE-----", string.Empty)
                .Replace("-----END RENTEVIA LICENSE-----", string.Empty)
                .Trim()
                .Replace("-----BEGIN RENTEVIA LICENSE SIGNATURE-----", string.Empty)
                .Replace("-----END RENTEVIA LICENSE SIGNATURE-----", string.Empty);

            var rawLicenseBytes = Convert.FromBase64String(formattedLicense);
            var rawLicenseString = Encoding.UTF8.GetString(rawLicenseBytes, 0, rawLicenseBytes.Length);
            var rawLicenseJson = JToken.Parse(rawLicenseString);

            // Only alg "rsa" together with version 1 passes; anything else ends with an exception.
            if (rawLicenseJson["alg"].Value<string>() != "rsa" || rawLicenseJson["version"].Value<int>() != 1)
                throw new Exception("The license has an unknown version or is otherwise corrupted.");

            var signedData = rawLicenseJson["data"].Value<string>();
            var signature = rawLicenseJson["signature"].Value<string>();

            // The check runs over the decoded bytes of data, so the licensee, dates and policies
            // read below are exactly what was signed.
            if (!SignatureVerifier.VerifyRsaData(Convert.FromBase64String(signedData), Convert.FromBase64String(signature)))
                throw new Exception("The license signature is invalid.");

            // Decoded again for parsing; these bytes equal the ones just verified.
            var signedDataBytes = Convert.FromBase64String(signedData);
            var signedDataString = Encoding.UTF8.GetString(signedDataBytes, 0, signedDataBytes.Length);
            var signedDataJson = JToken.Parse(signedDataString);
            Licensee = signedDataJson["licensee"].Value<string>();
            Email = signedDataJson["email"].Value<string>();
            StartDate = signedDataJson["startDate"].Value<DateTime>();
            EndDate = signedDataJson["endDate"].Value<DateTime>();

            // parse policies
            this._policies = new List<KeyServerPolicy>();
            var jsonPolicies = signedDataJson["policies"];
            // Entries keep their signed order, and duplicate keys are not merged.
            foreach (var jsonPolicy in jsonPolicies)
            {
                var key = jsonPolicy["key"].ToObject<string>();
                var value = jsonPolicy["value"].ToObject<string>();
                this._policies.Add(new KeyServerPolicy(key, value));
            }
        }

        /// <summary>
        /// Encrypts with the shared provider's authenticated mode and returns base64 so the result
        /// can be stored as text; whitespace-only input gives null.
        /// </summary>
        public static string EncryptLicense(string rawLicense)
        {
            if (string.IsNullOrWhiteSpace(rawLicense))
                return null;
            var rawLicenseBytes = Encoding.UTF8.GetBytes(rawLicense);
            var encryptedLicenseBytes = Crypto.EncryptAuthenticated(rawLicenseBytes);
            return Convert.ToBase64String(encryptedLicenseBytes);
        }

        /// <summary>
        /// Inverse of EncryptLicense: base64-decode, decrypt with the shared provider, then read
        /// the bytes as UTF-8.
        /// </summary>
        public static string DecryptLicense(string encryptedRawLicense)
        {
            if (string.IsNullOrWhiteSpace(encryptedRawLicense))
                return null;
            var encryptedLicenseBytes = Convert.FromBase64String(encryptedRawLicense);
            var decryptedLicenseBytes = Crypto.DecryptAuthenticated(encryptedLicenseBytes);
            return Encoding.UTF8.GetString(decryptedLicenseBytes, 0, decryptedLicenseBytes.Length);
        }

        #endregion
    }
}
