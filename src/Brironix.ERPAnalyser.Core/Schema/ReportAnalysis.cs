/*
 * Custom and its Configurators list start initialized, so entries can be added without null
 * checks.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class ReportAnalysis
    {
        public CustomAnalysis Custom { get; set; } = new CustomAnalysis();
    }

    public class CustomAnalysis
    {
        public List<Configurator> Configurators { get; set; } = new List<Configurator>();
    }
}
