using System;

namespace RalnoVan.Utils
{
    /// <summary>
    /// Gives one shared instance of T per process, created on first use.
    /// </summary>
    public static class Singleton<T> where T : new()
    {
        static readonly Lazy<T> _instance = new Lazy<T>(() => new T(), true);

        public static T Instance
        {
            get { return _instance.Value; }
        }
    }
}
