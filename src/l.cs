using log4net;
using log4net.Config;

namespace NoahDownLoader
{
    /// <summary>
    /// Holds the program's log4net logger. The first use configures log4net with one console
    /// appender, so the Debug and Error lines are seen when the program runs.
    /// </summary>
    public static class l
    {
        public static readonly ILog log = l.CreateLog();

        private static ILog CreateLog()
        {
            BasicConfigurator.Configure();
            return (LogManager.GetLogger(typeof(l)));
        }
    }
}
