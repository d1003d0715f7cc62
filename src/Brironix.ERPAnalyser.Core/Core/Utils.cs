using System;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Brironix.ERPAnalyser.Core
{
    public static class Utils
    {
        public static T RunProbeScript<T>(string probeName)
        {
            var settings = Settings.Current;
            // A pre-E10 run reads <probeName>.xml, for example Configurators.xml, and never
            // touches the connection.
            if (settings.CurrentEnvironment.IsPreE10)
            {
                // the Progress probe script wrote its results as XML into the backup data directory
                using (var stream = File.OpenRead(Path.Combine(settings.BackupDataDirectory, probeName + ".xml")))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }

            // Only T's assembly is searched; Single throws unless exactly one ProbeScript<T>
            // carries this probe name.
            var scriptType = typeof(T).Assembly.GetTypes().Single(t => typeof(ProbeScript<T>).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(ProbeScriptAttribute), false).Cast<ProbeScriptAttribute>().Any(a => a.ProbeName == probeName));
            var script = (ProbeScript<T>)Activator.CreateInstance(scriptType);
            return script.Run(new DataContext(settings.CurrentEnvironment.Connection));
        }

        // the lines of code: lines holding something other than white space
        public static int CountLines(string text)
        {
            // Splitting on '\n' and trimming also removes '\r', so "a\r\n\r\n b" gives 2; an empty
            // string gives 0.
            return text.Split('\n').Count(line => line.Trim().Length > 0);
        }
    }
}
