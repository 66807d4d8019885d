/*
 * Groups three string containers; each is built once per LocalizedStrings instance and returned
 * unchanged by its read-only property, and nothing replaces them after construction.
 */
namespace Rentevia.Assets.Strings
{
    public class LocalizedStrings
    {
        private readonly About about = new About();
        private readonly SecStrings secStrings = new SecStrings();
        private readonly Internals internals = new Internals();

        public About About
        {
            get { return about; }
        }

        public SecStrings SecStrings
        {
            get { return secStrings; }
        }

        public Internals Internals
        {
            get { return internals; }
        }
    }
}
