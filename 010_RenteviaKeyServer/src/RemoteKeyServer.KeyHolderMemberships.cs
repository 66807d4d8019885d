/*
 * Gets the memberships of a user or group key holder from the remote API and turns each raw item
 * into an IKeyServerMembership. Each membership's group organization is reused from the key holder
 * when the ids match. Otherwise it is fetched from the API for that item. Member reads and
 * conversion calls go through C# runtime binder call sites, so names are resolved at run time
 * against each item's actual type and against this instance's methods. Two helpers do the chained
 * property reads and the one- or two-argument invocations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.IKeyServer;
using Microsoft.CSharp.RuntimeBinder;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
        /// <summary>
        /// Returns an empty list when the key holder is neither an IKeyServerUser nor an
        /// IKeyServerGroup, since no lookup runs and the result stays null. The three flags are
        /// passed unchanged to the API lookup. setModifed also decides whether each group's Modfied
        /// value is copied from the raw item.
        /// </summary>
        public virtual async Task<List<IKeyServerMembership>> getAllMembershipsFromKeyHolder(IKeyServerGroupMemberKeyHolder keyHolder, CancellationToken cancellationToken, bool cacheResource = false, bool setModifed = false, bool prefercache = true)
        {
            dynamic lookupResult = null;
            if (keyHolder is IKeyServerUser)
            {
                lookupResult = await _api.GetGroupsMembershipsForUser(keyHolder.Id, cancellationToken, cacheResource, setModifed, prefercache);
            }
            // An object that implements both interfaces gets the group lookup, because this second
            // check overwrites the user result.
            if (keyHolder is IKeyServerGroup)
            {
                lookupResult = await _api.GetGroupsMembershipsForGroup(keyHolder.Id, cancellationToken, cacheResource, setModifed, prefercache);
            }

            List<IKeyServerMembership> memberships = new List<IKeyServerMembership>();
            if (lookupResult != null)
            {
                foreach (object currentItem in (IEnumerable)lookupResult)
                {
                    // Reads a three-step member chain off the raw item to get its organization id.
                    // The cast throws if the final value is not a string.
                    string organizationId = (string)(dynamic)GetMemberPath(currentItem,
                        ResourceStrings.ResolveString(1457007403),
                        ResourceStrings.ResolveString(1457007043),
                        ResourceStrings.ResolveString(1457007050));

                    IKeyServerMembership membership = (IKeyServerMembership)(dynamic)InvokeOwnMember(ResourceStrings.ResolveString(1457005373), currentItem);

                    // When the ids match, the key holder's organization object is reused and no
                    // network call is made. Any other id costs one API request per membership.
                    if (keyHolder.Organization.Id == organizationId)
                    {
                        membership.Group.Organization = keyHolder.Organization;
                    }
                    else
                    {
                        object organization = await _api.GetOrganization(organizationId, false, cancellationToken);
                        membership.Group.Organization = (IKeyServerOrganization)(dynamic)InvokeOwnMember(ResourceStrings.ResolveString(1457005463), organization, false);
                    }

                    if (setModifed)
                    {
                        membership.Group.Modfied = (bool)(dynamic)GetMemberPath(currentItem,
                            ResourceStrings.ResolveString(1457007403),
                            ResourceStrings.ResolveString(1457006430));
                    }

                    memberships.Add(membership);
                }
            }
            return memberships;
        }

        /// <summary>
        /// Walks memberNames left to right, reading each one as a member of the previous result, so
        /// names a and b give target.a.b. With no names it returns target. A member that does not
        /// exist throws a RuntimeBinderException.
        /// </summary>
        private static object GetMemberPath(object target, params string[] memberNames)
        {
            object current = target;
            foreach (string memberName in memberNames)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(RemoteKeyServer),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                current = site.Target(site, current);
            }
            return current;
        }

        /// <summary>
        /// Calls a method of this instance named memberName with one argument, choosing the
        /// overload by the argument's run-time type.
        /// </summary>
        private object InvokeOwnMember(string memberName, object argument)
        {
            CallSite<Func<CallSite, RemoteKeyServer, object, object>> site = CallSite<Func<CallSite, RemoteKeyServer, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.InvokeSimpleName, memberName, null, typeof(RemoteKeyServer),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                    }));
            return site.Target(site, this, argument);
        }

        /// <summary>
        /// Works like the one-argument form, but the bool is bound by its compile-time type and
        /// flagged as a constant.
        /// </summary>
        private object InvokeOwnMember(string memberName, object argument, bool flag)
        {
            CallSite<Func<CallSite, RemoteKeyServer, object, bool, object>> site = CallSite<Func<CallSite, RemoteKeyServer, object, bool, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.InvokeSimpleName, memberName, null, typeof(RemoteKeyServer),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                    }));
            return site.Target(site, this, argument, flag);
        }
    }
}
