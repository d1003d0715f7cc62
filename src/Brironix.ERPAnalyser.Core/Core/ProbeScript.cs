/*
 * A ProbeScript<T> computes a T from a LINQ to SQL DataContext; ProbeScriptAttribute tags it with
 * the probe name used to find it.
 */
using System;
using System.Data.Linq;

namespace Brironix.ERPAnalyser.Core
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ProbeScriptAttribute : Attribute
    {
        public ProbeScriptAttribute(string probeName)
        {
            ProbeName = probeName;
        }

        public string ProbeName { get; }
    }

    public abstract class ProbeScript<T>
    {
        public abstract T Run(DataContext context);
    }
}
