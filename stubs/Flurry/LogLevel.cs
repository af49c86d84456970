// Stand-in for the Flurry Analytics Unity SDK's log levels (Analytics.LogLevel): a plain stand-in.
namespace Analytics
{
    public enum LogLevel
    {
        All
    }
}
