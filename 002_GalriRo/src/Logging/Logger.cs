/*
 * Configures log4net with a repository-wide threshold and one size-based rolling file appender for
 * the given path, giving both the same level.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;

namespace GalriRo.Logging
{
    public static class Logger
    {
        
        public static void InitializeLogger(Level loggingLevel, string loggingFile)
        {
            //apply the general level
            LogManager.GetRepository().Threshold = loggingLevel;

            //configure the appender
            var layout = new PatternLayout("[%level] %date{yyyy-MM-dd HH:mm:ss}%newline\t\t%logger (%line) - %message%newline");
            var appender = new RollingFileAppender();
            appender.Layout = layout;
            appender.File = loggingFile;
            // With 1048576 bytes per file and 10 backups, at most about 11 MB of log stays on
            // disk: the active file plus ten rolled ones.
            appender.MaxFileSize = 1048576; // 1 mb
            appender.MaxSizeRollBackups = 10; // Maximum 10 files
            appender.RollingStyle = RollingFileAppender.RollingMode.Size;
            appender.Threshold = loggingLevel;
            appender.ImmediateFlush = true;
            // ActivateOptions runs after every property is set and before Configure, so the file,
            // size and rolling settings take effect.
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
        }
        
    }
}
