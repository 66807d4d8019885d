/*
 * Turns dynamically typed key server results into organization and membership objects.
 * ParseKeyServerOrganization always reads the identity fields; when full is set it also reads key
 * material, the iteration count and users, each parsed by ParseKeyServerUser, and it ignores
 * binding failures. ParseGroupMembers builds one membership from a single record and, on a binding
 * failure, logs it and rethrows.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Rentevia.Core;
using Rentevia.Resources;
using System.Diagnostics.CodeAnalysis;
using Rentevia.Core.IKeyServer;
using Rentevia.Common.Exceptions;
using Rentevia.Common.Tracing;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Rentevia.Common.Extensions;
using Rentevia.KeyServer.AdminAPI;
using Rentevia.Core.Tools;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
        private KeyServerOrganization ParseKeyServerOrganization(dynamic result, bool full)
        {
            string OrganizationId = result.Organization_Id;
            string Name = result.Name;
            string Domain = result.Domain;

            var users = new List<IKeyServerUser>();
            // These defaults are what gets returned when full is false: empty strings, zero
            // iterations and an empty user list.
            string Salt = String.Empty;
            string EncryptedPrivateKeyString = String.Empty;
            string EncryptedAesKeyString = String.Empty;
            int kdfIterations = 0;

            if (full)
            {
                // Assignments run in order, so a binding failure partway through keeps the values
                // and users already read and leaves the rest at their defaults.
                try
                {
                    Salt = result.Salt;
                    EncryptedAesKeyString = result.EncryptedAesKeyString;
                    EncryptedPrivateKeyString = result.EncryptedPrivateKeyString;
                    kdfIterations = result.KdfIterations;

                    foreach (var user in result.KeyServerUser_Ids)
                    {
                        users.Add(ParseKeyServerUser(user, true));
                    }
                }
                catch (RuntimeBinderException) { }
            }

            return new KeyServerOrganization(OrganizationId, Name, Domain)
            {
                Users = users, 
                Salt = Salt, 
                KdfIterations = kdfIterations,
                EncryptedPrivateKeyString = EncryptedPrivateKeyString,
                EncryptedAesKeyString = EncryptedAesKeyString
            };
        }

        private KeyServerMembership ParseGroupMembers(string groupId, dynamic result)
        {
            // The scope wraps the whole parse, so the verbose trace of the inputs and any warning
            // belong to this logical operation.
            using (var scope = new TraceLogicalOperationScope(nameof(RemoteKeyServer), nameof(ParseGroupMembers)))
            {
                TraceConfig.Default.TraceVerbose("locals: {0} {1}", new object[] { groupId, result });

                try
                {
                    string OrganizationId = result.Organization_Id;
                    string UserId = result.KeyServerUser_Id;
                    string RoleId = result.Role_Id;
                    string WorkflowId = result.Workflow_Id;

                    return new KeyServerMembership(OrganizationId, UserId, groupId, RoleId, WorkflowId);
                }
                catch (RuntimeBinderException e)
                {
                    TraceConfig.Default.TraceWarning(e);
                    // Unlike organization parsing, a membership record that fails to bind is not
                    // replaced with defaults; the rethrow keeps the original stack.
                    throw;
                }
            }
        }
    }
}
