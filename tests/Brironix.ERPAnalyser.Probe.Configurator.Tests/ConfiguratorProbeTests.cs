/*
 * xUnit tests that drive RunConfiguratorProbe.Program.Run end to end and check the report's
 * Custom.Configurators list in order. The pre-E10 tests write a Configurators.xml and configurator
 * source files into a temp directory. The E10 test instead loads erp.sql into the in-memory
 * database. xUnit builds a new instance for each test, so each test gets its own random directory.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Brironix.ERPAnalyser.Probe.Tests
{
    // one class: the tests share Settings.Current, so they must not run in parallel
    public class ConfiguratorProbeTests
    {
        /// <summary>
        /// A new random name for each instance; nothing is created on disk until WriteConfigurators
        /// runs.
        /// </summary>
        private readonly string backupDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private void WriteConfigurators(string configurators)
        {
            Directory.CreateDirectory(Path.Combine(backupDirectory, "configurators"));
            // Utils.RunProbeScript reads pre-E10 results from
            // <BackupDataDirectory>/<probeName>.xml, so the fragments are wrapped in one root
            // element in that file.
            File.WriteAllText(Path.Combine(backupDirectory, "Configurators.xml"), "<ConfiguratorData>" + configurators + "</ConfiguratorData>");
        }

        [Fact]
        public void PreE10JobCountsSourceLinesAndListsItsDependancies()
        {
            WriteConfigurators("<t-Configurator><PartNum>CHAIR</PartNum><NumPages>2</NumPages><SourceFilename>CHAIR.txt</SourceFilename></t-Configurator>"
                + "<t-Configurator><PartNum>DESK</PartNum><SourceFilename>DESK.txt</SourceFilename></t-Configurator>");
            var existing = Path.Combine(backupDirectory, "price.p");
            File.WriteAllText(existing, "a = 1.\nb = 2.\nc = 3.\n");
            // Split on \n, this source has three non-blank lines, because the CR-only and
            // whitespace-only lines trim to empty; that matches LinesOfCode 3. The RUN lines name
            // price.p, which has three lines, and missing.p, which is never written, giving the
            // expected counts 3 and 0.
            File.WriteAllText(Path.Combine(backupDirectory, "configurators", "CHAIR.txt"),
                "IF x THEN\r\n  RUN " + existing + ".\r\n\r\n   \r\nRUN " + Path.Combine(backupDirectory, "missing.p") + ".\r\n");

            var configurators = RunConfiguratorProbe.Program.Run(backupDirectory, null).Custom.Configurators;

            Assert.Equal(new[] { "CHAIR", "DESK" }, configurators.Select(c => c.PartNum));
            var chair = configurators[0];
            Assert.Equal(2, chair.Pages);
            Assert.Equal(3, chair.LinesOfCode);
            Assert.Equal("Configurator", chair.SourceFilename.CloudFolder);
            Assert.Equal(new[] { "price.p:3", "missing.p:0" }, chair.DetectedDependancies.Select(d => d.file.FileName + ":" + d.lines));
            Assert.All(chair.DetectedDependancies, d => Assert.Equal("Configurator/CHAIR/Dependancies", d.file.CloudFolder));
            // DESK names DESK.txt, but no such file is written, so it expects no source and zero
            // lines.
            Assert.Null(configurators[1].SourceFilename);
            Assert.Equal(0, configurators[1].LinesOfCode);
        }

        [Fact]
        public void PreE10XmlWithoutConfiguratorsAddsNothing()
        {
            // An empty fragment leaves only the root element, so the list must stay empty.
            WriteConfigurators("");

            Assert.Empty(RunConfiguratorProbe.Program.Run(backupDirectory, null).Custom.Configurators);
        }

        [Fact]
        public void E10JobComputesConfiguratorsFromTheErpDatabase()
        {
            // The script path is relative, so erp.sql must be in the working directory; this test
            // never creates the backup directory.
            var configurators = RunConfiguratorProbe.Program.Run(backupDirectory, "erp.sql").Custom.Configurators;

            Assert.Equal(new[] { "CHAIR", "DESK", "LAMP/2" }, configurators.Select(c => c.PartNum));
            var chair = configurators[0];
            Assert.Equal("Office chair", chair.Description);
            Assert.Equal(new System.DateTime(2026, 3, 14, 10, 30, 0), chair.LastChanged);
            Assert.Equal(new[] { 2, 3, 2, 1, 1, 1 }, new[] { chair.Pages, chair.Inputs, chair.ConfiguredQuotesLast12Months,
                chair.ConfiguredOrdersLast12Months, chair.ConfiguredPOLast12Months, chair.ConfiguredJobsLast12Months });
            Assert.Equal(3, chair.UniqueInputOnLeaveLinesOfCode);
            Assert.Equal("6f1c2a9e-0b5d-4c3e-9a7f-2d8e4b1c0a11", chair.SysRowID);
            Assert.Equal(2001, chair.SysRevID);
            Assert.Equal("EPIC06_CHAIR_A.txt", chair.SourceFilename.FileName);
            Assert.Equal(7, chair.LinesOfCode);
            Assert.Empty(chair.DetectedDependancies);
            // The expected name shows the slash in LAMP/2 replaced by an underscore.
            Assert.Equal("EPIC06_LAMP_2_A.txt", configurators[2].SourceFilename.FileName);
        }
    }
}
