namespace Fenvivia.Common.Storage.Settings
{
    /// <summary>
    /// Stores settings as text under an id, one entry per id.
    /// </summary>
    public abstract class AbstractSettingsStorage
    {
        public abstract bool AnyStored();

        public abstract void Save(string id, string content);

        public abstract string Load(string id);

        public abstract bool Stored(string id);

        public abstract void Remove(string id);

        public abstract void Clear();
    }
}
