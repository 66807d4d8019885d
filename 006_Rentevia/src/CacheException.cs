using System;

/// <summary>
/// Represents a cache exception.
/// </summary>
sealed class CacheException : Exception
{
    /// <summary>
    /// The text goes into this field only; the base Exception.Message keeps its default value.
    /// </summary>
    public string ErrorMessage;

    /// <summary>
    /// Initializes a new instance of the <see cref="CacheException" /> class.
    /// </summary>
    /// <param name="errorMessage">The error message.</param>
    public CacheException(string errorMessage)
    {
        ErrorMessage = errorMessage;
    }
}
