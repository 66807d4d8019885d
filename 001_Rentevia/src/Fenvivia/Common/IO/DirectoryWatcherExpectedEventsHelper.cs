/*
 * Remembers paths whose file-system events are expected in a shared key cache whose entries expire
 * after two seconds, so a check made within that window finds them.
 */
namespace Fenvivia.Common.IO {
    using System;

    using Fenvivia.Common.Cache;

    public static class DirectoryWatcherExpectedEventsHelper {
        private static readonly KeyCache expectedEvents =
            CacheFactory.CreateKeyCache(
                new CacheConfiguration {
                    Name = "DirectoryWatcherExpectedEvents",
                    ExpirationTime = TimeSpan.FromSeconds(2)
                },
                null);

        public static bool IsExpectedEventForPath(string path, double loadIndicator) {
            // Set on the shared cache before each lookup: 2 when loadIndicator exceeds 0.5, as
            // with 0.7, else 1.
            expectedEvents.Tolerance = loadIndicator > 0.5 ? 2 : 1;
            var key = createExpectedEventsKey(path);
            return expectedEvents.Contains(key);
        }

        public static void AddExpectedEvents(params string[] paths) {
            foreach (var path in paths) {
                var key = createExpectedEventsKey(path);
                // Registers the parent directory too, so its events also match.
                expectedEvents.AddOrUpdate(Path.GetDirectoryName(key));
                expectedEvents.AddOrUpdate(key);
            }
        }

        private static string createExpectedEventsKey(string p) {
            // Paths differing only in case share one key.
            return Path.GetUniformPath(p).ToLower();
        }
    }
}
