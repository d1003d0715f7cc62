/*
 * Turns the configurator rows returned by the Configurators probe script into report entries, and
 * adds details taken from the backup copy of each configurator's code. RunInternal maps each
 * ConfiguratorDataConfigurator onto a Configurator. It then looks for the file named by
 * SourceFilename in the configurators folder under the backup data directory. When that file
 * exists, it records the file as an asset and counts its lines; for IsPreE10 environments it also
 * scans the code for referenced files through ProcessDependancies. The XML-mapped classes at the
 * end give the shape of the script's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.IO;

namespace Brironix.ERPAnalyser.Probe
{
    public class ConfiguratorProbe : ProbeBase
    {
        /// <summary>
        /// Matches path-like text that ends in a dot and an extension holding at least one letter.
        /// The start must be a UNC prefix, a drive letter with a slash, a backslash, or a directory
        /// name followed by a slash. Otherwise it must follow the word run (any case) and
        /// whitespace, provided the next word is not super or stored procedure. For example, in run
        /// foo.p the match is foo.p.
        /// </summary>
        private const string FileNamePattern = "(\\\\\\\\[^\\\\/:*?\"<>|\\u0000-\\u001F]+[\\\\/]|[A-Za-z]:[\\\\/]|\\\\|[^\\\\/:*?\"<>|\\u0000-\\u001F\\s]+[\\\\/]|(?<=([^\\w]|^)[rR][uU][nN]\\s+(?!([sS][uU][pP][eE][rR]\\s|[sS][tT][oO][rR][eE][dD]\\s[pP][rR][oO][cC][eE][dD][uU][rR][eE]\\s|\\s))))[^:*?\"<>|\\u0000-\\u001F]*[.]\\w*[A-Za-z]\\w*";

        public override string ProbeName
        {
            get { return "Configurators"; }
        }

        protected override void RunInternal(ReportAnalysis reportAnalysis)
        {
            ConfiguratorData data = Utils.RunProbeScript<ConfiguratorData>(ProbeName);

            if (data.Configurator == null)
                return;

            List<Configurator> configList = new List<Configurator>();

            foreach (var configurator in data.Configurator)
            {
                Configurator config = new Configurator
                                          {
                                              Company = configurator.Company,
                                              PartNum = configurator.PartNum,
                                              Description = configurator.Description,
                                              LastChanged = configurator.LastChanged,
                                              Pages = configurator.NumPages,
                                              Inputs = configurator.NumInputs,
                                              UniqueInputOnLeaveLinesOfCode = configurator.UniqueLinesOfCode,
                                              ConfiguredQuotesLast12Months = configurator.ConfiguredQuotesLast12Months,
                                              ConfiguredOrdersLast12Months = configurator.ConfiguredOrdersLast12Months,
                                              ConfiguredPOLast12Months = configurator.ConfiguredPOLast12Months,
                                              ConfiguredJobsLast12Months = configurator.ConfiguredJobsLast12Months,
                                              SysRowID = configurator.SYSROWID,
                                              SysRevID = configurator.SysRevID
                                          };

                // The conversion script writes each configurator's code into this same
                // configurators folder, and SourceFilename names that file. When the file is
                // missing, SourceFilename, LinesOfCode and DetectedDependancies are not assigned,
                // but the entry is still added.
                string fileName = Path.Combine(Settings.Current.BackupDataDirectory, "configurators", configurator.SourceFilename);
                if (File.Exists(fileName))
                {
                    config.SourceFilename = FileAsset.CreateFileAsset(fileName, CloudFolderCategoryType.Configurator, "");
                    // get the amount of lines of code in that file
                    config.LinesOfCode = Utils.CountLines(File.ReadAllText(fileName));

                    // Other environments get an empty array rather than an unassigned field.
                    if (Settings.Current.CurrentEnvironment.IsPreE10)
                    {
                        // scan the code for references to custom code & processes.
                        config.DetectedDependancies = ProcessDependancies(fileName, config).ToArray();
                    }
                    else
                    {
                        config.DetectedDependancies = new DetectedDependancy[0];
                    }
                }

                configList.Add(config);
            }

            // Entries are added together only after the loop, so an exception on any configurator
            // leaves none of them in the report.
            reportAnalysis.Custom.Configurators.AddRange(configList);
        }
        
        /// <summary>
        /// Each distinct match becomes a dependency asset filed under a folder built from the part
        /// number; for example, part ABC gives /ABC/Dependancies. Matches are lower-cased first, so
        /// two that differ only in case give one entry. An entry is added even when no file exists
        /// at the matched path, and its line count is then 0.
        /// </summary>
        private static List<DetectedDependancy> ProcessDependancies(string cfgFileName, Configurator cfg)
        {
            var detectedDependancies = new List<DetectedDependancy>();
            var cfgEncApp = File.ReadAllText(cfgFileName);
            var matchList = Regex.Matches(cfgEncApp, FileNamePattern);

            // hash set is faster than list for doing look-ups
            // also getting the unique items from the configurator.
            var configuratorPathNames = new HashSet<string>();
            foreach (Match match in matchList)
            {
                string pathName = match.Captures[0].Value;

                configuratorPathNames.Add(pathName.ToLower());
            }

            foreach (var pathName in configuratorPathNames)
            {
                int lines = 0;
                if (File.Exists(pathName))
                {
                    // Splitting on Environment.NewLine and dropping empty pieces skips blank
                    // lines: a, a blank line and b give 2. Whitespace-only lines still count.
                    lines = File.ReadAllText(pathName).Split(new[] { Environment.NewLine },
                        StringSplitOptions.RemoveEmptyEntries).Length;
                }
                detectedDependancies.Add(new DetectedDependancy
                {
                    file = FileAsset.CreateFileAsset(pathName, CloudFolderCategoryType.Configurator, $"/{cfg.PartNum}/Dependancies"),
                    lines = lines
                });

            }
            return detectedDependancies;
        }

    }


    /// <summary>
    /// XmlElement on each array flattens it, so every item is a sibling element named
    /// t-Configurator or t-configuratorSrc directly under the root, with no wrapping element.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ConfiguratorData
    {
        [XmlElementAttribute("t-Configurator")]
        public ConfiguratorDataConfigurator[] Configurator { get; set; }

        [XmlElementAttribute("t-configuratorSrc")]
        public ConfiguratorDataConfiguratorSource[] ConfiguratorSource { get; set; }
    }

    [XmlTypeAttribute(AnonymousType = true)]
    public class ConfiguratorDataConfigurator
    {
        public string Company { get; set; }

        public string PartNum { get; set; }

        public string Description { get; set; }

        public string RevisionNum { get; set; }

        /// <summary>
        /// Serialized as an xs:date, so only the date part is written and read.
        /// </summary>
        [XmlElementAttribute(DataType = "date")]
        public DateTime? LastChanged { get; set; }

        public int NumPages { get; set; }

        public int NumRules { get; set; }

        public int NumDocRules { get; set; }

        public int NumInputs { get; set; }

        public int NumInPrices { get; set; }

        public int ConfiguredQuotesLast12Months { get; set; }

        public int ConfiguredOrdersLast12Months { get; set; }

        public int ConfiguredPOLast12Months { get; set; }

        public int ConfiguredJobsLast12Months { get; set; }

        public int UniqueLinesOfCode { get; set; }

        public string SourceFilename { get; set; }

        public string SYSROWID { get; set; }

        public int SysRevID { get; set; }
    }

    [XmlTypeAttribute(AnonymousType = true)]
    public class ConfiguratorDataConfiguratorSource
    {
        public string Company { get; set; }

        public string PartNum { get; set; }

        public string RevisionNum { get; set; }

        public string SRCTYPE { get; set; }

        public string src { get; set; }

        public string referenced { get; set; }
    }
}
