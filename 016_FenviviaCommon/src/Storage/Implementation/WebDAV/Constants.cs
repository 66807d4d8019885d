namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    /// <summary>
    /// Values of the WebDAV providers. The service addresses are not given in the source; a
    /// provider whose address is empty cannot sign in.
    /// </summary>
    public static class Constants
    {
        public const string AUTHENTICATION_FAILED = "Could not Authenticate";

        public const string SMARTDRIVE_ROOT_NAME = "SmartdriveStorage";
        public const string STOREGATE_ROOT_NAME = "StoregateStorage";
        public const string YANDEX_ROOT_NAME = "YandexStorage";

        public const string SMARTDRIVE_ROOT_URL_PREFIX = "";
        public const string STOREGATE_PREFIX_TEST_URL = "";
        public const string CUBBY_URL_PREFIX = "";
        public const string STRATO_URL_PREFIX = "";
        public const string YANDEX_URL_PREFIX = "";
    }
}
