using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CrmAddins.Telleren;
using DeviceTestCommon.Controls;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Storage;
using IXRIRIX.Common.Windows.Controls;
using Xunit;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;

namespace Integrator.Tests.TestApp
{
    public class TellerenAppTests
    {
        [Fact]
        public void MainForm_FindsCreatesLoadsAndSearchesAnAddin_AndRunsADemoCall() => OnUiThread(() =>
        {
            // A first start: no remembered add-in or instances.
            File.Delete(Path.Combine(Path.GetTempPath(), "TELLEREN.settings.json"));
            using (var form = new MainForm())
            {
                form.Show();
                var addins = Field<ComboBoxEx>(form, "comboBoxAddin");
                // Discovery done: the add-in list is usable (no longer under "Please wait...").
                WaitFor(() => addins.Enabled && !Field<Label>(form, "lblWait").Visible && Field<object>(form, "_demo") != null);

                // Legacy add-ins are listed with the features they declare (Hubspot: cache, no live lookup, opens records).
                var hubspot = addins.AllItems.Cast<CrmAddinInfo>().Single(i => i.Type.TypeFullName == "Addins.Hubspot").Type;
                Assert.Equal((true, true, false, true), (hubspot.IsLegacy, hubspot.LegacyCursorFeature, hubspot.LegacySearchFeature, hubspot.LegacyActionFeature));

                // Picking the native add-in fills in its assembly and class and offers a new instance.
                var info = addins.AllItems.Cast<CrmAddinInfo>().Single(i => i.Type.TypeFullName == typeof(MemoryCrm).FullName);
                Assert.Equal("Memory CRM", info.GetDescription());
                addins.SelectedItem = info;
                Assert.Equal((info.Type.AssemblyLocation, info.Type.TypeFullName), (Field<TextBox>(form, "textBoxAssembly").Text, Field<ComboBox>(form, "comboBoxClass").Text));
                var instances = Field<ComboBox>(form, "comboBoxInstance");
                // Entry 0 is "(New instance)"; picking it makes Create build a new add-in.
                instances.SelectedIndex = 0;
                Assert.Equal("(New instance)", instances.Text);
                Click(form, "buttonCreate");
                WaitFor(() => Field<Button>(form, "buttonLoad").Enabled);
                var addin = Field<MemoryCrm>(form, "_addin");
                // The instance is configured with its owner, as its settings page would save it.
                new FileKeyValueStorageFactory(FileName.Temp).GetCrmAddinStorage(addin.Id).SetString("owner", "alice").Wait();
                // Records is static and shared, so it is cleared to make the search below count
                // only these two.
                MemoryCrm.Records.Clear();
                MemoryCrm.Records["Lovelace"] = new Dictionary<string, object> { ["name"] = "Ada Lovelace" };
                MemoryCrm.Records["Turing"] = new Dictionary<string, object> { ["name"] = "Alan Turing" };
                Click(form, "buttonLoad");
                WaitFor(() => Field<Button>(form, "buttonSearch").Enabled);

                // "ada" matches only Ada Lovelace, hence 1 record.
                Field<TextBox>(form, "textBoxFindWho").Text = "ada";
                Click(form, "buttonSearch");
                var log = Field<ObjectTreeView>(form, "_treeView1");
                WaitFor(() => log.Nodes.Cast<TreeNode>().Any(n => n.Text.StartsWith("Search found")));
                // Last is used because earlier searches may have logged their own results.
                var found = log.Nodes.Cast<TreeNode>().Last(n => n.Text.StartsWith("Search found"));
                Assert.StartsWith("Search found 1 records", found.Text);
                Assert.Equal("Ada Lovelace", ((AddressBookRecord[])found.Tag).Single().ContactName);

                // Demo telephony: the demo device joins the host; a call the add-in makes through the host shows in the call control.
                Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPageTelephony");
                Click(form, "buttonLoadDemoDevice");
                var calls = Field<CallControl>(form, "callControl1");
                WaitFor(() => calls.Enabled);
                Click(form, "buttonShowCallControls");
                Assert.True(calls.Visible);
                addin.Host.MakeCall("201");
                var list = Field<ListBox>(calls, "_list");
                // The list and the add-in's call counts update separately, so both are waited for.
                WaitFor(() => list.Items.Count == 1 && addin.CallCounts.Contains(1));
                addin.Host.HangupFirstCall();
                WaitFor(() => list.Items.Count == 0 && addin.CallCounts.Last() == 0);
            }
        });

        private static void Click(Form form, string button) => Field<Button>(form, button).PerformClick();

        /// <summary>
        /// Finds only private instance fields declared on the object's own type; a renamed field
        /// makes GetField return null and the test fail at run time.
        /// </summary>
        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Runs on the UI thread and keeps both Windows Forms messages and awaited continuations
        /// moving while it waits.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, int timeoutMs = 15000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out");
                Application.DoEvents();
                (SynchronizationContext.Current as QueueContext)?.Pump();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Mono's Windows Forms context posts to the thread that first used Windows Forms in the process, which
        /// is another test's: the window tests' awaits continue through this queue, pumped by WaitFor.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            /// <summary>
            /// Posts may come from any thread, so the queue must be thread-safe.
            /// </summary>
            private readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> _posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            /// <summary>
            /// Posting only queues the work; it runs when Pump is called.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue((d, state));

            public void Pump()
            {
                // Callbacks posted while pumping run in the same call, until the queue is empty.
                while (_posted.TryDequeue(out var p))
                    p.Callback(p.State);
            }
        }

        /// <summary>
        /// One UI thread serves every window test in the process, so those tests run one after
        /// another.
        /// </summary>
        private static readonly BlockingCollection<Action> UiQueue = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            var queue = new BlockingCollection<Action>();
            var t = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new QueueContext());
                // The queue is never completed, so this loop runs for the life of the process; the
                // thread is a background thread, so it does not keep the process alive.
                foreach (var action in queue.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and the apartment must be set
            // before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return queue;
        }

        internal static void OnUiThread(Action body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            UiQueue.Add(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    done.Set();
                }
            });
            // After a timeout the body keeps the UI thread busy, and later window tests wait
            // behind it.
            Assert.True(done.Wait(90000), "the window test did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
