/*
 * Gathers configurator data from the ERP database through LINQ to SQL and saves each configurator
 * revision's code as a text file. The nested classes map the tables that Run queries. Run walks
 * every PcStatus row, keyed by company, part and revision. For each row it writes the page
 * expressions, input expressions and rules to the configurators folder under the backup data
 * directory. It also counts the revision's pages and inputs, and the quotes, orders, jobs and
 * purchase order lines of the last twelve months that reference it. ConfiguratorProbe later reads
 * those files through the SourceFilename recorded here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brironix.ERPAnalyser.Core;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Brironix.ERPAnalyser.Probe.Scripts._10.x
{
    /// <summary>
    /// The attribute name matches ConfiguratorProbe.ProbeName, which that probe passes to
    /// Utils.RunProbeScript.
    /// </summary>
    [ProbeScript("Configurators")]
    public class ConversionDataScript : ProbeScript<ConfiguratorData>
    {
        #region Query Classes

        /// <summary>
        /// A Column attribute with no arguments maps the property to the database column of the
        /// same name, and Table gives the schema-qualified table each class reads.
        /// </summary>
        [Table(Name = "Erp.OrderDtl")]
        public class TblOrderDtl
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public DateTime? ChangeDate { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string BasePartNum { get; set; }

            [Column()]
            public string BaseRevisionNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.QuoteDtl")]
        public class TblQuoteDtl
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public DateTime? ChangeDate { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string BasePartNum { get; set; }

            [Column()]
            public string BaseRevisionNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        /// <summary>
        /// The job count filters on CreateDate, while quotes and orders use ChangeDate.
        /// </summary>
        [Table(Name = "Erp.JobHead")]
        public class TblJobHead
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string BasePartNum { get; set; }

            [Column()]
            public string BaseRevisionNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public DateTime? CreateDate { get; set; }
        }

        [Table(Name = "Erp.PODetail")]
        public class TblPODetail
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public int PONum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.POHeader")]
        public class TblPOHeader
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public DateTime? OrderDate { get; set; }

            [Column()]
            public int PONum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        /// <summary>
        /// This unmapped projection holds a purchase order line together with its header's
        /// OrderDate, so PO counts can filter on a date that is stored only on the header.
        /// </summary>
        public class PODetail
        {
            public string Company { get; set; }

            public DateTime? OrderDate { get; set; }

            public string PartNum { get; set; }

            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.PCInPrice")]
        public class TblPCInPrice
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.PCInputs")]
        public class TblPCInputs
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.PCRules")]
        public class TblPCRules
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public string RuleExpr { get; set; }

            [Column()]
            public string AsmPartNum { get; set; }

            [Column()]
            public int MtlSeq { get; set; }

            [Column()]
            public int OprSeq { get; set; }

            [Column()]
            public string RuleType { get; set; }
        }

        [Table(Name = "Erp.PcPage")]
        public class TblPcPage
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        [Table(Name = "Erp.Part")]
        public class TblPart
        {
            [Column()]
            public String Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string PartDescription { get; set; }

            [Column()]
            public bool NonStock { get; set; }
        }

        [Table(Name = "Erp.PartRev")]
        public class TblPartRev
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string AltMethod { get; set; }

            [Column()]
            public DateTime? EffectiveDate { get; set; }

            [Column()]
            public bool Approved { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public string ConfigID { get; set; }
        }

        /// <summary>
        /// Each row of this table becomes one output configurator. Approved is never filtered on,
        /// so unapproved revisions are listed too.
        /// </summary>
        [Table(Name = "Erp.PcStatus")]
        public class TblPcStatus
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public bool Approved { get; set; }

            [Column()]
            public DateTime? ApprovedDate { get; set; }

            [Column()]
            public Guid SysRowID { get; set; }

            /// <summary>
            /// Read as raw bytes; Run folds them into an int for the output.
            /// </summary>
            [Column()]
            public byte[] SysRevID { get; set; }
        }

        [Table(Name = "Erp.PCPageExpr")]
        public class TblPCPageExpr
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public string Expression { get; set; }

            [Column()]
            public int PageSeq { get; set; }
        }

        [Table(Name = "Erp.PCInputsExpr")]
        public class TblPCInputsExpr
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }

            [Column()]
            public string Expression { get; set; }

            [Column()]
            public string InputName { get; set; }
        }

        [Table(Name = "Erp.PCDocRules")]
        public class TblPCDocRules
        {
            [Column()]
            public string Company { get; set; }

            [Column()]
            public string PartNum { get; set; }

            [Column()]
            public string RevisionNum { get; set; }
        }

        #endregion

        /// <summary>
        /// Every count below runs as its own query on the shared context for each status row, so
        /// the number of queries grows with the number of PcStatus rows.
        /// </summary>
        public override ConfiguratorData Run(DataContext context)
        {
            // The cut-off is midnight of the same day twelve months back. Rows dated on or after
            // it are counted, and rows with a null date never pass the >= test.
            var since = DateTime.Today.AddMonths(-12);
            var folder = Path.Combine(Settings.Current.BackupDataDirectory, "configurators");
            // Creates the folder if it is absent and does nothing if it exists, so the later file
            // writes have a target.
            Directory.CreateDirectory(folder);
            // A deferred join of PO lines to their headers on company and PO number. It runs only
            // when counted below, once per status row, with the filters applied in the database.
            var poDetails = from d in context.GetTable<TblPODetail>()
                            join h in context.GetTable<TblPOHeader>() on new { d.Company, d.PONum } equals new { h.Company, h.PONum }
                            select new PODetail { Company = d.Company, OrderDate = h.OrderDate, PartNum = d.PartNum, RevisionNum = d.RevisionNum };
            var configurators = new List<ConfiguratorDataConfigurator>();

            // ToList reads every status row before the loop issues further queries on the same
            // context, so the status reader is no longer open while those queries run.
            foreach (var status in context.GetTable<TblPcStatus>().ToList())
            {
                // The query lambdas capture these plain string locals.
                string company = status.Company, partNum = status.PartNum, revisionNum = status.RevisionNum;
                // Materialized because it is used twice, in the saved source and for
                // UniqueLinesOfCode. In the file, page expressions come first in PageSeq order,
                // then these in InputName order, then rules in whatever order the database returns
                // them.
                var inputExpressions = context.GetTable<TblPCInputsExpr>()
                    .Where(e => e.Company == company && e.PartNum == partNum && e.RevisionNum == revisionNum)
                    .OrderBy(e => e.InputName).Select(e => e.Expression).ToList();

                // back up the configurator's code: its page expressions, input expressions and rules
                var source = context.GetTable<TblPCPageExpr>()
                    .Where(e => e.Company == company && e.PartNum == partNum && e.RevisionNum == revisionNum)
                    .OrderBy(e => e.PageSeq).Select(e => e.Expression).ToList()
                    .Concat(inputExpressions)
                    .Concat(context.GetTable<TblPCRules>()
                        .Where(r => r.Company == company && r.PartNum == partNum && r.RevisionNum == revisionNum)
                        .Select(r => r.RuleExpr).ToList());
                // Splitting on invalid file-name characters and joining with underscores turns
                // each such character into _; for example, company C1, part A/B and revision 2
                // give C1_A_B_2.txt.
                var sourceFilename = string.Join("_", $"{company}_{partNum}_{revisionNum}.txt".Split(Path.GetInvalidFileNameChars()));
                // Each expression is written followed by a line break, and an existing file of
                // that name is overwritten.
                File.WriteAllLines(Path.Combine(folder, sourceFilename), source);

                // Description is null when the part has no Part row. Quotes, orders and jobs match
                // on BasePartNum and BaseRevisionNum, while PO lines match on PartNum and
                // RevisionNum. UniqueLinesOfCode covers input expressions only: each is split on
                // \n and trimmed, which also drops \r, empty lines are skipped and duplicates
                // count once, so a = 1, b = 2 and a = 1 give 2. For SysRevID, eight bytes ending
                // 01 02 with zeros before them fold to 258, and the int cast keeps only the lowest
                // four bytes. NumRules, NumDocRules and NumInPrices are never set.
                configurators.Add(new ConfiguratorDataConfigurator
                {
                    Company = company,
                    PartNum = partNum,
                    RevisionNum = revisionNum,
                    Description = context.GetTable<TblPart>().Where(p => p.Company == company && p.PartNum == partNum)
                        .Select(p => p.PartDescription).ToList().FirstOrDefault(),
                    LastChanged = status.ApprovedDate,
                    NumPages = context.GetTable<TblPcPage>().Count(p => p.Company == company && p.PartNum == partNum && p.RevisionNum == revisionNum),
                    NumInputs = context.GetTable<TblPCInputs>().Count(i => i.Company == company && i.PartNum == partNum && i.RevisionNum == revisionNum),
                    ConfiguredQuotesLast12Months = context.GetTable<TblQuoteDtl>().Count(q => q.Company == company
                        && q.BasePartNum == partNum && q.BaseRevisionNum == revisionNum && q.ChangeDate >= since),
                    ConfiguredOrdersLast12Months = context.GetTable<TblOrderDtl>().Count(o => o.Company == company
                        && o.BasePartNum == partNum && o.BaseRevisionNum == revisionNum && o.ChangeDate >= since),
                    ConfiguredJobsLast12Months = context.GetTable<TblJobHead>().Count(j => j.Company == company
                        && j.BasePartNum == partNum && j.BaseRevisionNum == revisionNum && j.CreateDate >= since),
                    ConfiguredPOLast12Months = poDetails.Count(d => d.Company == company
                        && d.PartNum == partNum && d.RevisionNum == revisionNum && d.OrderDate >= since),
                    UniqueLinesOfCode = inputExpressions.SelectMany(e => e.Split('\n'))
                        .Select(line => line.Trim()).Where(line => line.Length > 0).Distinct().Count(),
                    SourceFilename = sourceFilename,
                    SYSROWID = status.SysRowID.ToString(),
                    // a rowversion: bytes big-endian
                    SysRevID = (int)status.SysRevID.Aggregate(0L, (value, b) => value << 8 | b)
                });
            }

            // Only Configurator is filled; ConfiguratorSource stays null.
            return new ConfiguratorData { Configurator = configurators.ToArray() };
        }
    }

}
