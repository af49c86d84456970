// Stand-in for the Flurry Analytics Unity SDK's analytics interface (Analytics.IAnalytics): a plain stand-in.
namespace Analytics
{
    public interface IAnalytics
    {
        void SetLogLevel(LogLevel logLevel);

        void StartSession(string iOSApiKey, string androidApiKey);
    }
}
