using System;
using System.IO;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Logging;
using Xunit;

namespace Integrator.Tests.Common
{
    [Collection("CommonStatics")]
    public class LoggingTests
    {
        [Fact]
        public void TargetsFilterByBrandingAndWriteFiles()
        {
            var dir = Path.Combine(Path.GetTempPath(), "logs-" + Guid.NewGuid().ToString("N"));
            // Warning is the level the BrandingLoggerTargets take from the branding.
            Branding.Load(ApplicationInfoBranding.LoadFromString("GeneralLogLevel=Warning"));
            // A ring of two: older entries are dropped.
            var list = new ListLoggerTarget(2);
            var serilog = new SerilogTarget(Path.Combine(dir, "app.log"));
            var data = new DataFileLoggerTarget(new FileName(dir));
            var targets = new ILoggerTarget[]
            {
                new BrandingLoggerTarget(list),
                new BrandingLoggerTarget(serilog),
                new FileLoggerTarget(new FileName(dir).ChangeKey("plain.log")) { CurrentLevel = LogLevel.Error },
            };
            targets.ToList().ForEach(Logger.Targets.Add);
            DataLogger.Targets.Add(data);
            try
            {
                Logger.Debug("hidden");
                Logger.Warning("w1");
                Logger.Error("e1");
                Logger.Exception(new InvalidOperationException("boom"));
                // At Warning, data tracing is off, so no Xsi_ file may exist yet.
                DataLogger.Log("Xsi", DataDirection.Send, "not traced at Warning");

                // the ring keeps the latest two; Debug stayed below the branded level
                Assert.Equal(new[] { "e1", "boom" }, list.Entries.Select(e => e.Message));
                Assert.False(Directory.Exists(dir) && Directory.GetFiles(dir, "Xsi_*").Any());

                // Verbose lifts both the log level and data tracing, regardless of the branded
                // level.
                UcEnvironment.Verbose = true;
                Logger.Debug("verbose");
                // The received bytes appear as text after "<<" in the Xsi_ trace file.
                DataLogger.Log("Xsi", DataDirection.Received, new byte[] { 0x3c, 0x61, 0x2f, 0x3e });
                Assert.Equal("verbose", list.Entries.Last().Message);
                Assert.Contains("<< <a/>", File.ReadAllText(Directory.GetFiles(dir, "Xsi_*").Single()));
            }
            finally
            {
                UcEnvironment.Verbose = false;
                targets.ToList().ForEach(t => Logger.Targets.Remove(t));
                DataLogger.Targets.Remove(data);
                // The Serilog file is disposed before app.log is read below.
                serilog.Dispose();
                // Restores the client branding for the rest of the collection.
                BrandingTests.LoadClientBranding();
            }

            var plain = File.ReadAllText(Path.Combine(dir, "plain.log"));
            // plain.log only takes Error and above, so the warning is absent.
            Assert.DoesNotContain("w1", plain);
            Assert.Contains("boom", plain);
            var app = File.ReadAllText(Path.Combine(dir, "app.log"));
            Assert.Contains("[Warning]", app);
            Assert.DoesNotContain("hidden", app);
            Directory.Delete(dir, true);
        }
    }
}
