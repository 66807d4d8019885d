/*
 * Holds an unsigned start position and a length, both set by the constructor.
 */
namespace Fenvivia.Common.Collections {
    public class Range {
        public uint Length;
        public uint Location;

        public Range(uint location, uint length) {
            Location = location;
            Length = length;
        }
    }
}
