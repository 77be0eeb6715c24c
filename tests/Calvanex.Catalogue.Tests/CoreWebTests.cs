/*
 * Tests four helpers of the web layer separately: range validation, entity binding with no posted
 * id, watchdog registration, and stylesheet rewriting. Bounds is the type and property that
 * DynamicRangeAttribute reads its upper bound from. The stylesheet test swaps PContext's static
 * ExecutingModule for a learning-center module through reflection. It sends an in-memory CSS file
 * through a subclass that exposes TransmitFile, and restores the previous module in finally.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.ComponentModel;
using Calvanex.Core.Data;
using Calvanex.Core.Watchdog;
using Calvanex.Core.Web;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// Helpers of Calvanex.dll's web layer: the range validation, the entity binder, the watchdog's
    /// node list and the stylesheet handler.
    /// </summary>
    public class CoreWebTests
    {
        public static class Bounds
        {
            /// <summary>
            /// An upper bound of 10 with a lower bound of 0: 2.5 lies inside, 12.5 outside.
            /// </summary>
            public static double Max { get { return 10; } }
        }

        [Fact]
        public void DynamicRange_ReadsADotAsTheDecimalSeparator()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // With the invariant culture, "2.5" parses with a dot whatever the machine's culture
            // is. The old culture is put back because the thread can run other tests.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var range = new DynamicRangeAttribute(0, typeof(Bounds), "Max");
                Assert.True(range.IsValid("2.5"));
                Assert.False(range.IsValid("12.5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EntityBinder_BindsNothing_WhenNoIdIsPosted()
        {
            var context = new ModelBindingContext
            {
                ModelName = "order",
                ValueProvider = new NameValueCollectionValueProvider(new NameValueCollection(), CultureInfo.InvariantCulture)
            };
            // The value collection is empty, so there is nothing under "order" and the binder
            // returns null. The null arguments are not reached on this path.
            Assert.Null(new EntityModelBinder(typeof(int), null, null).BindModel(null, context));
        }

        [Fact]
        public void Watchdog_KeepsNodesRegisteredBeforeItsFirstWatch()
        {
            // No service listens on this pipe address. The test only checks that Register is
            // remembered before any watch runs.
            var watchdog = new DefaultWatchdog(new DefaultLocalNodeControllerServiceClient("net.pipe://localhost/none"), log4net.LogManager.GetLogger(typeof(CoreWebTests)), "/!/watchdog");
            watchdog.Register("node1", 9002);
            Assert.True(watchdog.IsRegistered("node1"));
        }

        private class CssFile : System.Web.Hosting.VirtualFile
        {
            private readonly string _text;
            public CssFile(string text) : base("/site.css") { _text = text; }
            /// <summary>
            /// Each Open returns a new stream over the UTF-8 bytes of the text, so the file can be
            /// read more than once.
            /// </summary>
            public override Stream Open() { return new MemoryStream(Encoding.UTF8.GetBytes(_text)); }
        }

        private class CssHandler : CssStaticFileHandler
        {
            /// <summary>
            /// Send only wraps TransmitFile so the test can call it.
            /// </summary>
            public void Send(System.Web.Hosting.VirtualFile file, HttpResponse response) { TransmitFile(file, response); }
        }

        [Fact]
        public void StylesheetHandler_VersionsQuotedUrlsAndKeepsTheLines()
        {
            Database.Ensure();
            // ExecutingModule is static, so the module set here is visible to the handler and has
            // to be restored afterwards.
            var executing = typeof(PContext).GetProperty("ExecutingModule");
            var previous = executing.GetValue(null, null);
            var node = new NodeData(Guid.NewGuid(), "css" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
            executing.SetValue(null, new LearningCenterModuleFactory().CreateModule(node, typeof(LearningCenterModuleFactory).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql), null);
            var output = new StringWriter();
            try
            {
                new CssHandler().Send(new CssFile("a {\n  background: url(\"img/a.png\");\n}\nb\n{ color: red }"), new HttpResponse(output));
            }
            finally
            {
                executing.SetValue(null, previous, null);
            }
            var version = typeof(LearningCenterModuleFactory).Assembly.GetName().Version;
            // The quotes inside url() are dropped and the assembly version is inserted before the
            // extension. The other lines pass through unchanged and the output ends with a
            // newline. Line breaks are normalised to \n before comparing.
            Assert.Equal("a {\n  background: url(img/a__" + version + ".png);\n}\nb\n{ color: red }\n", output.ToString().Replace(Environment.NewLine, "\n"));
        }
    }
}
