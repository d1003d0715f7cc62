using System;
using Brironix.ERPAnalyser.Core;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Brironix.ERPAnalyser.Probe.Scripts._10.x
{
    [ProbeScript("Configurators")]
    public class ConversionDataScript : ProbeScript<ConfiguratorData>
    {
        #region Query Classes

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
    }

}
