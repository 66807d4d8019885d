namespace Rentevia.FileSystem
{
    /// <summary>
    /// DoubleKey
    /// </summary>
    public static class DoubleKey
    {
        /// <summary>
        /// Create generic DoubleKey type
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="Key1"></param>
        /// <param name="Key2"></param>
        /// <returns></returns>
        public static DoubleKey<T1, T2> Create<T1, T2>(T1 Key1, T2 Key2)
        {
            // Type inference lets callers write DoubleKey.Create(a, b) without naming T1 and T2.
            return new DoubleKey<T1, T2>(Key1, Key2);
        }
    }

    /// <summary>
    /// DoubleKey<T1, T2>
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public struct DoubleKey<T1, T2>
    {
        /// <summary>
        /// Key1
        /// </summary>
        public readonly T1 Key1;
        /// <summary>
        /// Key2
        /// </summary>
        public readonly T2 Key2;
        /// <summary>
        /// DoubleKey<T1, T2>
        /// </summary>
        /// <param name="Key1"></param>
        /// <param name="Key2"></param>
        public DoubleKey(T1 Key1, T2 Key2)
        {
            // Both fields are readonly, so a key cannot change once built. This matters when it
            // sits in a dictionary or set, where equality falls back to the default struct
            // comparison of both fields.
            this.Key1 = Key1;
            this.Key2 = Key2;
        }
    }
}
