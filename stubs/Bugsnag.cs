// Stand-in for the Bugsnag error reporter's LogSeverity, which the served Bugsnag package lacks.
namespace Bugsnag
{
    public enum LogSeverity
    {
        Error
    }
}
