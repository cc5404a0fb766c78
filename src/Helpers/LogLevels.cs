/*
 * Lists log severities in declared order, from All through Fatal to Off.
 */
namespace BrilaRa.Helpers
{
    public enum LogLevels
    {
        All,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }
}
