/*
 * Defines the exceptions thrown for failed API calls, nearly all rooted in ApiException so that
 * callers can catch one base type. Most subclasses carry no state and override Message to return a
 * fixed text from the Error resource class, looked up each time Message is read, so nothing passed
 * at the throw site changes it. Others keep the raw response body or request details in properties
 * for the catcher to inspect, and BadRequestException also parses that body into a map from error
 * key to display text. The not-found types share ResourceNotFoundException, so one catch clause
 * covers all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Declares no members, so its own Message is the default one from Exception; subclasses that
    /// need readable text override Message.
    /// </summary>
    public class ApiException : Exception
    {
    }

    public class GroupJoinException : ApiException
    {
        public override string Message
        {
            get { return Error.GroupJoinNotAllowed; }
        }
    }

    public class InternalServerException : ApiException
    {
        public override string Message
        {
            get { return Error.InternalServer; }
        }
    }

    public class UserAccountExpiredException : ApiException
    {
        public override string Message
        {
            get { return Error.UserAccountExpired; }
        }
    }

    /// <summary>
    /// Derives from SessionException rather than ApiException, so a catch of ApiException does not
    /// catch it, and it keeps the default Message. It carries the minimum password length and an
    /// untyped user object for the handler of the expired password.
    /// </summary>
    public class PasswordExpiredException : SessionException
    {
        public int PasswordLengthMin { get; set; }
        public object UserObject { get; set; }
        public PasswordExpiredException(int passwordLengthMin, object userObject)
        {
            PasswordLengthMin = passwordLengthMin;
            UserObject = userObject;
        }
    }

    public class RememberPassNotAllowedException : ApiException
    {
        public override string Message
        {
            get { return Error.PasswordStoreNotAllowed; }
        }
    }

    public class InvalidGrantException : ApiException
    {
        public override string Message
        {
            get { return Error.InvalidGrant; }
        }
    }

    public class InvalidClientIdException : ApiException
    {
        public override string Message
        {
            get { return Error.InvalidClientId; }
        }
    }

    public class TooManyDevicesException : ApiException
    {
        public override string Message
        {
            get { return Error.TooManyDevicesException; }
        }
    }

    public class AccountNotVerifiedException : ApiException
    {
        public override string Message
        {
            get { return Error.AccountNotVerified; }
        }
    }

    public class RequestTimedOutException : ApiException
    {
        public override string Message
        {
            get { return Error.RequestTimedOut; }
        }
    }

    public class AuthRequiredException : ApiException
    {
        public override string Message
        {
            get { return Error.AuthRequired; }
        }
    }

    public class SslInvalidException : ApiException
    {
        public override string Message
        {
            get { return Error.SslInvalid; }
        }
    }

    /// <summary>
    /// Keeps the response body in Content but does not override Message, so the catcher reads
    /// Content for detail.
    /// </summary>
    public class ConflictException : ApiException
    {
        public string Content { get; set; }

        public ConflictException(string content)
        {
            this.Content = content;
        }
    }

    /// <summary>
    /// Both properties are filled once, in the constructor; Errors maps each error key to the text
    /// to display.
    /// </summary>
    public class BadRequestException : ApiException
    {
        public string Content { get; set; }
        public Dictionary<string, string> Errors { get; set; }

        public BadRequestException(string content)
        {
            this.Content = content;
            this.Errors = new Dictionary<string, string>();

            // The body is expected to be a JSON object whose errors member is a sequence of items
            // that each hold key and message. JToken.Parse throws on text that is not valid JSON,
            // and then this constructor throws instead of completing.
            dynamic body = JToken.Parse(content);
            IEnumerable errors = body.errors;
            foreach (dynamic error in errors)
            {
                var errorKey = (string)error.key;
                var errorMessage = (string)error.message;
                // A resource entry named after the key replaces the server's message, so known
                // keys show local text, while unknown keys keep the server's text because
                // GetString returns null. For example, an item with key A and message B gives
                // Errors[A] = B unless the resources have an entry A.
                var stringFromResources = Error.ResourceManager.GetString(errorKey);

                if (stringFromResources != null)
                {
                    errorMessage = stringFromResources;
                }

                // Dictionary.Add throws ArgumentException when two items share a key, so a body
                // with duplicate keys makes the constructor throw.
                this.Errors.Add(errorKey, errorMessage);
            }
        }
    }

    public class ServerNotAvailableException : ApiException
    {
        public override string Message
        {
            get { return Error.ServerNotAvailable; }
        }
    }

    public class RequestAbortedException : ApiException
    {
        public override string Message
        {
            get { return Error.RequestAborted; }
        }
    }

    /// <summary>
    /// Is a ConflictException, so a catch for conflicts also catches it; it takes no body and
    /// supplies its own Message.
    /// </summary>
    public class EmailAlreadyRegisteredException : ConflictException
    {
        public EmailAlreadyRegisteredException() : base("") { }

        public override string Message
        {
            get { return Error.EmailAlreadyRegistered; }
        }
    }

    /// <summary>
    /// Stores the request method, resource, status code and body for diagnosis, while Message stays
    /// the same generic text whatever they hold.
    /// </summary>
    public class UnknownServerException : ApiException
    {
        public string Method { get; set; }
        public string Resource { get; set; }
        public string StatusCode { get; set; }
        public string Content { get; set; }

        public UnknownServerException(string getName, string resource, string statusCode, string content)
        {
            this.Method = getName;
            this.Resource = resource;
            this.StatusCode = statusCode;
            this.Content = content;
        }

        public override string Message
        {
            get { return Error.UnkownServerError; }
        }
    }

    /// <summary>
    /// Has no members and keeps the default Exception message, so a catcher can tell it apart only
    /// by its type.
    /// </summary>
    public class ResourceNotModifedException : ApiException
    {

    }

    /// <summary>
    /// Keeps the content that could not be parsed; Message is the default one from Exception.
    /// </summary>
    public class JsonParseException : ApiException
    {
        public string Content { get; set; }

        public JsonParseException(string content)
        {
            this.Content = content;
        }
    }

    public class ResourceNotFoundException : ApiException
    {
        public override string Message
        {
            get { return Error.ResourceNotFound; }
        }
    }

    public class UserAlreadyInGroupException : ApiException
    {
        public string Email { get; set; }

        public UserAlreadyInGroupException(string email)
        {
            this.Email = email;
        }

        /// <summary>
        /// Email fills the argument of the resource format string each time Message is read.
        /// </summary>
        public override string Message
        {
            get { return string.Format(Error.Exception_UserAlreadyInGroup, this.Email); }
        }
    }

    /// <summary>
    /// This type and the not-found types after it replace the base type's text with a more specific
    /// one, yet still match a catch of ResourceNotFoundException.
    /// </summary>
    public class GroupMembershipNotFoundException : ResourceNotFoundException
    {
        public override string Message
        {
            get { return Error.GroupMembershipNotFound; }
        }
    }

    public class KeyHolderNotFoundException : ResourceNotFoundException
    {
        public override string Message
        {
            get { return Error.KeyholderNotFound; }
        }
    }

    public class UserNotFoundException : ResourceNotFoundException
    {
        public override string Message
        {
            get { return Error.UserNotFound; }
        }
    }

    public class OrganizationNotFoundException : ResourceNotFoundException
    {
        public override string Message
        {
            get { return Error.OrganizationNotFound; }
        }
    }

    public class GroupNotFoundException : ResourceNotFoundException
    {
        public override string Message
        {
            get { return Error.GroupNotFound; }
        }
    }
}
