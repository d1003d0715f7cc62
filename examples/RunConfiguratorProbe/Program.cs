/*
 * Command-line host that points the global Settings at a backup data directory and an optional ERP
 * database script, runs ConfiguratorProbe into a fresh ReportAnalysis, and writes that report as
 * XML to standard output. Main only checks arguments and serializes. Run does the work and returns
 * the report, so tests can call it directly. Settings.Current is a process-wide static, so each
 * call to Run replaces the previous environment.
 */
using System;
using System.Xml.Serialization;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;
using Brironix.ERPAnalyser.Stubs;

namespace RunConfiguratorProbe
{
    // Does the part of the host (ERPAnalyser, which loads the probes) that the Configurators probe needs.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no arguments it writes usage to stderr and exits with 1. A second argument is
            // optional and any further ones are ignored.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: RunConfiguratorProbe <backup-data-directory> [<erp-database.sql>]");
                return 1;
            }
            var report = Run(args[0], args.Length > 1 ? args[1] : null);
            new XmlSerializer(typeof(ReportAnalysis)).Serialize(Console.Out, report);
            Console.WriteLine();
            return 0;
        }

        // without an ERP database script the environment is pre-E10 (Progress)
        public static ReportAnalysis Run(string backupDataDirectory, string erpDatabaseScript)
        {
            // Given a script, ErpDatabase.Open executes it and hands over the open connection.
            // Given null, no database is opened at all.
            Settings.Current = new Settings
            {
                BackupDataDirectory = backupDataDirectory,
                CurrentEnvironment = erpDatabaseScript == null
                    ? new ErpEnvironment { IsPreE10 = true }
                    : new ErpEnvironment { Connection = ErpDatabase.Open(erpDatabaseScript) }
            };
            var report = new ReportAnalysis();
            new ConfiguratorProbe().Run(report);
            return report;
        }
    }
}
