/*
 * Authenticator kinds: 31 members numbered implicitly from 0 to 30 in declaration order, so an
 * unset field reads as the first member. Inserting or reordering a member renumbers every member
 * after it and changes any number already stored.
 */
namespace Fenvivia.Common.Storage.Declaration
{
    public enum AuthenticatorType
    {
        AmazonCloudDrive,
        AmazonS3,
        Box,
        CloudMe,
        CloudSafe,
        Dropbox,
        Egnyte,
        Gmx,
        GoogleDrive,
        GrauData,
        Livedrive,
        MagentaCloud,
        Mailbox,
        OneDriveBusiness,
        OneDrive,
        Graph,
        Graph_DE,
        Smartdrive,
        Storegate,
        Strato,
        SugarSync,
        WebDavAdvanced,
        Yandex,
        Cubby,
        TelekomCloud,
        Filespots,
        SkyDrive,
        GoogleDriveApp,
        OneDriveCompanyAccount,
        MicrosoftTeams,
        MicrosoftGroup,
    }
};
