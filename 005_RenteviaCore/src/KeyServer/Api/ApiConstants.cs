namespace Rentevia.Core.KeyServer.Api
{
    /// <summary>
    /// Names of the nested structures a request asks the key server to include.
    /// </summary>
    public static class Structure
    {
        public const string Users = "users";
        public const string Groups = "groups";
        public const string Options = "options";
    }

    public static class Query
    {
        public const string Options = "options";
    }

    public static class Result
    {
        public const string Type = "type";
    }

    public static class ApiHeaderKey
    {
        public const string ClientState = "X-Client-State";
        public const string ClientStateResponse = "X-Client-State";
        public const string UserAgent = "User-Agent";
    }

    public static class HttpHeaderKey
    {
        public const string Location = "Location";
        public const string Server = "Server";
    }

    /// <summary>
    /// Markers looked for in an error body before it is read as a key server error.
    /// </summary>
    public static class ApiError
    {
        public const string Unauthorized = "Unauthorized";
        public const string UnauthorizedDescription = "unauthorized";
        public const string WhisplyServiceUnavailable = "WhisplyServiceUnavailable";
        public const string WhisplyServiceUnavailableDescription = "whisply_service_unavailable";
        public const string CheckoutNotActiveProduct = "CheckoutNotActiveProduct";
        public const string CheckoutNotActiveProductDescription = "checkout_not_active_product";
    }

    public static class AuthorizeQuery
    {
        public const string ReponseType = "response_type";
        public const string CodeFlow = "code";
        public const string RedirectUri = "redirect_uri";
        public const string ClientId = "client_id";
    }

    public static class AuthorizeCallbackQuery
    {
        public const string Code = "code";
    }

    public static class RenteviaLocalization
    {
        public static class Errors
        {
            public const string InvalidResponse = "The key server sent an invalid response.";
        }
    }
}
