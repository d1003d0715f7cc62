using System.Data;

namespace Brironix.ERPAnalyser.Core
{
    public class Settings
    {
        /// <summary>
        /// Process-wide; the host sets it before a probe runs, and probes read it.
        /// </summary>
        public static Settings Current { get; set; }

        public string BackupDataDirectory { get; set; }

        public ErpEnvironment CurrentEnvironment { get; set; }
    }

    public class ErpEnvironment
    {
        public bool IsPreE10 { get; set; }

        // the open connection to the ERP database, handed in by the host
        public IDbConnection Connection { get; set; }
    }
}
