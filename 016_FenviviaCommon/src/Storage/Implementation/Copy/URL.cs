/*
 * Holds fixed endpoint addresses, as compile-time constants, for one hosted storage service's
 * token-based sign-in steps and its REST calls.
 */
using System;

namespace Fenvivia.Common.Storage.Implementation.Copy
{
    public static class URL
    {
        public const String RequestToken = @"https://api.copy.com/oauth/request";
        public const String Authorize = @"https://www.copy.com/applications/authorize";
        public const String AccessToken = @"https://api.copy.com/oauth/access";
        public const String RESTRoot = @"https://api.copy.com/rest";
    }
}
