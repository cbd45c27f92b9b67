/*
 * Sets up the process-wide log4net root logger once, in the static constructor. A trace appender
 * and a size-rolling file appender share one pattern layout, and the root level is read from the
 * LOG_SETTINGS/LEVEL entry of quavetia.ini through GetLevel. The static constructor runs before
 * any static member is used, so calling Create always finds the appenders in place before the
 * named logger is returned. Instances only expose a separately built layout with the same pattern
 * and let callers attach more appenders to that same root.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace TelleZa.QUAVETIA.MMG.Facade.Configuration
{
    public class Logger
    {
        /// <summary>
        /// log4net conversion pattern: date, level left-aligned and padded to five characters,
        /// thread name in brackets, then the message and a newline.
        /// </summary>
        private const string LOG_PATTERN = @"%d %-5p [%t] - %m%n";
        public string DefaultPattern { get { return LOG_PATTERN; } }

        /// <summary>
        /// Each instance builds its own layout object, apart from the one the static constructor
        /// gives the built-in appenders.
        /// </summary>
        private PatternLayout _layout = new PatternLayout();

        public Logger()
        {
            _layout.ConversionPattern = DefaultPattern;
            // A log4net layout ignores a changed ConversionPattern until ActivateOptions is
            // called, so this must come after the assignment.
            _layout.ActivateOptions();
        }

        public PatternLayout DefaultLayout { get { return _layout; } }

        /// <summary>
        /// Attaches to the root of the default repository, so every logger from that repository,
        /// including the one from Create, also writes here. Nothing here calls ActivateOptions on
        /// the appender, so the caller has to have done that.
        /// </summary>
        public void AddAppender(IAppender appender)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.Root.AddAppender(appender);
        }

        /// <summary>
        /// Static Ctor
        /// </summary>
        static Logger()
        {
            //http://logging.apache.org
            //http://logging.apache.org/log4net/release/faq.html#d0e384
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            #region Trace Log File
            TraceAppender traceAppender = new TraceAppender();
            PatternLayout pl = new PatternLayout();
            pl.ConversionPattern = LOG_PATTERN;
            pl.ActivateOptions();
            traceAppender.Layout = pl;
            traceAppender.ActivateOptions();
            hierarchy.Root.AddAppender(traceAppender);
            #endregion

            #region Rolling Event Log File
            RollingFileAppender rollingFileAppender = new RollingFileAppender();
            // The file appender reuses the trace appender's layout object, so both outputs format
            // lines the same way.
            rollingFileAppender.Layout = pl;
            rollingFileAppender.AppendToFile = true; 
            // Rolls on size: once the file passes 15000KB it is renamed and a fresh one is
            // started, keeping at most 4 backups, so at most five files exist at once. With
            // StaticLogFileName the active file always keeps the name MMGService.log.
            rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Size;
            rollingFileAppender.MaxSizeRollBackups = 4;
            rollingFileAppender.MaximumFileSize = "15000KB";
            rollingFileAppender.StaticLogFileName = true;  
            // The relative path is resolved against the process's current working directory, not
            // the assembly location.
            rollingFileAppender.File = @"logs/MMGService.log";
            rollingFileAppender.ActivateOptions(); 
            hierarchy.Root.AddAppender(rollingFileAppender);
            #endregion

            // Setting the level on the root alone governs every logger that has no level of its
            // own, including the one from Create.
            hierarchy.Root.Level = GetLevel();

            // Marks the repository as configured, so log4net treats this code-built setup as
            // complete without a config file.
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Read the log level from the configuration file.
        /// </summary>
        /// <returns>Return the configured log4net level, Error by default.</returns>
        public static Level GetLevel()
        {
            // Starts empty, so a missing file or a failed read falls through to the default case
            // below.
            string levelName = string.Empty;
            IniFile iniFile;

            // Any failure opening or reading the ini file is swallowed here. Because GetLevel runs
            // inside the static constructor, an exception escaping it would leave the whole Logger
            // type unusable.
            try
            {
                iniFile = new IniFile(@".\quavetia.ini");
                levelName = iniFile.IniReadValue("LOG_SETTINGS", "LEVEL");
            }
            catch
            {
            }

            Level level;

            // The match ignores case through ToUpper, but the names must match exactly: "warning"
            // gives Warn, while "warn", an empty value or any unknown text falls to Error.
            switch (levelName.ToUpper())
            {
                case "DEBUG":
                    level = Level.Debug;
                    break;
                case "INFO":
                    level = Level.Info;
                    break;
                case "WARNING":
                    level = Level.Warn;
                    break;
                case "ERROR":
                    level = Level.Error;
                    break;
                case "FATAL":
                    level = Level.Fatal;
                    break;
                case "OFF":
                    level = Level.Off;
                    break;
                default:
                    level = Level.Error;
                    break;
            }

            return level;
        }

        /// <summary>
        /// Create logger.
        /// </summary>
        /// <returns>Return log4net.ILog instance.</returns>
        public static ILog Create()
        {
            // Touching any static member of this class first runs the static constructor, so the
            // returned logger already writes through the trace and rolling file appenders.
            return LogManager.GetLogger("MMGService");
        }
    }
}
