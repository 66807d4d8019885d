/*
 * Builds a KeyServerGroup from a dynamic server result. The group's type must be partner or
 * normal, or an exception is thrown. The key fields and the membership flag are read inside a try
 * block, so a result that lacks them still gives a group. Partner groups then take a name, and
 * normal groups take a hash.
 */
using Rentevia.Common.Localization;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Rentevia.Core.IaaS;
using Rentevia.Core.KeyServer.OperationParameters;
using Rentevia.Core.Translations;
using Rentevia.Core.Extensions;
using Rentevia.Core.IKeyServer;
using Rentevia.Common.ExceptionHandling;
using Rentevia.Common.Tracing;
using Rentevia.Core.IaaS.Operations;
using Rentevia.Core.IaaS.Operations.OperationParameters.Http;
using Rentevia.Core.IaaS.OperationParameters;
using Rentevia.Core.KeyServer.Operations;
using Rentevia.Core.KeyServer.Operations.OperationParameters;
using Rentevia.Core.KeyServer.Operations.OperationParameters.PartnerGroup;
using Rentevia.Core.Utilities;
using Rentevia.Core.Io.Operations;
using Rentevia.Core.Io.Operations.OperationParameters;
using Rentevia.Core.Synchronization;
using Rentevia.Core.Synchronization.OperationParameters.Io;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
		private KeyServerGroup ParseKeyServerGroup(dynamic result, bool IsOwnedByCurrentKeyHolder)
		{
			var Group = new KeyServerGroup();
		
			// These reads are outside the try block, so a result missing public_key, type or id
			// throws to the caller.
			string publicKeyString = result.public_key;
			string type = result.type;
			string id = result.id;

			Group.IsOwnedByCurrentKeyHolder = IsOwnedByCurrentKeyHolder;

			if (type != GroupConstants.Partner && type != GroupConstants.Normal)
			{
				throw new Exception(Core.TKeyHolder.Common.group_type_unsupported);
			}

			Group.PublicKeyString = publicKeyString;
			Group.Id = id;
			Group.Type = type;

			// A member missing from the dynamic result raises RuntimeBinderException. Any fields
			// assigned before that member stay set, and the group is still returned.
			try
			{
				string encryptedAesKeyString = result.encrypted_aes_key;
				string encryptedPrivateKeyString = result.encrypted_private_key;

				Group.EncryptedAesKeyString = encryptedAesKeyString;
				Group.EncryptedPrivateKeyString = encryptedPrivateKeyString;
				// For example, max_num 0 gives false and max_num 3 gives true.
				Group.HasGroupMemberships = result.storages.max_num > 0;
			}
			catch (RuntimeBinderException e)
			{
				TraceConfig.Default.TraceWarning(e);
				// A result without storage details is treated as having no group memberships.
				Group.HasGroupMemberships = false;
			}

			if (type == GroupConstants.Partner)
			{
				Group.Name = result.company_name;
			}
			else
			{
				Group.Hash = result.hash;
			}

			return Group;
		}
    }
}
