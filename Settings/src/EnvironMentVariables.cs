/*
 * Holds process-wide settings in public static fields and builds an NLog logger that writes events
 * into an SQLite audit table. GetLogger uses APPPath as the database connection string, so that
 * field must be assigned before the first call.
 */
using NLog;

namespace Settings
{
    static public class EnvironMentVariables
    {
        static public string APPConnectionString;
        static public string APPPath;
        static public string AppVersion;
        static public string CMVersion;
        static public string OSInfo;
        static public string AppInstallPath;

        /// <summary>
        /// Each call builds a new configuration and assigns it to LogManager.Configuration, which
        /// replaces any earlier global configuration for all loggers.
        /// </summary>
        static public Logger GetLogger(string LoggerName)
        {
            var config = new NLog.Config.LoggingConfiguration();

            // Each @ placeholder in CommandText is filled from the NLog layout paired with it in
            // Parameters.
            var dbTarget = new NLog.Targets.DatabaseTarget()
            {
                Name = "dbTarget",
                DBProvider = "System.Data.SQLite.SQLiteConnection, System.Data.SQLite",

                ConnectionString = APPPath,
                CommandText = @"INSERT into audit(Timestamp, level, logger, message, stacktrace, user) 
          values(@Timestamp, @level, @logger, @message, @stacktrace, @user)",

                Parameters =
                {
                    new NLog.Targets.DatabaseParameterInfo("@Timestamp","${date:format=yyyy-MM-dd HH\\:mm\\:ss.fff}"),
                    new NLog.Targets.DatabaseParameterInfo("@level","${level:uppercase=true}"),
                    new NLog.Targets.DatabaseParameterInfo("@logger","${logger}"),
                    new NLog.Targets.DatabaseParameterInfo("@message","${message}"),
                    new NLog.Targets.DatabaseParameterInfo("@stacktrace","${exception:format=ToString}"),
                    new NLog.Targets.DatabaseParameterInfo("@user","${event-properties:item=user:format=ToString}")
                }
            };

            var dbrule = new NLog.Config.LoggingRule("*", LogLevel.Trace, dbTarget);

            // Sends events from every logger name ("*") at all levels from Trace through Fatal to
            // the database target.
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, dbTarget, "*");

            // Apply config           
            LogManager.Configuration = config;

            return LogManager.GetLogger(LoggerName);
        }

        
    }
}
