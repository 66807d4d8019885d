/*
 * Builds a KeyServerUser from a dynamically typed key server response. Identity fields are copied
 * first, then organization and policies are parsed in their own try blocks, so a
 * RuntimeBinderException there is only traced as a warning. When parseFullUser is set, status
 * flags and encrypted key material are also read, and a failure leaves the user partly filled
 * instead of failing the whole parse.
 */
using Rentevia.Common.Tracing;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IRestClient;
using Rentevia.Resources;
using Microsoft.CSharp.RuntimeBinder;
using RestSharp;
using System;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : Rentevia.Core.IKeyServer.AbstractKeyServer
    {
		private KeyServerUser ParseKeyServerUser(dynamic result, Boolean parseFullUser)
        {
            var user = new KeyServerUser();
            // These reads sit outside any try, so a RuntimeBinderException from them reaches the
            // caller instead of being traced.
            var accountType = result.customer_type;
            var publicKeyString = result.public_key;
            var userId = result.user_id;
            var firstname = result.first_name;
            var lastname = result.last_name;
            var email = result.email;
            user.AccountType = accountType;
            user.PublicKeyString = publicKeyString;
            user.Id = userId;
            user.Firstname = firstname;
            user.Lastname = lastname;
            user.Email = email;

            try
            {
                user.Organization = this.ParseKeyServerOrganization(result.organization, false);
            }
            catch (RuntimeBinderException e)
            {
                TraceConfig.Default.TraceWarning(e);
            }

            try
            {
                user.Policies = KeyServerPolicy.ParsePolicy(result.policies);
            }
            catch (RuntimeBinderException e)
            {
                TraceConfig.Default.TraceWarning(e);
            }

            //full user
            if (parseFullUser)
            {
                try
                {
                    // The typed locals force the conversions here, so a failing flag jumps to the
                    // catch before any of the three is assigned to the user.
                    Boolean verified = result.verified;
                    Boolean passwordExpired = result.passwordExpired;
                    Boolean keyExpired = result.keyExpired;
                    

                    user.Verified = verified;
                    user.PasswordExpired = passwordExpired;
                    user.KeyExpired = keyExpired;

                    user.HasGroupMemberships = result.groupMemberships.Count > 0;
                }
                catch (RuntimeBinderException e)
                {
                    TraceConfig.Default.TraceWarning(e);
                    // This also runs when only the groupMemberships read fails, and then the three
                    // flags are already set.
                    user.HasGroupMemberships = false;
                }

                try
                {
                    string salt = result.salt;
                    string encryptedPrivateKey = result.encrypted_private_key;
                    string encryptedAesKey = result.encrypted_aes_key;
                    // Read as nullable so a missing kdf_iterations leaves the iteration count unset
                    // without skipping the rest of the key material.
                    int? kdfIterations = result.kdf_iterations;

                    // Key material is stored only when all three strings are present, so the user
                    // holds either the whole set or none of it.
                    if (salt == null || encryptedPrivateKey == null || encryptedAesKey == null)
                    {
                        return user;
                    }

                    user.SaltString = salt;
                    user.EncryptedPrivateKeyString = encryptedPrivateKey;
                    user.EncryptedAesKeyString = encryptedAesKey;
                    if (kdfIterations.HasValue)
                    {
                        user.KdfIterations = kdfIterations.Value;
                    }

                    // This has no null check, so a null encryptedOrganizationKey is stored as
                    // null.
                    user.EncryptedOrganizationKeyString = result.encryptedOrganizationKey;

                    return user;
                }
                catch (RuntimeBinderException e)
                {
                    TraceConfig.Default.TraceWarning(e);
                    // If the encryptedOrganizationKey read fails, the salt and key strings
                    // assigned above remain on the returned user.
                    return user;
                }
            }
            else
            {
                // A partial parse stops after organization and policies and leaves the flags and
                // key fields at their defaults.
                return user;
            }
        }
    }
}
