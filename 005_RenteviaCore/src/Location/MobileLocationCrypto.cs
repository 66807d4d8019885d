/*
 * Keeps a reference to the core object passed in and defines nothing else.
 */
namespace Rentevia.Core.Location
{
    public class MobileLocationCrypto
    {
        private RenteviaCore vm;
        public MobileLocationCrypto(RenteviaCore core)
        {
            vm = core;
        }
    }
}
