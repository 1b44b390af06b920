// Stand-in for the SDK's Singleton library: one lazily created instance per type.
namespace Singleton
{
    public static class NormalSingleton<T> where T : new()
    {
        private static readonly System.Lazy<T> instance = new System.Lazy<T>(() => new T());

        public static T Instance
        {
            get { return instance.Value; }
        }
    }
}
