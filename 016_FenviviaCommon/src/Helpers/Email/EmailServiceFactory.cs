/*
 * Each call returns a new MandrillEmailService as the default IEmailService.
 */
namespace Fenvivia.Common.Helpers.Email
{
    public static class EmailServiceFactory
    {
        public static IEmailService GetDefault()
        {
            IEmailService emailService = new MandrillEmailService();
            return emailService;
        }
    }
}
