/*
 * One configurator entry in the report, written by XmlSerializer, so every member is a public
 * read-write property.
 */
using System;

namespace Brironix.ERPAnalyser.Schema
{
    public class Configurator
    {
        public string Company { get; set; }

        public string PartNum { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, so an entry without a change time still serializes.
        /// </summary>
        public DateTime? LastChanged { get; set; }

        public int Pages { get; set; }

        public int Inputs { get; set; }

        public int UniqueInputOnLeaveLinesOfCode { get; set; }

        public int ConfiguredQuotesLast12Months { get; set; }

        public int ConfiguredOrdersLast12Months { get; set; }

        public int ConfiguredPOLast12Months { get; set; }

        public int ConfiguredJobsLast12Months { get; set; }

        public string SysRowID { get; set; }

        public int SysRevID { get; set; }

        public FileAsset SourceFilename { get; set; }

        public int LinesOfCode { get; set; }

        /// <summary>
        /// Each entry pairs a referenced file with its line count. The tests expect a count of 0
        /// for a referenced file that doesn't exist.
        /// </summary>
        public DetectedDependancy[] DetectedDependancies { get; set; }
    }

    public class DetectedDependancy
    {
        public FileAsset file { get; set; }

        public int lines { get; set; }
    }
}
