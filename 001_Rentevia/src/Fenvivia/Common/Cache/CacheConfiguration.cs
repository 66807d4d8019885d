/*
 * Holds cache settings: persistence, item limit, sensitivity, optional expiry and a name, with
 * memberwise copying through DeepCopy.
 */
using System;

namespace Fenvivia.Common.Cache
{
    public class CacheConfiguration: ICopyable
    {
        private bool mPersistent;

        private int mMaximumItems;

        private bool mSensitive;

        private TimeSpan? mExpirationTime;

        private string mName;

        /// <summary>
        /// Defaults are MaximumItems 0, not persistent and not sensitive; ExpirationTime and Name
        /// stay null.
        /// </summary>
        public CacheConfiguration()
        {
            MaximumItems = 0;
            Persistent = false;
            Sensitive = false;
        }

        public bool Persistent
        {
            get => mPersistent;
            set => mPersistent = value;
        }

        public int MaximumItems
        {
            get => mMaximumItems;
            set => mMaximumItems = value;
        }

        public bool Sensitive
        {
            get => mSensitive;
            set => mSensitive = value;
        }

        public TimeSpan? ExpirationTime
        {
            get => mExpirationTime;
            set => mExpirationTime = value;
        }

        public string Name
        {
            get => mName;
            set => mName = value;
        }

        /// <summary>
        /// Builds a fresh instance on each access, so changing the result never alters later
        /// defaults.
        /// </summary>
        public static CacheConfiguration Default => new CacheConfiguration();

        /// <summary>
        /// Copies the fields with MemberwiseClone. The fields declared here are value types or
        /// strings, so the copy shares nothing mutable with the original. The cast throws
        /// InvalidCastException when T is not a type of this instance.
        /// </summary>
        public T DeepCopy<T>() where T : class
        {
            return (T) this.MemberwiseClone();
        }
    }
}
