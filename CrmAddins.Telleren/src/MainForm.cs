/*
 * A Windows Forms test bench for CRM addins. At startup it lists the native and legacy addins it
 * finds, then creates one instance of a chosen addin class and loads it with per-instance
 * key-value storage. After that it drives whichever feature interfaces the instance implements:
 * search, cursor caching, appointments, actions, record edits and related data. Every result,
 * timing and failure becomes a node in an object tree, and selecting a node feeds back into the
 * controls by filling search boxes or enabling the buttons that apply to it. The work has to run
 * in order (create, then optionally configure, then load, then features), and the enabled state of
 * the buttons keeps that order. A local web server and a demo telephony device are also offered to
 * addins through the shared host.
 */
namespace CrmAddins.Telleren
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Button = System.Windows.Forms.Button; using TextBox = System.Windows.Forms.TextBox; using DialogResult = System.Windows.Forms.DialogResult;

    using CrmAddin.Legacy;

    using Device.Demo;
    using DeviceTestCommon.Controls;

    using Newtonsoft.Json.Linq;

    using IXRIRIX.Presentation.ViewModels;
    using IXRIRIX.Presentation.Windows.Fragments;

    using CrmAddins.Telleren.Properties;

    using IXRIRIX.AddinHost;
    using IXRIRIX.Common;
    using IXRIRIX.Common.Core;
    using IXRIRIX.Common.CrmAddin;
    using IXRIRIX.Common.Device;
    using IXRIRIX.Common.Extensibility.WebServer;
    using IXRIRIX.Common.Extensions;
    using IXRIRIX.Common.Graphics;
    using IXRIRIX.Common.Graphics.Primitives;
    using IXRIRIX.Common.Localization;
    using IXRIRIX.Common.Logging;
    using IXRIRIX.Common.Misc;
    using IXRIRIX.Common.Networking;
    using IXRIRIX.Common.OAuth;
    using IXRIRIX.Common.IO;
    using IXRIRIX.Common.Platform;
    using IXRIRIX.Common.Storage;
    using IXRIRIX.Common.Windows.Controls;
    using IXRIRIX.Common.Windows.CrmAddins;
    using IXRIRIX.Common.Windows.Extensions;
    using IXRIRIX.Common.Windows.Misc;
    using IXRIRIX.Common.Windows.OAuth;
    using UC.Domain;
    using UC.Domain.Blobs.ConfigurationBlob;
    using UC.Domain.Models;
    using IXRIRIX.Extensibility.WebServer.Default;

    /// <summary>
    /// The form holds at most one live addin, in _addin. Creating, changing class, unloading and
    /// closing all go through UnloadExisting first, so the old instance is released before a new
    /// one takes its place.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Addin storage lives under the temp location, one store per instance id.
        /// </summary>
        private readonly IKeyValueStorageFactory _keyValueStorageFactory =
            new FileKeyValueStorageFactory(FileName.Temp);

        /// <summary>
        /// One callback factory is shared by every addin created from this form and is handed to
        /// the test constructor in ButtonCreate_Click.
        /// </summary>
        private readonly ICallbackFactory _callbackFactory = new WindowsCallbackFactory();

        /// <summary>
        /// Fixed local HTTP and HTTPS base addresses. The listen and stop buttons run and cancel
        /// this same server.
        /// </summary>
        private readonly IWebServerExtensibility _webServer = new DefaultWebServer(
                "http://localhost:10088/",
                "https://localhost:10443/");

        /// <summary>
        /// Maps an addin's type full name to its six-character feature string, so the owner-draw
        /// handler reflects over each type's interfaces at most once, however often the list
        /// repaints.
        /// </summary>
        private readonly Dictionary<string, string> _cachedFeatures = new Dictionary<string, string>()
        {
            { "", "" }
        };

        /// <summary>
        /// Token source for the cursor run started by the cache button. The cancel button cancels
        /// it, and DoCache polls it between pages and operations while the run is in progress.
        /// </summary>
        private CancellationTokenSource _cancelCache;
        
        /// <summary>
        /// Replaced on each listen. Cancelling it is the only way the stop button ends the web
        /// server, and the Disposed handler disposes whichever one is current.
        /// </summary>
        private CancellationTokenSource _webServerCanceller;
        
        /// <summary>
        /// The addin instance currently created, or null when there is none. UnloadExisting clears
        /// it before unloading starts, so a second unload finds nothing to release.
        /// </summary>
        private ICrmAddin _addin;
        
        /// <summary>
        /// Saved addin and instance choices, loaded once in MainForm_Load. They are indexed first
        /// by class name, then by instance id, and saved after every change to the last addin, the
        /// last instance or the cache time.
        /// </summary>
        private TellerenSettings settings;
        /// <summary>
        /// Session the addin host is built on. It is created off the UI thread at the end of
        /// MainForm_Load.
        /// </summary>
        private UcSession _ucSession;
        /// <summary>
        /// Host handed to each created addin. The create handler sets its Area from my tel, and the
        /// demo-device handler adds and removes the device on it.
        /// </summary>
        private DemoAddinHost _addinHost;
        /// <summary>
        /// Demo telephony device. It is created during load but only loaded and registered from the
        /// telephony tab.
        /// </summary>
        private DemoDevice _demo;
        /// <summary>
        /// Created for each search and set back to null when DoSearch ends, so it is non-null only
        /// while a search runs.
        /// </summary>
        private CancellationTokenSource _cancelSearch;
        /// <summary>
        /// Container for designer components such as the timer. Dispose releases it.
        /// </summary>
        private IContainer components;
        private Label lblWait;
        private Label label17;
        private Label label16;
        private Label label15;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Button buttonUnload;
        private Button buttonCreate;
        private Button buttonConfigNew;
        private Button buttonBrowse;
        private TextBox textBoxAssembly;
        private Button buttonLoad;
        private ComboBox comboBoxClass;
        private PictureBox pictureBoxPicture;
        private OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private Panel panel1;
        private SplitContainer splitContainer1;
        /// <summary>
        /// The object tree that serves as the main log. LogEvent adds nodes to it, and the selected
        /// node's tag decides which record, field or action buttons are enabled.
        /// </summary>
        private ObjectTreeView _treeView1;
        /// <summary>
        /// Receives Logger output at Debug level and above, through the grid target added in the
        /// constructor.
        /// </summary>
        private DataGridView logDataGridView;
        private ComboBox comboBoxInstance;
        /// <summary>
        /// Owner-drawn list of discovered addins. Its AllItems holds the CrmAddinInfo entries,
        /// which are added only once discovery in MainForm_Load has finished.
        /// </summary>
        private ComboBoxEx comboBoxAddin;
        private TabControl tabControl1;
        private TabPage tabPageSearch;
        private CheckBox newSearchCheckBox;
        private Label label8;
        private TextBox textBoxContactId;
        private Label label1;
        private TextBox textBoxFindEmail;
        private Label label6;
        private Label label4;
        private Label label3;
        private TextBox textBoxFindWho;
        private TextBox textBoxFindLimit;
        private TextBox textBoxFindTel;
        private Button buttonSearch;
        private TabPage tabPageModify;
        private ComboBox comboBoxNewContactType;
        private Label label19;
        private Button ButtonNewContact;
        private TabPage tabPageCursor;
        private TabPage tabPageAppts;
        private TabPage tabPageAction;
        private TabPage tabPageHttp;
        /// <summary>
        /// Holds the "since" time of the selected instance, in UTC. Create and cache write it,
        /// clear resets it, and the cache run parses it.
        /// </summary>
        private MaskedTextBox maskedTextBoxCacheSince;
        private Button buttonClearCache;
        private Label label18;
        private Button buttonCacheCancel;
        private Button buttonCache;
        private Label label25;
        private Label label26;
        private DateTimePicker dateTimePickerApptFrom;
        private DateTimePicker dateTimePickerApptTo;
        private Button buttonGetAppts;
        private Button buttonDoAction;
        private Button buttonHttpStop;
        private Button buttonHttpListen;
        private TextBox textBoxHttpPrefix;
        private Label label7;
        private TabPage tabPageTelephony;
        private Button buttonLoadDemoDevice;
        private Button buttonShowCallControls;
        /// <summary>
        /// Hidden until toggled from the telephony tab. It is bound to the demo device once that
        /// device has loaded.
        /// </summary>
        private CallControl callControl1;
        private CheckBox checkBoxPictures;
        private TextBox textBoxOffset;
        private Label label2;
        private Button buttonGetActions;
        private Button buttonDelete;
        private Button buttonUpdate;
        private Label labelCursorProgress;
        /// <summary>
        /// Ranges from -1 to 1000 and starts at 3. DoCache uses the value both as the requested
        /// page size and as the threshold for a full page.
        /// </summary>
        private NumericUpDown numericUpDownCursorMaxPageSize;
        private Label label5;
        private Label label21;
        private TextBox textBoxFindWhat;
        private Label label20;
        private TextBox textBoxFindWhere;
        /// <summary>
        /// Shows the record selected in the tree. TreeView1_AfterSelect sets this label together
        /// with the action and related labels.
        /// </summary>
        private RoundedLabel modifyRecord;
        private RoundedLabel actionAction;
        private RoundedLabel actionRecord;
        private Label label22;
        /// <summary>
        /// Editing this rewrites the tail of my tel through TextBoxMyExtn_TextChanged. The demo
        /// device also takes it as its internal tel.
        /// </summary>
        private TextBox textBoxMyExtn;
        private TabPage tabPageRelated;
        private Button buttonGetRelatedData;
        private RoundedLabel relatedRecord;
        private NumericUpDown numericUpDownRelatedDataCount;
        private Label label27;
        private Label label24;
        /// <summary>
        /// Refilled with the selected record type's related types. The checked entries are the
        /// relation kinds sent by both related-data buttons.
        /// </summary>
        private CheckedListBox checkedListBoxRelatedDataTypes;
        private NumericUpDown numericUpDownRelatedDataOffset;
        private Label label28;
        private Label label31;
        private TextBox textBoxRelatedEmail;
        private Button buttonSearchRelatedData;
        private DateTimePicker DateTimePickerRelFrom;
        private DateTimePicker DateTimePickerRelTo;
        private Label label29;
        private Label label14;
        private Label label23;
        /// <summary>
        /// The user's own number. It sets the host area on create, supplies the area for search
        /// numbers, gets its tail replaced by the extension, and becomes the demo device's external
        /// tel.
        /// </summary>
        private TextBox textBoxMyTel;

        /// <summary>
        /// Builds the controls and hooks up logging, the UI context and OAuth. The addin list stays
        /// disabled until MainForm_Load finishes discovery.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
            // The cache and web-server token sources are disposed with the form.
            this.Disposed += (s, a) =>
            {
                this._cancelCache?.Dispose();
                this._webServerCanceller?.Dispose();
            };
            // Log lines at Debug level and above go to the grid.
            Logger.Targets.Add(
                new DataGridViewLoggerTarget(this.logDataGridView)
                {
                    CurrentLevel = LogLevel.Debug
                });

            UiContext.Initialize();

            // Registers the Windows OAuth provider before any addin can be created, since addins
            // are only built later from button handlers.
            OAuthProvider.Initialize(new WindowsOAuthProvider());

            // Until discovery fills the list, it stays disabled and shows placeholder text,
            // alongside the wait label set in the designer.
            this.comboBoxAddin.Enabled = false;
            this.comboBoxAddin.Text = "Loading";
        }
        
        /// <summary>
        /// Runs in four stages: load settings, discover addins, restore the last used addin, then
        /// build the host, session and demo device. As an async void handler it yields to the
        /// message loop at each await, so the form is usable between stages.
        /// </summary>
        private async void MainForm_Load(object sender, EventArgs e)
        {
            // Settings come first because the restore step below reads LastAddinId from them.
            this.settings = await TellerenSettings.Load().ConfigureAwait(true);

            var sw = Stopwatch.StartNew();

            // Discovery scans assemblies, so it runs on a pool thread. ConfigureAwait(true)
            // returns to the UI thread before the combo box is touched.
            var xs = await Task<CrmAddinInfo[]>.Run(
                         () => DiscoverAddins()).ConfigureAwait(true);

            // The button is held in a local, and the handler below closes over that local.
            var btn = this.buttonCreate;
            // Create is enabled only when the typed text exactly equals the full type name of a
            // discovered addin.
            this.comboBoxAddin.TextChanged += (s, a) =>
                {
                    // string.Equals here is ordinal and case-sensitive, so a type name typed in
                    // different case leaves create disabled.
                    btn.Enabled = (!string.IsNullOrEmpty(this.comboBoxAddin.Text)) &&
                                  
                                      (this.comboBoxAddin.AllItems.Cast<CrmAddinInfo>()
                                          .Any(i => i.Type.TypeFullName.Equals(this.comboBoxAddin.Text)));
                };
            this.comboBoxAddin.AllItems.AddRange(xs);

            this.comboBoxAddin.Enabled = true;
            this.lblWait.Visible = false;
            // Finds the addin whose type full name equals the remembered LastAddinId, compared
            // ordinally. Entries without a type are skipped through the null-conditional chain.
            // The result is null when nothing matches or nothing was remembered.
            var addin =
                this.comboBoxAddin.AllItems
                    .Cast<CrmAddinInfo>()
                    .FirstOrDefault(
                        a => a.Type?.TypeFullName?.Equals(this.settings.LastAddinId, StringComparison.Ordinal) == true);

            this.comboBoxAddin.Text =
            this.comboBoxAddin.SelectedItem != null
                ? ((CrmAddinInfo)this.comboBoxAddin.SelectedItem).Type.TypeFullName
                : null;
            // Selecting the restored addin runs ComboBoxAddin_SelectedIndexChanged, which sets the
            // assembly path and the class for it.
            this.comboBoxAddin.SelectedItem = addin;

            // The host, session and demo device are built off the UI thread. Until this completes,
            // _addinHost and _demo are still null.
            await Task.Run(
                () =>
                {
                    // The host wraps this session, so the session has to exist first.
                    this._ucSession = new UcSession();
                    this._addinHost = new DemoAddinHost(this._ucSession);
                    // The device is only constructed here. Loading it waits for the telephony
                    // tab's button.
                    this._demo = new DemoDevice();
                }).ConfigureAwait(true);
        }

        /// <summary>
        /// Builds the list shown in the addin selector from two sources: types found by
        /// TypeEnumerator and addins reported by the legacy client. Both sources are merged into
        /// one array.
        /// </summary>
        private static CrmAddinInfo[] DiscoverAddins()
        {
            try
            {
                // ToArray forces the whole merged sequence, including the legacy enumeration,
                // while the client is still inside the using block. A lazy result returned from
                // here would be read after the client was disposed.
                using (var client = new WindowsLegacyClient())
                {
                    var legacyAddins = client.EnumerateAddins();
                    // Native addins come first, sorted by description, then legacy addins, sorted
                    // on their own. Any failure, including in legacy enumeration, returns an empty
                    // array, so nothing is listed.
                    return TypeEnumerator.CrmAddins.Select(s => s.Info)
                               .OrderBy(a => a.GetDescription())
                               .AsEnumerable()
                               .Concat(legacyAddins.OrderBy(a => a.GetDescription()))
                               .ToArray();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "discover legacy addins");
            }

            return Array.Empty<CrmAddinInfo>();
        }

        /// <summary>
        /// Points the assembly box and class list at the chosen addin. It runs on selection changes
        /// and, through ComboBoxAddin_TextChanged, on every text change in the selector too.
        /// </summary>
        private void ComboBoxAddin_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty selector text drops the list open so the user can pick.
                if (string.IsNullOrEmpty(this.comboBoxAddin.Text))
                {
                    Console.WriteLine("Opening");
                    this.comboBoxAddin.DroppedDown = true;
                }

                if (this.comboBoxAddin.SelectedItem == null)
                {
                    return;
                }

                // The selected item is matched by reference against AllItems, so only entries that
                // came from discovery go on to set the assembly path.
                var addin = this.comboBoxAddin.AllItems.Cast<CrmAddinInfo>()
                    .FirstOrDefault(itm => itm == this.comboBoxAddin.SelectedItem);
                if (addin == null)
                {
                    return;
                }

                // Setting the assembly path raises TextBoxAssembly_TextChanged, which refills the
                // class list. The class can only be selected after that.
                if (!addin.Type.IsLegacy)
                {
                    this.textBoxAssembly.Text = addin.Type.AssemblyLocation;
                    this.comboBoxClass.SelectedIndex = this.comboBoxClass.FindStringExact(addin.Type.TypeFullName);
                }
                else
                {
                    // Every legacy addin goes through the LegacyAddin wrapper. Its assembly path
                    // is the value TextBoxAssembly_TextChanged and ButtonCreate_Click recognise as
                    // legacy mode.
                    this.textBoxAssembly.Text = typeof(LegacyAddin).Assembly.Location;
                }

                this.comboBoxClass.SelectedIndex = this.comboBoxClass.FindStringExact(addin.Type.TypeFullName);
            }
            catch (Exception ex)
            {
                // Errors here go to a message box rather than to the tree log.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the class list for the path in the assembly box. In legacy mode it uses the
        /// discovered legacy entries; otherwise it loads the file and reflects over its exported
        /// types. Setting the box's text from the addin selector or the browse button both end up
        /// here.
        /// </summary>
        private void TextBoxAssembly_TextChanged(object sender, EventArgs e)
        {
            // The legacy wrapper's own assembly path marks legacy mode. The class list then holds
            // the legacy type names instead of types reflected from a file. Paths are compared
            // ignoring case, as Windows paths are.
            if (this.textBoxAssembly.Text.Equals(typeof(LegacyAddin).Assembly.Location, StringComparison.OrdinalIgnoreCase))
            {
                this.comboBoxClass.Items.Clear();
                this.Text = "CRM Addins Test App - " + typeof(LegacyAddin).FullName;
                this.comboBoxClass.Items.AddRange(
                    this.comboBoxAddin.AllItems.Select(i => i as CrmAddinInfo)
                                            .Where(i => i.Type.IsLegacy)
                                            .Select(l => l.Type.TypeFullName)
                                            .ToArray());
                return;
            }

            // A path that does not name an existing file changes nothing. While a path is being
            // typed, the class list keeps its old contents until the text names a real file.
            if (!File.Exists(this.textBoxAssembly.Text))
            {
                return;
            }

            this.comboBoxClass.Items.Clear();
            // Both steps are logged, so a slow or failing load shows which step it reached.
            this.LogEvent($"Loading assembly '{this.textBoxAssembly.Text}'...");

            var assembly = Assembly.LoadFile(this.textBoxAssembly.Text);
            this.Text = "CRM Addins Test App - " + assembly.FullName;

            // The working directory moves to the addin's folder, so relative paths the addin uses
            // resolve next to its assembly.
            Environment.CurrentDirectory = Path.GetDirectoryName(this.textBoxAssembly.Text);
            this.LogEvent($"Getting types from assembly '{this.textBoxAssembly.Text}'...");

            // Only public types deriving from CrmAddinBase are offered.
            this.comboBoxClass.Items.AddRange(
                assembly.GetExportedTypes().Where(t => t.IsSubclassOf(typeof(CrmAddinBase)))
                    .Select(t => t.FullName).ToArray());
        }

        /// <summary>
        /// Changing the class unloads the current addin first, then rebuilds the instance list from
        /// the ids saved for that class. A class selection of -1 (nothing selected) stops after the
        /// unload.
        /// </summary>
        private void ComboBoxClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UnloadExisting();
            if (-1 == this.comboBoxClass.SelectedIndex)
            {
                return;
            }

            this.comboBoxInstance.Items.Clear();
            // Index 0 is always "(New instance)". Saved instance ids follow it. FindStringExact
            // gives -1 when the remembered id is missing, which leaves nothing selected.
            this.comboBoxInstance.Items.Add("(New instance)");
            this.comboBoxInstance.SelectedIndex = 0;
            // The indexer is keyed by the class text, the type full name shown in the list.
            // ButtonCreate_Click and the cache handlers use the same key.
            var ai = this.settings[this.comboBoxClass.Text];
            if (ai.Instances.Count > 0)
            {
                this.comboBoxInstance.Items.AddRange(ai.Instances.ToArray());
                if (!string.IsNullOrEmpty(ai.LastInstanceId))
                {
                    this.comboBoxInstance.SelectedIndex = this.comboBoxInstance.FindStringExact(ai.LastInstanceId);
                }
            }

            this.buttonCreate.Enabled = this.comboBoxInstance.Enabled = true;
        }

        /// <summary>
        /// Every result and failure in the form goes through here. The message and optional object
        /// become a node in the object tree, and the current selection is scrolled into view.
        /// </summary>
        private void LogEvent(string log, object data = null)
        {
            this._treeView1.AddObjectNode(log, data);
            // TreeView1_NodeCreated may have just moved the selection onto the new node, and this
            // keeps that latest entry on screen.
            this._treeView1.SelectedNode?.EnsureVisible();
        }

        /// <summary>
        /// Releases the current addin, if any, and puts the controls back in the state before
        /// create. Because it is async void, callers carry on as soon as the first await is
        /// reached, with _addin already null.
        /// </summary>
        private async void UnloadExisting()
        {
            if (null != this._addin)
            {
                // The field is cleared before the await. A second call made during the unload, for
                // example from a class change, then finds nothing to unload.
                var addin = this._addin;
                this._addin = null;
                try
                {
                    // Unload runs on a pool thread. If it throws, the failure is logged but the
                    // instance is still disposed and released.
                    this.LogEvent("Unloading addin...");
                    var timer = Stopwatch.StartNew();
                    await Task.Run(() => addin.Unload()).ConfigureAwait(true);
                    this.LogEvent($"Unloaded existing addin in {timer.Elapsed}");
                }
                catch (Exception ex)
                {
                    this.LogEvent("UNLOAD FAILED", ex);
                }

                (addin as IDisposable)?.Dispose();
                // A create that ran during the await may have set a new addin. In that case the
                // method returns here, leaving that addin's buttons as they are instead of
                // resetting them.
                if (null != this._addin)
                {
                    return;
                }
            }

            // After unloading, the feature tabs and lifecycle buttons are off and the selection
            // controls are on, ready to create again.
            var controls = new Control[]
                               {
                                   this.tabPageAction, this.tabPageAppts, this.tabPageCursor,
                                   this.tabPageModify, this.tabPageSearch
                               };
            foreach (var control in controls)
            {
                control.Enabled = false;
            }

            this.buttonLoad.Enabled = this.buttonSearch.Enabled = this.buttonCache.Enabled =
                this.buttonUnload.Enabled = this.buttonConfigNew.Enabled = false;
            this.buttonCreate.Enabled = this.comboBoxInstance.Enabled = this.textBoxMyTel.Enabled =
                this.comboBoxClass.Enabled = true;
        }

        /// <summary>
        /// Builds an addin instance for the selected class and instance id, records the choice in
        /// settings, and enables configure, load and unload. The feature tabs wait for
        /// ButtonLoad_Click.
        /// </summary>
        private async void ButtonCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // This call is not awaited. UnloadExisting clears _addin at once and finishes
                // unloading the old instance in the background.
                this.UnloadExisting();
                this.buttonCreate.Enabled = this.textBoxMyTel.Enabled = this.comboBoxInstance.Enabled =
                    this.comboBoxClass.Enabled = false;
                // For a saved instance, the id is the text shown in the list.
                var instanceId = this.comboBoxInstance.Text;
                var ai = this.settings[this.comboBoxClass.Text];
                // Choosing "(New instance)" makes a fresh GUID id, which is added to the list and
                // selected so it becomes a saved instance.
                if (0 == this.comboBoxInstance.SelectedIndex)
                {
                    instanceId = Guid.NewGuid().ToString();
                    this.comboBoxInstance.SelectedIndex = this.comboBoxInstance.Items.Add(instanceId);
                }

                this.settings.LastAddinId = this.comboBoxClass.Text;
                ai.LastInstanceId = instanceId;
                // Shows the cache start time stored for this instance in the cursor tab's box.
                this.maskedTextBoxCacheSince.Text = ai[instanceId].LastCache;
                // Settings are saved before the addin is constructed, so the last addin and
                // instance are remembered even if creation fails.
                await this.settings.Save().ConfigureAwait(true);
                var timer1 = Stopwatch.StartNew();

                // The host's area comes from "my tel" and is set before any constructor runs, so a
                // new addin sees it.
                this._addinHost.Area = AreaProvider.Default.CreateArea(this.textBoxMyTel.Text);

                // The legacy path is compared with ==, so only the exact path string set by the
                // selector marks legacy mode here.
                if (this.textBoxAssembly.Text == typeof(LegacyAddin).Assembly.Location)
                {
                    // First throws when no legacy entry has this type name, and the catch below
                    // logs that as a create failure.
                    var addin = this.comboBoxAddin.AllItems.Cast<CrmAddinInfo>().First(i => i.Type?.IsLegacy == true && i.Type.TypeFullName == this.comboBoxClass.Text);
                    this.LogEvent($"Creating instance of legacy '{addin.Type.TypeFullName}'...");
                    this._addin = new LegacyAddin(instanceId, addin.Type, this._addinHost);
                }
                else
                {
                    // GetType looks the class up by its full name in the assembly loaded from the
                    // path in the box.
                    var type = Assembly.LoadFrom(this.textBoxAssembly.Text).GetType(this.comboBoxClass.Text);
                    this.LogEvent($"Creating instance of '{this.comboBoxClass.Text}'...");

                    // Try and create with a test constructor first...
                    this._addin = (ICrmAddin)type.CreateInstanceWithBestAvailableConstructor(
                                      instanceId,
                                      new DefaultHttpClientFactory(),
                                      this._callbackFactory,
                                      _webServer,
                                      this._addinHost);
                    // fall back to default constructor...
                    if (this._addin == null)
                    {
                        this._addin = (ICrmAddin)Activator.CreateInstance(type);
                    }

                }

                timer1.Stop();
                // The caption shows the runtime type of the instance. For legacy addins that is
                // the LegacyAddin wrapper, not the legacy type name.
                this.Text = "CRM Addins Test App - " + this._addin.GetType().AssemblyQualifiedName;
                this.LogEvent($"Created instance in {timer1.Elapsed}");
                // Only configure, load and unload are enabled at this stage. Feature tabs stay off
                // until the addin has loaded.
                this.buttonUnload.Enabled = this.buttonConfigNew.Enabled = this.buttonLoad.Enabled = true;
            }
            catch (Exception ex)
            {
                this.LogEvent("CREATE FAILED", ex);
                // After a failure, selection is unlocked again so another class or instance can be
                // tried.
                this.buttonCreate.Enabled = this.textBoxMyTel.Enabled =
                    this.comboBoxClass.Enabled = this.comboBoxInstance.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the created addin with its key-value storage, then turns on each feature tab and
        /// button that matches an interface the instance implements. It also fills the new-record
        /// type list.
        /// </summary>
        private async void ButtonLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Load stays disabled after this, even on failure. Afterwards it can run again
                // only through a new create or through the reload offered by the configure dialog.
                this.buttonLoad.Enabled = false;
                this.LogEvent("Loading addin...");
                var timer = Stopwatch.StartNew();

                // Storage is keyed by the addin's Id. The configure dialog and the instance dump
                // use the same key.
                await this._addin.Load(this._keyValueStorageFactory.GetCrmAddinStorage(this._addin.Id)).ConfigureAwait(true);

                timer.Stop();
                // The loaded addin is attached to the log node, so its properties can be browsed
                // in the tree.
                this.LogEvent($"Loaded in {timer.Elapsed}", this._addin);
                // Each feature tab is enabled only if the instance implements the matching
                // interface.
                this.tabPageCursor.Enabled = this._addin is ICursorFeature;
                this.buttonCache.Enabled = this._addin is ICursorFeature;
                this.tabPageSearch.Enabled = this._addin is ISearchFeature;
                this.buttonSearch.Enabled = this._addin is ISearchFeature;
                this.tabPageAction.Enabled = this._addin is IActionFeature;
                this.tabPageAppts.Enabled = this._addin is IAppointmentFeature;
                this.buttonGetAppts.Enabled = this._addin is IAppointmentFeature;
                
                this.tabPageModify.Enabled = this._addin is IModifyFeature;
                this.comboBoxNewContactType.Enabled = this._addin is IModifyFeature;

                this.tabPageRelated.Enabled = this._addin is IRelatedDataFeature;

                this.comboBoxNewContactType.Items.Clear();
                // Only record types the addin can create are offered. A null RecordTypes gives an
                // empty list.
                this.comboBoxNewContactType.Items.AddRange(this._addin.RecordTypes?.Where(rt => rt.CanCreate).Select(rt => rt.Name)?.ToArray() ?? Array.Empty<string>());
            }
            catch (Exception ex)
            {
                this.LogEvent("LOAD FAILED", ex);
            }
        }

        /// <summary>
        /// Builds search parameters from the search tab and runs the search on the addin. The
        /// search is raced against the cancel token so the button can stop waiting on a slow
        /// search. Blank text boxes become null parameters, and the space-separated boxes become
        /// word arrays.
        /// </summary>
        private async Task DoSearch()
        {
            try
            {
                this.LogEvent("Searching...");
                var timer = Stopwatch.StartNew();
                // The as-cast yields null for addins without search. The search button, however,
                // is enabled only for ISearchFeature instances in ButtonLoad_Click.
                var searchable = this._addin as ISearchFeature;
                var count = 1;
                // Runs count identical searches at once and flattens their records into one array.
                // With count 1 this is a single search. Convert.ToInt32 on the limit and offset
                // boxes throws for non-numeric text, and the catch below logs it.
                var search1 = Task.WhenAll(
                    Enumerable.Range(1, count).Select(
                        i => searchable.Search(
                            new SearchParameters
                            {
                                EmailAddress = this.textBoxFindEmail.Text.NullIfEmpty(),
                                Places = this.textBoxFindWhere.Text.NullIfEmpty()?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                                Others = this.textBoxFindWhat.Text.NullIfEmpty()?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                                Count = Convert.ToInt32(this.textBoxFindLimit.Text, CultureInfo.CurrentCulture.NumberFormat),
                                Names = this.textBoxFindWho.Text.NullIfEmpty()?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                                TelephoneNumber = string.IsNullOrEmpty(this.textBoxFindTel.Text)
                                                      ? null
                                                      : AreaProvider.Default.CreateNumber(
                                                          this.textBoxFindTel.Text,
                                                          AreaProvider.Default.CreateArea(
                                                              this.textBoxMyTel.Text)),
                                Query = string.IsNullOrEmpty(this.textBoxFindTel.Text) ? null : this.textBoxFindTel.Text.ExtractPhoneNumber(),
                                Id = this.textBoxContactId.Text.NullIfEmpty(),
                                Offset = Convert.ToInt32(this.textBoxOffset.Text, CultureInfo.CurrentCulture.NumberFormat),
                                WithPictures = this.checkBoxPictures.Checked
                            }))).ContinueWith(abrs => abrs.Result.SelectMany(abr => abr).ToArray());

                // This source completes only when the search token is cancelled, giving WhenAny
                // something to race against. RunContinuationsAsynchronously keeps the awaiting
                // code from running inline inside the Cancel() call of the click handler.
                var cancel = new TaskCompletionSource<AddressBookRecord[]>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Cancelling only stops waiting. The addin's search task is not told and is left
                // to finish on its own. Disposing the registration unhooks the callback once
                // either side has won.
                using (var registration = this._cancelSearch.Token.Register(state => ((TaskCompletionSource<AddressBookRecord[]>)state).TrySetResult(null), cancel))
                {
                    // WhenAny does not throw for a failed search. A faulted search comes back as
                    // the winning task and throws only when it is awaited below.
                    var task = await Task.WhenAny(search1, cancel.Task).ConfigureAwait(true);
                    timer.Stop();
                    if (task == cancel.Task)
                    {
                        this.LogEvent($"Search cancelled after {timer.Elapsed}");
                        throw new OperationCanceledException(this._cancelSearch.Token);
                    }

                    // Awaiting the finished task unwraps the merged record array, or rethrows the
                    // search's exception into the catch below.
                    var ro = await task;
                    this.LogEvent($"Search found {ro.Length} records in {timer.Elapsed}", ro);
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("ERROR: " + ex.Message, ex);
            }
            finally
            {
                this.buttonSearch.Text = "Search";
                // Clearing the source is what returns the button to "start a new search" mode. It
                // runs whether the search finished, failed or was cancelled.
                this._cancelSearch.Dispose();
                this._cancelSearch = null;
            }
        }

        /// <summary>
        /// Switches between starting and cancelling a search, depending on whether _cancelSearch is
        /// set.
        /// </summary>
        private async void ButtonSearch_ClickAsync(object sender, EventArgs e)
        {
            try
            {
                // While a search is running the same button acts as Cancel. The running DoSearch
                // finishes the cleanup in its finally block.
                if (this._cancelSearch != null)
                {
                    this.buttonSearch.Text = "Search";
                    this._cancelSearch.Cancel();
                    return;
                }

                // The source has to exist before DoSearch runs, because DoSearch registers on its
                // token and disposes it at the end.
                this._cancelSearch = new CancellationTokenSource();
                this.buttonSearch.Text = "Cancel";
                await this.DoSearch();
            }
            catch (Exception ex)
            {
                this.LogEvent("SEARCH FAILED", ex);
                this.buttonSearch.Text = "Search";
            }
        }

        /// <summary>
        /// Runs an addin cursor from the stored "since" time and pages through it on a pool thread
        /// until the cursor is exhausted or cancelled. Counts are reported along the way. Cache and
        /// cancel trade enabled state for the length of the run.
        /// </summary>
        private async void ButtonCache_Click(object sender, EventArgs e)
        {
            var wholeTimer = Stopwatch.StartNew();
            try
            {
                // A direct cast, so an addin without cursor support throws here and is logged as a
                // cache failure.
                var cacheable = (ICursorFeature)this._addin;
                // The using block disposes the source once the cursor run ends. The cancel button
                // is disabled in the finally block, so it cannot be pressed after that.
                using (this._cancelCache = new CancellationTokenSource())
                {
                    this.buttonCache.Enabled = false;
                    this.buttonCacheCancel.Enabled = true;

                    // If the box does not parse as a date, DateTime.MinValue is used, which asks
                    // the cursor for everything.
                    var cacheStart = DateTime.MinValue;
                    var v = DateTime.TryParse(this.maskedTextBoxCacheSince.Text, out var since) ? since : (object)null; // ValidateText: not implemented in Mono
                    if (v is DateTime d)
                    {
                        cacheStart = d;
                    }

                    // The new "since" time is stored before the cursor runs, so the next run
                    // starts from when this run began rather than when it ended. The "u" format
                    // ("yyyy-MM-dd HH:mm:ssZ") matches the box's "0000-00-00 00:00:00Z" mask.
                    this.settings[this.comboBoxClass.Text][this.comboBoxInstance.Text].LastCache =
                        DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture.DateTimeFormat);
                    await this.settings.Save().ConfigureAwait(true);
                    this.maskedTextBoxCacheSince.Text =
                        this.settings[this.comboBoxClass.Text][this.comboBoxInstance.Text].LastCache;

                    // MaxPageSize is the spinner value as an int, so -1 is passed to the addin
                    // unchanged. From is the parsed time, or DateTime.MinValue.
                    var cursor = cacheable.GetCursor(
                        new CursorParameters()
                        {
                            MaxPageSize = decimal.ToInt32(this.numericUpDownCursorMaxPageSize.Value),
                            From = cacheStart
                        });
                    this.SmartInvoke(() => this.LogEvent($"Created cursor in {wholeTimer.Elapsed}"));

                    // The paging loop runs off the UI thread. ConfigureAwait(true) brings the log
                    // line below back onto the UI thread.
                    await Task.Run(() => this.DoCache(cursor)).ConfigureAwait(true);
                    this.LogEvent($"Reached end of cursor in {wholeTimer.Elapsed}");
                }
            }
            catch (OperationCanceledException)
            {
                // Reached when cancellation surfaces as an exception, for example if MoveNext
                // throws on a cancelled token. A cancel noticed between operations ends the loop
                // normally, and then the end-of-cursor line is logged instead.
                this.LogEvent($"Cache canceled in {wholeTimer.Elapsed}");
            }
            catch (Exception ex)
            {
                this.LogEvent($"CACHE FAILED in {wholeTimer.Elapsed}", ex);
            }
            finally
            {
                this.buttonCacheCancel.Enabled = false;
                this.buttonCache.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a pool thread (see the caller), so every UI update goes through SmartInvoke.
        /// Counters are cumulative across pages and are shown after each page.
        /// </summary>
        private async Task DoCache(ICursor cursor)
        {
            // One timer is restarted for each page, so each log line shows how long that page took
            // to fetch and count.
            var pageTimer = Stopwatch.StartNew();
            var added = 0;
            var deleted = 0;
            var changed = 0;
            var pages = 0;

            // Cancellation is checked between pages and between operations, so a cancel stops at
            // the next operation rather than mid-call.
            while (!this._cancelCache.IsCancellationRequested)
            {
                pageTimer.Restart();
                // A null page counts as an empty page. With a maximum of 1 or more it then fails
                // the check below and ends the loop.
                var ops = await cursor.MoveNext(this._cancelCache.Token).ConfigureAwait(true) ?? Array.Empty<CursorOperation>();

                // Only the operation type is counted. The operations themselves go to the log node
                // for inspection.
                foreach (var op in ops)
                {
                    if (this._cancelCache.IsCancellationRequested)
                    {
                        break;
                    }

                    switch (op.OperationType)
                    {
                        case CursorOperationType.Add:
                            added++;
                            break;
                        case CursorOperationType.Change:
                            changed++;
                            break;
                        case CursorOperationType.Delete:
                            deleted++;
                            break;
                        case CursorOperationType.Reset:
                            // Reset means the cursor is starting over, so the running totals start
                            // again from zero.
                            added = changed = deleted = 0;
                            break;
                        // Operation types other than the four above are not counted.
                        default:
                            break;
                    }
                }

                pageTimer.Stop();
                // Every MoveNext call counts as a page, including the last short or empty one.
                // Pages of 3, 3 and 1 therefore show 3 iterations.
                pages++;

                this.SmartInvoke(
                    () =>
                        {
                            // ops is never null at this point because of the fallback above, so
                            // the count is just the page length.
                            this.LogEvent($"Got {ops?.Length??0} operations in {pageTimer.Elapsed}", ops);
                            this.labelCursorProgress.Text =
                                $"Progress: {added} added, {changed} changed, {deleted} deleted in {pages} iterations";
                        });
                // A page at least as full as the requested maximum means more may follow, so the
                // loop asks again; a shorter page ends it. With a maximum of 3 and pages of 3, 3
                // and 1 operations, MoveNext is called three times. A maximum of -1 (the spinner's
                // minimum) always stops after the first page.
                if (this.numericUpDownCursorMaxPageSize.Value <= (ops?.Length ?? 0)
                    && this.numericUpDownCursorMaxPageSize.Value != decimal.MinusOne)
                {
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Only asks for cancellation. DoCache stops at its next check, and ButtonCache_Click's
        /// finally block turns the cache button back on.
        /// </summary>
        private void ButtonCacheCancel_Click(object sender, EventArgs e)
        {
            this.buttonCacheCancel.Enabled = false;
            this.LogEvent("Requesting cache cancel");
            this._cancelCache.Cancel();
        }

        /// <summary>
        /// A chosen file becomes the assembly path, and TextBoxAssembly_TextChanged then refills
        /// the class list from it.
        /// </summary>
        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            if (DialogResult.Cancel != this.openFileDialog1.ShowDialog(this))
            {
                this.textBoxAssembly.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Uses the same unload path as a class change or closing the form. It is not awaited, so
        /// the log shows when the unload really finishes.
        /// </summary>
        private void ButtonUnload_Click(object sender, EventArgs e)
        {
            this.UnloadExisting();
        }

        /// <summary>
        /// Fetches appointments between the two pickers' values as they stand, with no time-zone
        /// conversion. The related-data search, by contrast, converts its pickers to UTC.
        /// </summary>
        private async void ButtonGetAppts_Click(object sender, EventArgs e)
        {
            try
            {
                this.LogEvent("Getting appointments...");
                var appointable = (IAppointmentFeature)this._addin;
                var timer = Stopwatch.StartNew();
                // The cast throws for addins without appointments, and the catch logs that. The
                // button is enabled only for IAppointmentFeature instances.
                var appts = await appointable.GetAppointments(this.dateTimePickerApptFrom.Value, this.dateTimePickerApptTo.Value)
                                .ConfigureAwait(true);
                timer.Stop();
                this.LogEvent($"Got {appts.Length} appointments in {timer.Elapsed}", appts);
            }
            catch (Exception ex)
            {
                this.LogEvent("GET APPOINTMENTS FAILED", ex);
            }
        }

        /// <summary>
        /// Builds a made-up contact from a parsed phone number. The department and group come from
        /// the number's area, and the display number doubles as the last name.
        /// </summary>
        private static ActivityContact CreateRandomContact(PhoneNumber tel)
        {
            return new ActivityContact()
            {
                CausedActivity = AlwaysRandom.Next(0, 1) == 0,
                Ddi = tel.Tel,
                Department = tel.Area.Name,
                DialString = tel.DialString,
                DisplayName = tel.DisplayName,
                DisplayTel = tel.DisplayTel,
                Email = "random@test.contact",
                FirstName = "Contact",
                GroupId = tel.Area.Code,
                IsExternal = AlwaysRandom.Next(0, 1) == 0,
                LastName = tel.DisplayTel
            };
        }

        /// <summary>
        /// Builds a made-up call. The caller's number is 10 random digits, and the other party's
        /// number is the same digits reversed. Direction is drawn from Inbound up to, but not
        /// including, Transfer. Duration is 1 to 30 minutes (60000 to 1800000 ms, upper bound
        /// exclusive). Start is up to 1233 seconds ago.
        /// </summary>
        private static CallActivityObject CreateRandomActivity()
        {
            // Ten random digits are parsed into a number using the default area provider.
            var callerTel = AreaProvider.Default.CreateNumber(AlwaysRandom.RandomNumericString(10));
            // Reversing the digits gives the second number, e.g. "0123456789" becomes
            // "9876543210".
            var calledTel =
                AreaProvider.Default.CreateNumber(new string(callerTel.Tel.Reverse().ToArray()));
            return new CallActivityObject()
            {
                Called = CreateRandomContact(callerTel),
                Caller = CreateRandomContact(calledTel),
                Completed = AlwaysRandom.Next(0, 2) == 0,
                Direction = (CallDirection)AlwaysRandom.Next((int)CallDirection.Inbound, (int)CallDirection.Transfer),
                Duration = TimeSpan.FromMilliseconds(AlwaysRandom.Next(60000, 30 * 60000)),
                Start = DateTime.UtcNow.AddSeconds(-AlwaysRandom.Next(0, 1234))
            };
        }

        /// <summary>
        /// Cuts a record down to its type and id, so the action runs against a bare reference
        /// rather than the full record that was found. Other record kinds pass through unchanged
        /// with a warning.
        /// </summary>
        private static AddinRecord MakeRecordRef(AddinRecord record)
        {
            // Address book records keep only their type and id.
            if (record is AddressBookRecord abr)
            {
                return new AddressBookRecord(abr.Type, abr.Id);
            }

            if (record is RelatedDataRecord rdr)
            {
                // Related records keep their type and id. The other constructor arguments are
                // emptied, and the field dictionary is an empty one rather than null.
                return new RelatedDataRecord(rdr.Type, rdr.Id, null, default, null, null, new Dictionary<string, object>());
            }

            Logger.Warning($"Could not convert record into reference. {record.GetType().Name}");
            return record;
        }

        /// <summary>
        /// Runs the action held by the selected tree node. The action is rebuilt around a bare
        /// record reference from MakeRecordRef and sent either as an activity action with a made-up
        /// call or as a plain action.
        /// </summary>
        private async void DoActionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The do-action button is enabled only when the selected node's tag is an
                // AddinAction, which TreeView1_AfterSelect checks.
                var action = this._treeView1.SelectedNode?.Tag as AddinAction;
                // Display text and image set are carried over from the selected action, so the
                // logged action shows the same label.
                var act = new AddinAction(MakeRecordRef(action.Record), action.Action, action.SpecialKind)
                {
                    DisplayText = action.DisplayText,
                    ImageSet = action.ImageSet
                };
                this.LogEvent($"Doing action '{act.Action}'...");
                var timer = Stopwatch.StartNew();
                // Activity actions also need a call. A made-up one is supplied.
                if(act?.SpecialKind == AddinActionKind.Activity)
                {
                    // The cast throws for addins that are not IActivityActionFeature, and the
                    // catch logs that as an action failure.
                    await((IActivityActionFeature)this._addin).DoActivityAction(act, CreateRandomActivity()).ConfigureAwait(true);
                    this.LogEvent($"Did activity action in {timer.Elapsed}", act);

                }
                else
                {
                    await ((IActionFeature)this._addin).DoAction(act).ConfigureAwait(true);
                    this.LogEvent($"Did action in {timer.Elapsed}", act);
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("ACTION FAILED", ex);
            }
        }

        /// <summary>
        /// Styles each new log node: records appear in bold, and dictionary entries appear as
        /// quoted key = value text. It also keeps the selection following the newest node.
        /// </summary>
        private void TreeView1_NodeCreated(object sender, TreeViewEventArgs e)
        {
            var tag = e.Node.Tag;
            if (tag is AddinRecord)
            {
                // A new bold Font is built from the tree's font for each record node.
                e.Node.NodeFont = new Font(e.Node.TreeView.Font, FontStyle.Bold);
            }
            else if (tag is DictionaryEntry de)
            {
                // For example, key Size with value 3 reads 'Size' = '3'.
                e.Node.Text = $"'{de.Key}' = '{de.Value}'";
            }

            // scroll to the end
            var selected = this._treeView1.SelectedNode?.Index;
            // GetNodeCount(false) counts top-level nodes including the new one, so index count - 2
            // is the node that was last before it. If the selection sat there, it moves to the new
            // node so the view keeps following the log.
            if (selected == this._treeView1.GetNodeCount(false) - 2)
            {
                this._treeView1.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Turns an addin image into a window icon. The configure dialog and the record edit dialog
        /// both use it.
        /// </summary>
        private Icon RawImageToIcon(RawImage image)
        {
            // An empty or missing buffer falls back to this form's own icon.
            if ((image?.Buffer?.Length ?? 0) == 0)
            {
                return this.Icon;
            }

            using (var mem = new MemoryStream(image.Buffer))
            {
                // Icon data loads directly. Any other format goes through a bitmap and its HICON.
                if (image.MimeType == "image/x-icon")
                {
                    return new Icon(mem);
                }

                using (var bmp = new Bitmap(mem))
                {
                    // GetHicon creates a native icon handle from the bitmap before the using block
                    // disposes the bitmap.
                    return Icon.FromHandle(bmp.GetHicon());
                }
            }
        }

        /// <summary>
        /// Picks the addin's image closest to the system small-icon size. The image set is read
        /// from resources in the addin's own assembly under its class name.
        /// </summary>
        private Icon AddinIcon
        {
            get
            {
                try
                {
                    // Any failure finding or converting the addin's image gives the error icon, so
                    // the config dialog still opens.
                    var ims = ImageSet.FromResources(this._addin.GetType().Assembly, this._addin.GetType().Name);
                    return this.RawImageToIcon(
                        ims.GetClosest(
                            new UcSizeF(
                                SystemInformation.SmallIconSize.Width,
                                SystemInformation.SmallIconSize.Height),
                            out _));
                }
                catch
                {
                    return SystemIcons.Error;
                }
            }
        }

        /// <summary>
        /// Shows the addin's own configuration controls in a dialog backed by the same storage Load
        /// uses, then offers to reload the addin so the saved values take effect.
        /// </summary>
        private async void ButtonConfigNew_Click(object sender, EventArgs e)
        {
            try
            {
                // An addin that returns no configuration gets no dialog at all.
                var config = this._addin.CreateConfiguration();
                if (config != null)
                {
                    using (var form = new AddinConfig
                    {
                        Text = $"{this._addin.GetType()} - Config",
                        Icon = this.AddinIcon,
                        AutoScroll = true
                    })
                    {
                        // Controls are added to the dialog in the order the configuration lists
                        // them.
                        foreach (var c in config.Controls)
                        {
                            form.AddControl(c);
                        }

                        var storage = this._keyValueStorageFactory.GetCrmAddinStorage(this._addin.Id);

                        // Stored values are loaded into the controls before the dialog is shown.
                        // They are saved back only on OK.
                        await config.LoadConfig(storage).ConfigureAwait(true);

                        // ShowDialog with this form as owner blocks this handler until the dialog
                        // closes.
                        if (DialogResult.OK == form.ShowDialog(this))
                        {
                            await config.SaveConfig(storage).ConfigureAwait(true);
                            // After saving, the user decides whether the running addin picks up
                            // the new values now or keeps running as loaded.
                            if (DialogResult.Yes
                                == MessageBox.Show("Reload addin?", "TELLEREN", MessageBoxButtons.YesNo))
                            {
                                // Reloading unloads the addin first, then reruns the load button's
                                // handler with the same storage.
                                await this._addin.Unload().ConfigureAwait(true);
                                // The load handler is called directly and not awaited, so the
                                // reload continues after this handler returns. The load handler's
                                // own catch logs any failure.
                                this.ButtonLoad_Click(sender, e);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("ERROR: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Clears the stored cache time for the selected class and instance, then saves the
        /// settings.
        /// </summary>
        private async void ButtonClearCache_Click(object sender, EventArgs e)
        {
            // Clearing the stored time makes the next run start from DateTime.MinValue, shown here
            // as "0001-01-01 00:00:00Z".
            this.settings[this.comboBoxClass.Text][this.comboBoxInstance.Text].LastCache = null;
            await this.settings.Save().ConfigureAwait(true);
            this.maskedTextBoxCacheSince.Text =
                DateTime.MinValue.ToString("u", CultureInfo.InvariantCulture.DateTimeFormat);
        }

        /// <summary>
        /// Previews images from the tree under the mouse: raw images directly, and the image half
        /// of size/image pairs. Any other node hides the preview.
        /// </summary>
        private void TreeView1_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            try
            {
                if (e.Node?.Tag is RawImage ri)
                {
                    this.ShowImage(ri);
                    return;
                }

                // Image-size entries appear as size/image pairs. The image half is shown.
                if (e.Node?.Tag is KeyValuePair<UcSizeF, RawImage> dsr)
                {
                    this.ShowImage(dsr.Value);
                    return;
                }

                this.pictureBoxPicture.Visible = false;
            }
            catch (Exception ex)
            {
                this.LogEvent("Failed to show image", ex);
            }
        }

        /// <summary>
        /// Decodes a RawImage into the floating picture box at the mouse position. The hover
        /// handler catches decode failures and logs them.
        /// </summary>
        private void ShowImage(RawImage image)
        {
            using (var mem = new MemoryStream(image.Buffer))
            {
                // The previous image is disposed before it is replaced. Icon data is copied to a
                // bitmap so the Icon itself can be disposed.
                this.pictureBoxPicture.Image?.Dispose();
                if (image.MimeType == "image/x-icon")
                {
                    using (var ico = new Icon(mem))
                    {
                        this.pictureBoxPicture.Image = ico.ToBitmap();
                    }
                }
                else
                {
                    this.pictureBoxPicture.Image = Image.FromStream(mem);
                }
            }

            // The preview is placed at the mouse position, in form coordinates.
            this.pictureBoxPicture.Location = this.PointToClient(Cursor.Position);
            this.pictureBoxPicture.Visible = true;
        }

        /// <summary>
        /// Owner-draws each addin entry as its description plus a bracketed feature string, with an
        /// optional small icon at the left. Any drawing error is logged, not thrown.
        /// </summary>
        private void ComboBoxAddin_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // The list raises DrawItem with index -1 when there is no item to draw, and that
                // case draws nothing.
                if (-1 == e.Index)
                {
                    return;
                }

                // Entries that are not CrmAddinInfo are skipped without drawing a background.
                if (!(this.comboBoxAddin.Items[e.Index] is CrmAddinInfo addin))
                {
                    return;
                }

                e.DrawBackground();
                if (DrawItemState.NoFocusRect != (e.State & DrawItemState.NoFocusRect))
                {
                    e.DrawFocusRectangle();
                }

                // Reserves a 16x16 slot on the left for the icon, so the text starts 18 pixels in
                // whether or not an icon is drawn.
                var left = new SizeF(16, 16);

                // Feature letters are worked out once per type name. The dictionary is pre-seeded
                // with the blank key, so an item with no type name counts as already cached and
                // shows an empty bracket.
                if (!this._cachedFeatures.ContainsKey(addin?.Type?.TypeFullName??""))
                {
                    var features = new StringBuilder();
                    if (addin?.Type?.IsLegacy == true)
                    {
                        // Legacy addins use the same six slots as native ones: C cursor, L search,
                        // A activity, M modify, P action, R related. M and R are always "-" here.
                        features.Append(addin.Type.LegacyCursorFeature ? 'C' : '-');
                        features.Append(addin.Type.LegacySearchFeature ? 'L' : '-');
                        features.Append(addin.Type.LegacyActivityFeatureCreate || addin.Type.LegacyActivityFeatureShow ? 'A' : '-');
                        features.Append('-');
                        features.Append(addin.Type.LegacyActionFeature ? 'P' : '-');
                        features.Append('-');
                    }
                    else
                    {
                        // A null Type, or a type that cannot be resolved to a real type, gives
                        // null here and falls into the question-mark case.
                        var interfaces = addin.Type?.GetRealType()?.GetInterfaces();
                        if (interfaces == null)
                        {
                            // Six "?" when the type cannot be resolved to a real type, keeping the
                            // column the same width.
                            features.Append("??????");
                        }
                        else
                        {
                            features.Append(interfaces.Contains(typeof(ICursorFeature)) ? 'C' : '-');
                            features.Append(interfaces.Contains(typeof(ISearchFeature)) ? 'L' : '-');
                            features.Append(interfaces.Contains(typeof(IActivityActionFeature)) ? 'A' : '-');
                            features.Append(interfaces.Contains(typeof(IModifyFeature)) ? 'M' : '-');
                            features.Append(interfaces.Contains(typeof(IActionFeature)) ? 'P' : '-');
                            features.Append(interfaces.Contains(typeof(IRelatedDataFeature)) ? 'R' : '-');
                        }
                    }

                    // Stored under the type's full name, so the lookup below finds it on this
                    // paint and on every later one.
                    this._cachedFeatures[addin.Type.TypeFullName] = features.ToString();
                }

                // For example, a native addin with cursor and search only draws as its description
                // followed by [CL----].
                var text = $"{addin?.GetDescription() ?? "<?>"} [{this._cachedFeatures[addin?.Type?.TypeFullName ?? ""]}]";
                // Legacy entries are greyed unless selected. Selected entries use the highlight
                // text colour.
                e.Graphics.DrawString(
                    text,
                    e.Font,
                    DrawItemState.Selected != (e.State & DrawItemState.Selected)
                        ? addin?.Type?.IsLegacy == true ? SystemBrushes.GrayText : SystemBrushes.MenuText
                        : SystemBrushes.HighlightText,
                    e.Bounds.Left + 2 + left.Width,
                    e.Bounds.Top + (e.Bounds.Height - e.Graphics.MeasureString(text, e.Font).Height) / 2);

                // The icon is drawn inside that slot, at most 16x16 and inset by 2 pixels. Items
                // without an icon get text only.
                if (addin?.IconSet?.GetClosest(UcSizeF.Size16, out _)?.Buffer is byte[] d3s16)
                {
                    using (var mem16 = new MemoryStream(d3s16))
                    {
                        var img16 = Image.FromStream(mem16);
                        // Larger images are drawn into 16x16 less the inset, so 14x14. A 12x12
                        // image is drawn at 10x10.
                        left.Width = Math.Min(16, img16.Width);
                        left.Height = Math.Min(16, img16.Height);
                        e.Graphics.DrawImage(
                            img16,
                            e.Bounds.Left + 1,
                            e.Bounds.Top + ((e.Bounds.Height - left.Height) / 2),
                            left.Width - 2,
                            left.Height - 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "ComboBoxAddin_DrawItem");
            }
        }

        /// <summary>
        /// Asks the addin for an empty record of the type picked in the combo box and logs the
        /// result.
        /// </summary>
        private void ButtonNewContact_Click(object sender, EventArgs e)
        {
            try
            {
                // The record type is matched by exact, case-sensitive name. If none matches,
                // nothing is created.
                var recordType = this._addin.RecordTypes.FirstOrDefault(
                    rt => rt.Name.Equals(this.comboBoxNewContactType.Text, StringComparison.Ordinal));
                if (recordType == null)
                {
                    Logger.Info("Cannot create record of selected type");
                    return;
                }

                // The type is looked up again by the same name to pass its Id. The check above has
                // already ruled out the case where nothing matches.
                var r = ((IModifyFeature)this._addin).CreateEmptyRecord(
                    this._addin.RecordTypes.First(
                        rt =>
                            rt.Name.Equals(
                                this.comboBoxNewContactType.Text,
                                StringComparison.Ordinal)).Id);
                this.LogEvent("Created empty record", r);
            }
            catch (Exception ex)
            {
                this.LogEvent("Create empty record failed", ex);
            }
        }

        /// <summary>
        /// The server runs until its token is cancelled. Each listen replaces the token.
        /// </summary>
        private void ButtonHttpListen_Click(object sender, EventArgs e)
        {
            try
            {
                // Any previous token source is disposed before a new one is made. Stop cancels the
                // current one.
                this._webServerCanceller?.Dispose();
                this._webServerCanceller = new CancellationTokenSource();
                this._webServer.Run(this._webServerCanceller.Token);

                // The logged base addresses come from the two fixed URIs given when the server was
                // constructed.
                this.LogEvent("Web server is running", this._webServer.BaseUris);
                // Listen stays enabled and stop stays enabled after stopping. Cancelling an
                // already cancelled source has no effect.
                this.buttonHttpStop.Enabled = true;
            }
            catch (Exception ex)
            {
                this.LogEvent("Failed to run web server", ex);
                Logger.Exception(ex, "ButtonHttpListen_Click");
            }
        }

        private void ButtonHttpStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Before the first listen there is no source, so only the log line is written.
                this._webServerCanceller?.Cancel();
                this.LogEvent("Web server is stopped");
            }
            catch (Exception ex)
            {
                this.LogEvent("Failed to stop web server", ex);
                Logger.Exception(ex, "ButtonHttpStop_Click");
            }
        }

        /// <summary>
        /// Loads the demo device with the telephony tab's extension and my tel, registers it with
        /// the host, and attaches the call control to it.
        /// </summary>
        private async void ButtonLoadDemoDevice_Click(object sender, EventArgs e)
        {
            try
            {
                // A loaded device is removed from the host before unloading, and added back only
                // after loading. The host therefore never holds a device that is not loaded.
                // Reloading also picks up the current extension and tel.
                if (this._demo.IsLoaded)
                {
                    this._addinHost.RemoveDevice(this._demo);
                    await this._demo.Unload(false).ConfigureAwait(true);
                }

                // The device id and owner name are fixed strings. The internal and external tel
                // are read when this button is pressed.
                await this._demo.Load(
                    new DeviceLoadInfo(){Id = "TELLEREN-Demo-Device", OwnerName = "TELLEREN", InternalTel = this.textBoxMyExtn.Text, ExternalTel = this.textBoxMyTel.Text}).ConfigureAwait(true);

                this._addinHost.AddDevice(this._demo);
                // The call control follows this device from now on, even after later reloads of
                // it.
                this.callControl1.Device = this._demo;
            }
            catch(Exception ex)
            {
                this.LogEvent("FAILED TO LOAD DEMO DEVICE", ex);
            }
        }

        /// <summary>
        /// Shows or hides the call control over the top of the object tree.
        /// </summary>
        private void ButtonShowCallControls_Click(object sender, EventArgs e)
        {
            this.callControl1.Visible = !this.callControl1.Visible;
        }

        /// <summary>
        /// Actions come from the selected record itself, not from the addin.
        /// </summary>
        private void ButtonGetActions_Click(object sender, EventArgs e)
        {
            try
            {
                // Only record nodes qualify, both address book and related records. Any other
                // selection does nothing.
                var ar = this._treeView1.SelectedNode?.Tag as AddinRecord;
                if (ar != null)
                {
                    this.LogEvent($"Getting actions for {ar.Id}...");
                    var timer2 = Stopwatch.StartNew();
                    var acts = ar.GetActions();
                    timer2.Stop();
                    // If the record returns null, acts?.Length is null, and the message shows an
                    // empty count.
                    this.LogEvent($"Got {acts?.Length} actions in {timer2.Elapsed}", acts);
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("GET ACTIONS FAILED", ex);
            }
        }

        /// <summary>
        /// When a saved instance is picked, this dumps its stored configuration into the log. Any
        /// error is swallowed.
        /// </summary>
        private async void ComboBoxInstance_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 is "(New instance)", which has no stored config. Other indexes dump
                // their stored values.
                if (0 < this.comboBoxInstance.SelectedIndex)
                {
                    // Storage is keyed by the instance id shown in the list.
                    var storage = this._keyValueStorageFactory.GetCrmAddinStorage(this.comboBoxInstance.Text);
                    var keys = await storage.GetAllKeys().ConfigureAwait(true);
                    // All values are fetched in parallel, and WhenAll keeps them in key order.
                    var strings = await Task.WhenAll(keys.Select(s => storage.GetString(s))).ConfigureAwait(true);
                    // Values are shown as JSON when every one parses as an object. Otherwise the
                    // raw strings are shown.
                    try
                    {
                        // One value that is not a JSON object sends every value down the fallback.
                        // With stored values {"a":1} and x, both are logged as plain strings.
                        this.LogEvent("Config", new JArray(strings.Select(s=>JObject.Parse(s))));
                    }
                    catch
                    {
                        this.LogEvent("Config", strings);
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the address book record selected in the tree, after confirmation, through the
        /// record's own Delete rather than through the addin.
        /// </summary>
        private async void ButtonDelete_Click(object sender, EventArgs e)
        {
            
            try
            {
                // Only AddressBookRecord tags qualify, so related records cannot be deleted from
                // here.
                var ar = this._treeView1.SelectedNode?.Tag as AddressBookRecord;
                if (ar != null)
                {
                        // The default button is No, so pressing Enter does not delete.
                        if (DialogResult.Yes
                            == MessageBox.Show(
                                $"Are you sure you want to delete '{string.Join(", ", ar.Names)}'?",
                                "Really delete Address Book Record?",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2))
                        {
                            // The id is logged before the call, so a hang or failure shows which
                            // record was being deleted.
                            this.LogEvent($"Deleting record '{ar.Id}'...");
                            var timer = Stopwatch.StartNew();
                            await ar.Delete().ConfigureAwait(true);
                            timer.Stop();
                            this.LogEvent($"Deleted record in {timer.Elapsed}");
                        }
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("Delete failed", ex);
            }
        }

        /// <summary>
        /// Opens an edit dialog for the selected address book record, copies the edited field
        /// values back onto it, and saves it through the record itself.
        /// </summary>
        private async void ButtonUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                var ar = this._treeView1.SelectedNode?.Tag as AddressBookRecord;
                if (ar != null)
                {
                    var translator = Translator.Default;
                    // The working area of the screen that shows this form, excluding taskbars and
                    // docked bars.
                    var rect = Screen.FromControl(this).WorkingArea;
                    // The dialog is capped at the screen's working area less this form's frame
                    // size, so a tall record scrolls instead of running off screen.
                    using (var form = new Form() { AutoScroll = true })
                    {
                        // This does the trick
                        form.MaximumSize = new Size(
                            rect.Width - (this.Size.Width - this.ClientSize.Width),
                            rect.Height - (this.Size.Height - this.ClientSize.Height));

                        // The view model is built from a model of the current addin, found in the
                        // addin list by runtime type name, together with the selected record.
                        var fragment = new AddressBookRecordEditControlFragment
                        {
                            AutoSize = true,
                            BackColor = Color.Brown,
                            AutoSizeMode = AutoSizeMode.GrowAndShrink,
                            Dock = DockStyle.Top,
                            Padding = new Padding(10),
                            Size = new Size(384, 500),
                            TabIndex = 0,
                            RecordViewModel =
                                new AddressBookRecordViewModel(
                                    CrmAddressBookRecordModel.FromRecord(
                                        CrmAddinModel.FromBlob(
                                            this._addin.Id,
                                            this.comboBoxAddin.AllItems.FirstOrDefault(
                                                item => item is CrmAddinInfo by
                                                        && by.Type.TypeFullName == this._addin.GetType().FullName)
                                                as CrmAddinInfo,
                                            null,
                                            null,
                                            false),
                                        ar),
                                    new TellerenServices()),
                        };

                        var ok = new Button { Text = "OK", Visible = true, Dock = DockStyle.Bottom };
                        // A plain button on a new form sets no dialog result of its own, so OK
                        // sets it before closing. Closing the window any other way returns a
                        // result other than OK, and the record is left untouched.
                        ok.Click += (sender2, e2) =>
                        {
                            form.DialogResult = DialogResult.OK;
                            form.Close();
                        };
                        form.Controls.Add(ok);
                        form.Controls.Add(fragment);

                        // Uses the record type's image, or this form's icon when the image is
                        // empty or missing.
                        form.Icon = this.RawImageToIcon(fragment.RecordViewModel.RecordType.Image);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // Commit pushes the edits into the field view models. Each value is
                            // then copied back onto the record field with the same descriptor id
                            // before saving.
                            fragment.RecordViewModel.Commit();
                            // Apply the changes to the record
                            foreach (var field in
                                fragment.RecordViewModel.Fields.Select(abfvm => abfvm.Field))
                            {
                                // First throws if the record has no field with that descriptor id,
                                // and the catch logs it as a save failure.
                                ar.Fields
                                        .First(fd => fd.Descriptor.Id == field.DescriptorId)
                                        .Value =
                                    field.Value;
                            }

                            this.LogEvent($"Saving record '{ar.Id}'...");
                            var timer = Stopwatch.StartNew();
                            // The record returned by Save is what gets logged, not the edited
                            // instance.
                            var record = await ar.Save().ConfigureAwait(true);
                            timer.Stop();
                            this.LogEvent($"Saved in {timer.Elapsed}", record);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogEvent("Save failed", ex);
            }
        }

        /// <summary>
        /// Links the log tree to the feature tabs. Each selection clears the record labels and
        /// buttons, then fills search boxes or enables record and action buttons depending on what
        /// the node holds.
        /// </summary>
        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every label and button is reset first. Each tag kind below then re-enables only what
            // applies to it.
            this.modifyRecord.Text =
                this.relatedRecord.Text =
                    this.actionRecord.Text =
                        "(select an address book record)";
            this.buttonDelete.Enabled = this.buttonUpdate.Enabled = this.buttonGetActions.Enabled =
                this.buttonGetRelatedData.Enabled = false;
            this.actionAction.Text = "(select an action)";
            this.buttonDoAction.Enabled = false;

            var tag = e.Node.Tag;
            if (tag is AddressBookField abf)
            {
                // Only non-empty string values can be copied into a search box. Other field values
                // leave everything reset.
                if (!(abf.Value is string s) || string.IsNullOrEmpty(s))
                {
                    return;
                }

                // Clicking a field fills the matching search box. First and last names both go to
                // "who". Any telephone-type field goes to "tel".
                switch (abf.Descriptor.WellKnownName)
                {
                    case FieldWellKnownName.FirstName:
                    case FieldWellKnownName.LastName:
                        this.textBoxFindWho.Text = s;
                        return;
                    case FieldWellKnownName.Email:
                        this.textBoxFindEmail.Text = s;
                        return;
                    default:
                        // A field not matched by name still fills the tel box when its type is
                        // telephone. Any other field fills nothing.
                        if (abf.Descriptor.FieldType == FieldType.Telephone)
                        {
                            this.textBoxFindTel.Text = s;
                            return;
                        }
                        break;
                }
            }
            else if (e.Node.Text.StartsWith("Id = ", StringComparison.Ordinal)
                     && tag is string sid && !string.IsNullOrEmpty(sid))
            {
                // Id nodes are recognised by their "Id = " text prefix. Their tag holds the id
                // string.
                this.textBoxContactId.Text = sid;
                return;
            }
            else if (tag is AddressBookRecord ar)
            {
                var id = Abbreviate(ar.Id, 9);
                if (string.IsNullOrEmpty(id)) 
                {
                    id = "(no id)";
                }
                this.modifyRecord.Text =
                    this.relatedRecord.Text =
                        this.actionRecord.Text =
                            $@"{ar.Type.Name} {id}{Environment.NewLine}{ar.ContactName ?? "(no name)"}, {ar.CompanyName ?? "(no company)"}";
                // Related data is not enabled here, because it also needs a checked type. The
                // item-check handler enables it.
                this.buttonDelete.Enabled = this.buttonUpdate.Enabled = this.buttonGetActions.Enabled = true;
                // The checked related types are remembered, the list is refilled with this record
                // type's related types, and any entry equal to a remembered one is checked again.
                var types = new object[this.checkedListBoxRelatedDataTypes.CheckedItems.Count];
                // CheckedItems is copied before Clear empties the list, so the earlier choices can
                // be checked again below.
                this.checkedListBoxRelatedDataTypes.CheckedItems.CopyTo(types, 0);
                this.checkedListBoxRelatedDataTypes.Items.Clear();
                this.checkedListBoxRelatedDataTypes.Items.AddRange(ar.Type.RelatedDataRecordTypes??Array.Empty<RelatedDataRecordType>());
                for (var i = 0; i < this.checkedListBoxRelatedDataTypes.Items.Count; i++)
                {
                    if (types.Contains(this.checkedListBoxRelatedDataTypes.Items[i]))
                    {
                        this.checkedListBoxRelatedDataTypes.SetItemChecked(i, true);
                    }
                }
                return;
            }
            else if (tag is RelatedDataRecord rdr)
            {
                // Related records support actions only, so only Get actions is enabled.
                var id = Abbreviate(rdr.Id, 9);
                this.actionRecord.Text = 
                        $@"{rdr.Type.RelationKind} {rdr.Type.Name}{Environment.NewLine}"+id;
                this.buttonGetActions.Enabled = true;
                return;
            }
            else if (tag is AddinAction aa)
            {
                // The action itself stays in the node's tag, and DoActionButton_Click reads it
                // from there.
                this.actionAction.Text = aa.DisplayText;
                this.buttonDoAction.Enabled = true;
            }
        }

        /// <summary>
        /// Shortens long ids for the small record labels. With an even maximum, the result is one
        /// character shorter: a maximum of 10 gives 3 + 3 + 3 = 9 characters.
        /// </summary>
        private static string Abbreviate(string source, int maxLength)
        {
            if (source?.Length > maxLength)
            {
                // Keeps equal head and tail around "...". For maxLength 9, dotdot is 3, so
                // "abcdefghijkl" (12 chars) becomes "abc...jkl" (9 chars). Strings no longer than
                // maxLength, and null, come back unchanged.
                var dotdot = (maxLength - 3) / 2;
                return source.Substring(0, dotdot) + "..." + source.Substring(source.Length - dotdot);
            }

            return source;
        }

        /// <summary>
        /// Creating a new record needs a type picked from the list.
        /// </summary>
        private void ComboBoxNewContactType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ButtonNewContact.Enabled = this.comboBoxNewContactType.SelectedIndex != -1;
        }

        /// <summary>
        /// Copies the selected node's text to the clipboard on Ctrl+C.
        /// </summary>
        private void TreeView1_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData must equal exactly Ctrl+C, so other modifier combinations do not copy.
            if (!string.IsNullOrEmpty(this._treeView1.SelectedNode?.Text) && (Keys.C | Keys.Control) == e.KeyData)
            {
                Clipboard.SetText(this._treeView1.SelectedNode.Text);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Closing starts the unload without waiting for it to finish.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.UnloadExisting();
        }

        /// <summary>
        /// Typing in the selector runs the same logic as picking an entry.
        /// </summary>
        private void ComboBoxAddin_TextChanged(object sender, EventArgs e)
        {
            this.ComboBoxAddin_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Writes to the console only. The form's own log is not touched.
        /// </summary>
        private void ComboBoxAddin_DropDownClosed(object sender, EventArgs e)
        {
            Console.WriteLine(string.Format("Closed {0}", sender));
        }

        /// <summary>
        /// Runs on every keystroke against the current my tel. Going from "2265" to "22650" on
        /// "+442079462265" keeps the first 8 characters, giving "+442079422650".
        /// </summary>
        private void TextBoxMyExtn_TextChanged(object sender, EventArgs e)
        {
            // Overwrites the last N characters of my tel with the extension, where N is the
            // extension's length. With "+442079460123" and extension "2265", the first 9
            // characters "+44207946" are kept, giving "+442079462265". Math.Max keeps the cut at
            // zero when the extension is longer than the number.
            this.textBoxMyTel.Text = this.textBoxMyTel.Text.Substring(0, Math.Max(0, this.textBoxMyTel.Text.Length - this.textBoxMyExtn.Text.Length)) + this.textBoxMyExtn.Text;
        }

        /// <summary>
        /// Fetches data related to the selected address book record, limited to the checked types
        /// and the offset and count spinners.
        /// </summary>
        private async void ButtonGetRelatedData_Click(object sender, EventArgs e)
        {
            try
            {
                var timer = Stopwatch.StartNew();
                var relationKinds = new List<RelatedDataRecordType>();
                foreach (var c in this.checkedListBoxRelatedDataTypes.CheckedItems)
                {
                    // Only RelatedDataRecordType items are kept. Any other checked object is
                    // ignored.
                    if (c is RelatedDataRecordType rdrt)
                    {
                        relationKinds.Add(rdrt);
                    }
                }

                // The selected node is expected to be an address book record. The button is
                // enabled only when it is one.
                var ras = await ((IRelatedDataFeature)this._addin).GetRelatedData(
                    this._treeView1.SelectedNode.Tag as AddressBookRecord,
                    relationKinds.ToArray(),
                    (int)this.numericUpDownRelatedDataOffset.Value,
                    (int)this.numericUpDownRelatedDataCount.Value).ConfigureAwait(true);
                timer.Stop();
                this.LogEvent($"Got {ras.Length} related records in {timer.Elapsed}", ras);
            }
            catch (Exception ex)
            {
                this.LogEvent("Get related data failed", ex);
            }
        }

        /// <summary>
        /// Get related data also needs a selected address book record. Search related data needs
        /// only a checked type.
        /// </summary>
        private void CheckedListBoxRelatedDataTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before CheckedItems is updated, so the pending change is added by
            // hand. Unchecking the only checked item gives 1 - 1 = 0.
            var cci = this.checkedListBoxRelatedDataTypes.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
            this.buttonGetRelatedData.Enabled = cci > 0 && (this._treeView1.SelectedNode?.Tag is AddressBookRecord);
            this.buttonSearchRelatedData.Enabled = cci > 0;
        }

        /// <summary>
        /// Searches related data by email and date range rather than by a record, using the same
        /// checked types, offset and count.
        /// </summary>
        private async void buttonSearchRelatedData_Click(object sender, EventArgs e)
        {
            try
            {
                var timer = Stopwatch.StartNew();
                var relationKinds = new List<RelatedDataRecordType>();
                foreach (var c in this.checkedListBoxRelatedDataTypes.CheckedItems)
                {
                    if (c is RelatedDataRecordType rdrt)
                    {
                        relationKinds.Add(rdrt);
                    }
                }

                // Picker values are local times and are sent as UTC.
                var rsp = new RelatedSearchParameters()
                {
                    EmailAddress = this.textBoxRelatedEmail.Text,
                    Count = (int)this.numericUpDownRelatedDataCount.Value,
                    Offset = (int)this.numericUpDownRelatedDataOffset.Value,
                    StartDate = this.DateTimePickerRelFrom.Value.ToUniversalTime(),
                    EndDate = this.DateTimePickerRelTo.Value.ToUniversalTime(),
                    WithPictures = false
                };

                // The cast throws for addins without related data, and the catch logs it.
                var ras = await ((IRelatedDataFeature)this._addin).GetRelatedDataBySearchParameters(rsp, relationKinds.ToArray()).ConfigureAwait(true);
                timer.Stop();
                this.LogEvent($"Found {ras.Length} related records in {timer.Elapsed}", ras);
            }
            catch (Exception ex)
            {
                this.LogEvent("Get related data failed", ex);
            }
        }

        /// <summary>
        /// Disposes the designer components. The cache and web-server token sources are released by
        /// the Disposed handler added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: a left panel with the numbered steps and feature tabs, and a
        /// right split with the object tree above the log grid. It also wires every event handler
        /// used above, so a handler that is not hooked up here never runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblWait = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonUnload = new System.Windows.Forms.Button();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.buttonConfigNew = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxAssembly = new System.Windows.Forms.TextBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.comboBoxClass = new System.Windows.Forms.ComboBox();
            this.pictureBoxPicture = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxMyTel = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxFindWhat = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxFindWhere = new System.Windows.Forms.TextBox();
            this.checkBoxPictures = new System.Windows.Forms.CheckBox();
            this.textBoxOffset = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.newSearchCheckBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxContactId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFindEmail = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFindWho = new System.Windows.Forms.TextBox();
            this.textBoxFindLimit = new System.Windows.Forms.TextBox();
            this.textBoxFindTel = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.tabPageModify = new System.Windows.Forms.TabPage();
            this.modifyRecord = new IXRIRIX.Common.Windows.Controls.RoundedLabel();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.comboBoxNewContactType = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.ButtonNewContact = new System.Windows.Forms.Button();
            this.tabPageCursor = new System.Windows.Forms.TabPage();
            this.labelCursorProgress = new System.Windows.Forms.Label();
            this.numericUpDownCursorMaxPageSize = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.maskedTextBoxCacheSince = new System.Windows.Forms.MaskedTextBox();
            this.buttonClearCache = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.buttonCacheCancel = new System.Windows.Forms.Button();
            this.buttonCache = new System.Windows.Forms.Button();
            this.tabPageAppts = new System.Windows.Forms.TabPage();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.dateTimePickerApptFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerApptTo = new System.Windows.Forms.DateTimePicker();
            this.buttonGetAppts = new System.Windows.Forms.Button();
            this.tabPageAction = new System.Windows.Forms.TabPage();
            this.actionAction = new IXRIRIX.Common.Windows.Controls.RoundedLabel();
            this.actionRecord = new IXRIRIX.Common.Windows.Controls.RoundedLabel();
            this.buttonGetActions = new System.Windows.Forms.Button();
            this.buttonDoAction = new System.Windows.Forms.Button();
            this.tabPageRelated = new System.Windows.Forms.TabPage();
            this.DateTimePickerRelFrom = new System.Windows.Forms.DateTimePicker();
            this.DateTimePickerRelTo = new System.Windows.Forms.DateTimePicker();
            this.label29 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.buttonSearchRelatedData = new System.Windows.Forms.Button();
            this.label31 = new System.Windows.Forms.Label();
            this.textBoxRelatedEmail = new System.Windows.Forms.TextBox();
            this.checkedListBoxRelatedDataTypes = new System.Windows.Forms.CheckedListBox();
            this.numericUpDownRelatedDataOffset = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.buttonGetRelatedData = new System.Windows.Forms.Button();
            this.relatedRecord = new IXRIRIX.Common.Windows.Controls.RoundedLabel();
            this.numericUpDownRelatedDataCount = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tabPageHttp = new System.Windows.Forms.TabPage();
            this.buttonHttpStop = new System.Windows.Forms.Button();
            this.buttonHttpListen = new System.Windows.Forms.Button();
            this.textBoxHttpPrefix = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageTelephony = new System.Windows.Forms.TabPage();
            this.label22 = new System.Windows.Forms.Label();
            this.textBoxMyExtn = new System.Windows.Forms.TextBox();
            this.buttonShowCallControls = new System.Windows.Forms.Button();
            this.buttonLoadDemoDevice = new System.Windows.Forms.Button();
            this.comboBoxInstance = new System.Windows.Forms.ComboBox();
            this.comboBoxAddin = new IXRIRIX.Common.Windows.Controls.ComboBoxEx();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.callControl1 = new DeviceTestCommon.Controls.CallControl();
            this._treeView1 = new IXRIRIX.Common.Windows.Controls.ObjectTreeView();
            this.logDataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            this.tabPageModify.SuspendLayout();
            this.tabPageCursor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCursorMaxPageSize)).BeginInit();
            this.tabPageAppts.SuspendLayout();
            this.tabPageAction.SuspendLayout();
            this.tabPageRelated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelatedDataOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelatedDataCount)).BeginInit();
            this.tabPageHttp.SuspendLayout();
            this.tabPageTelephony.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.BackColor = System.Drawing.Color.White;
            this.lblWait.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWait.Location = new System.Drawing.Point(35, 25);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(250, 23);
            this.lblWait.TabIndex = 2;
            this.lblWait.Text = "Please wait...";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWait.UseWaitCursor = true;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label17.Location = new System.Drawing.Point(3, 696);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(178, 21);
            this.label17.TabIndex = 53;
            this.label17.Text = "6. unload when finished:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label16.Location = new System.Drawing.Point(3, 264);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(114, 21);
            this.label16.TabIndex = 19;
            this.label16.Text = "5. test features:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(3, 237);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 21);
            this.label15.TabIndex = 17;
            this.label15.Text = "4. load it:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Location = new System.Drawing.Point(3, 208);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(108, 21);
            this.label13.TabIndex = 11;
            this.label13.Text = "3. configure it:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(3, 127);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(184, 21);
            this.label12.TabIndex = 9;
            this.label12.Text = "2. create an instance of it:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(16, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(92, 21);
            this.label11.TabIndex = 3;
            this.label11.Text = "...or browse:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(157, 21);
            this.label10.TabIndex = 0;
            this.label10.Text = "1. select addin to use:";
            // 
            // buttonUnload
            // 
            this.buttonUnload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUnload.Enabled = false;
            this.buttonUnload.Location = new System.Drawing.Point(210, 696);
            this.buttonUnload.Name = "buttonUnload";
            this.buttonUnload.Size = new System.Drawing.Size(75, 23);
            this.buttonUnload.TabIndex = 53;
            this.buttonUnload.Text = "unload";
            this.buttonUnload.UseVisualStyleBackColor = true;
            this.buttonUnload.Click += new System.EventHandler(this.ButtonUnload_Click);
            // 
            // buttonCreate
            // 
            this.buttonCreate.Enabled = false;
            this.buttonCreate.Location = new System.Drawing.Point(210, 180);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(75, 23);
            this.buttonCreate.TabIndex = 10;
            this.buttonCreate.Text = "create";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.ButtonCreate_Click);
            // 
            // buttonConfigNew
            // 
            this.buttonConfigNew.Enabled = false;
            this.buttonConfigNew.Location = new System.Drawing.Point(210, 209);
            this.buttonConfigNew.Name = "buttonConfigNew";
            this.buttonConfigNew.Size = new System.Drawing.Size(75, 23);
            this.buttonConfigNew.TabIndex = 14;
            this.buttonConfigNew.Text = "configure...";
            this.buttonConfigNew.UseVisualStyleBackColor = true;
            this.buttonConfigNew.Click += new System.EventHandler(this.ButtonConfigNew_Click);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(210, 70);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowse_Click);
            // 
            // textBoxAssembly
            // 
            this.textBoxAssembly.Location = new System.Drawing.Point(35, 72);
            this.textBoxAssembly.Name = "textBoxAssembly";
            this.textBoxAssembly.Size = new System.Drawing.Size(169, 20);
            this.textBoxAssembly.TabIndex = 4;
            this.textBoxAssembly.TextChanged += new System.EventHandler(this.TextBoxAssembly_TextChanged);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Enabled = false;
            this.buttonLoad.Location = new System.Drawing.Point(210, 238);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 18;
            this.buttonLoad.Text = "load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.ButtonLoad_Click);
            // 
            // comboBoxClass
            // 
            this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClass.FormattingEnabled = true;
            this.comboBoxClass.Items.AddRange(new object[] {
            "Sugar",
            "NetSuite",
            "salesforce.com"});
            this.comboBoxClass.Location = new System.Drawing.Point(35, 98);
            this.comboBoxClass.Name = "comboBoxClass";
            this.comboBoxClass.Size = new System.Drawing.Size(250, 21);
            this.comboBoxClass.TabIndex = 6;
            this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.ComboBoxClass_SelectedIndexChanged);
            // 
            // pictureBoxPicture
            // 
            this.pictureBoxPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxPicture.Location = new System.Drawing.Point(322, 761);
            this.pictureBoxPicture.Name = "pictureBoxPicture";
            this.pictureBoxPicture.Size = new System.Drawing.Size(143, 111);
            this.pictureBoxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPicture.TabIndex = 40;
            this.pictureBoxPicture.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "CRM addins|CrmAddin.*.dll|All files|*.*";
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label23);
            this.panel1.Controls.Add(this.textBoxMyTel);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.comboBoxInstance);
            this.panel1.Controls.Add(this.lblWait);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.buttonUnload);
            this.panel1.Controls.Add(this.buttonCreate);
            this.panel1.Controls.Add(this.buttonConfigNew);
            this.panel1.Controls.Add(this.buttonBrowse);
            this.panel1.Controls.Add(this.textBoxAssembly);
            this.panel1.Controls.Add(this.buttonLoad);
            this.panel1.Controls.Add(this.comboBoxClass);
            this.panel1.Controls.Add(this.comboBoxAddin);
            this.panel1.Location = new System.Drawing.Point(9, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(307, 722);
            this.panel1.TabIndex = 32;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(32, 185);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(37, 13);
            this.label23.TabIndex = 56;
            this.label23.Text = "my tel:";
            // 
            // textBoxMyTel
            // 
            this.textBoxMyTel.Location = new System.Drawing.Point(75, 182);
            this.textBoxMyTel.Name = "textBoxMyTel";
            this.textBoxMyTel.Size = new System.Drawing.Size(129, 20);
            this.textBoxMyTel.TabIndex = 55;
            this.textBoxMyTel.Text = "+442079460123";
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControl1.Controls.Add(this.tabPageSearch);
            this.tabControl1.Controls.Add(this.tabPageModify);
            this.tabControl1.Controls.Add(this.tabPageCursor);
            this.tabControl1.Controls.Add(this.tabPageAppts);
            this.tabControl1.Controls.Add(this.tabPageAction);
            this.tabControl1.Controls.Add(this.tabPageRelated);
            this.tabControl1.Controls.Add(this.tabPageHttp);
            this.tabControl1.Controls.Add(this.tabPageTelephony);
            this.tabControl1.Location = new System.Drawing.Point(9, 288);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(276, 402);
            this.tabControl1.TabIndex = 42;
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.label21);
            this.tabPageSearch.Controls.Add(this.textBoxFindWhat);
            this.tabPageSearch.Controls.Add(this.label20);
            this.tabPageSearch.Controls.Add(this.textBoxFindWhere);
            this.tabPageSearch.Controls.Add(this.checkBoxPictures);
            this.tabPageSearch.Controls.Add(this.textBoxOffset);
            this.tabPageSearch.Controls.Add(this.label2);
            this.tabPageSearch.Controls.Add(this.newSearchCheckBox);
            this.tabPageSearch.Controls.Add(this.label8);
            this.tabPageSearch.Controls.Add(this.textBoxContactId);
            this.tabPageSearch.Controls.Add(this.label1);
            this.tabPageSearch.Controls.Add(this.textBoxFindEmail);
            this.tabPageSearch.Controls.Add(this.label6);
            this.tabPageSearch.Controls.Add(this.label4);
            this.tabPageSearch.Controls.Add(this.label3);
            this.tabPageSearch.Controls.Add(this.textBoxFindWho);
            this.tabPageSearch.Controls.Add(this.textBoxFindLimit);
            this.tabPageSearch.Controls.Add(this.textBoxFindTel);
            this.tabPageSearch.Controls.Add(this.buttonSearch);
            this.tabPageSearch.Location = new System.Drawing.Point(23, 4);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSearch.Size = new System.Drawing.Size(249, 394);
            this.tabPageSearch.TabIndex = 0;
            this.tabPageSearch.Text = "Search";
            this.tabPageSearch.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(9, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(33, 13);
            this.label21.TabIndex = 84;
            this.label21.Text = "what:";
            // 
            // textBoxFindWhat
            // 
            this.textBoxFindWhat.Location = new System.Drawing.Point(53, 111);
            this.textBoxFindWhat.Name = "textBoxFindWhat";
            this.textBoxFindWhat.Size = new System.Drawing.Size(185, 20);
            this.textBoxFindWhat.TabIndex = 85;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(9, 88);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(39, 13);
            this.label20.TabIndex = 82;
            this.label20.Text = "where:";
            // 
            // textBoxFindWhere
            // 
            this.textBoxFindWhere.Location = new System.Drawing.Point(53, 85);
            this.textBoxFindWhere.Name = "textBoxFindWhere";
            this.textBoxFindWhere.Size = new System.Drawing.Size(185, 20);
            this.textBoxFindWhere.TabIndex = 83;
            // 
            // checkBoxPictures
            // 
            this.checkBoxPictures.AutoSize = true;
            this.checkBoxPictures.Checked = true;
            this.checkBoxPictures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPictures.Location = new System.Drawing.Point(168, 165);
            this.checkBoxPictures.Name = "checkBoxPictures";
            this.checkBoxPictures.Size = new System.Drawing.Size(63, 17);
            this.checkBoxPictures.TabIndex = 91;
            this.checkBoxPictures.Text = "pictures";
            this.checkBoxPictures.UseVisualStyleBackColor = true;
            // 
            // textBoxOffset
            // 
            this.textBoxOffset.Location = new System.Drawing.Point(52, 189);
            this.textBoxOffset.Name = "textBoxOffset";
            this.textBoxOffset.Size = new System.Drawing.Size(84, 20);
            this.textBoxOffset.TabIndex = 93;
            this.textBoxOffset.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 192);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 92;
            this.label2.Text = "offset:";
            // 
            // newSearchCheckBox
            // 
            this.newSearchCheckBox.AutoSize = true;
            this.newSearchCheckBox.Checked = true;
            this.newSearchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.newSearchCheckBox.Location = new System.Drawing.Point(168, 139);
            this.newSearchCheckBox.Name = "newSearchCheckBox";
            this.newSearchCheckBox.Size = new System.Drawing.Size(46, 17);
            this.newSearchCheckBox.TabIndex = 88;
            this.newSearchCheckBox.Text = "new";
            this.newSearchCheckBox.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(146, 62);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(18, 13);
            this.label8.TabIndex = 80;
            this.label8.Text = "id:";
            // 
            // textBoxContactId
            // 
            this.textBoxContactId.Location = new System.Drawing.Point(170, 59);
            this.textBoxContactId.Name = "textBoxContactId";
            this.textBoxContactId.Size = new System.Drawing.Size(68, 20);
            this.textBoxContactId.TabIndex = 81;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "email:";
            // 
            // textBoxFindEmail
            // 
            this.textBoxFindEmail.Location = new System.Drawing.Point(53, 59);
            this.textBoxFindEmail.Name = "textBoxFindEmail";
            this.textBoxFindEmail.Size = new System.Drawing.Size(83, 20);
            this.textBoxFindEmail.TabIndex = 79;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 86;
            this.label6.Text = "max:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 76;
            this.label4.Text = "who:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 13);
            this.label3.TabIndex = 74;
            this.label3.Text = "tel:";
            // 
            // textBoxFindWho
            // 
            this.textBoxFindWho.Location = new System.Drawing.Point(53, 33);
            this.textBoxFindWho.Name = "textBoxFindWho";
            this.textBoxFindWho.Size = new System.Drawing.Size(185, 20);
            this.textBoxFindWho.TabIndex = 77;
            // 
            // textBoxFindLimit
            // 
            this.textBoxFindLimit.Location = new System.Drawing.Point(53, 137);
            this.textBoxFindLimit.Name = "textBoxFindLimit";
            this.textBoxFindLimit.Size = new System.Drawing.Size(83, 20);
            this.textBoxFindLimit.TabIndex = 87;
            this.textBoxFindLimit.Text = "10";
            // 
            // textBoxFindTel
            // 
            this.textBoxFindTel.Location = new System.Drawing.Point(53, 7);
            this.textBoxFindTel.Name = "textBoxFindTel";
            this.textBoxFindTel.Size = new System.Drawing.Size(185, 20);
            this.textBoxFindTel.TabIndex = 75;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Enabled = false;
            this.buttonSearch.Location = new System.Drawing.Point(168, 188);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(68, 22);
            this.buttonSearch.TabIndex = 94;
            this.buttonSearch.Text = "search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_ClickAsync);
            // 
            // tabPageModify
            // 
            this.tabPageModify.Controls.Add(this.modifyRecord);
            this.tabPageModify.Controls.Add(this.buttonDelete);
            this.tabPageModify.Controls.Add(this.buttonUpdate);
            this.tabPageModify.Controls.Add(this.comboBoxNewContactType);
            this.tabPageModify.Controls.Add(this.label19);
            this.tabPageModify.Controls.Add(this.ButtonNewContact);
            this.tabPageModify.Location = new System.Drawing.Point(23, 4);
            this.tabPageModify.Name = "tabPageModify";
            this.tabPageModify.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageModify.Size = new System.Drawing.Size(249, 394);
            this.tabPageModify.TabIndex = 1;
            this.tabPageModify.Text = "Modify";
            this.tabPageModify.UseVisualStyleBackColor = true;
            // 
            // modifyRecord
            // 
            this.modifyRecord.AutoEllipsis = true;
            this.modifyRecord.Location = new System.Drawing.Point(12, 39);
            this.modifyRecord.Name = "modifyRecord";
            this.modifyRecord.RoundedColor = System.Drawing.SystemColors.Control;
            this.modifyRecord.Size = new System.Drawing.Size(142, 47);
            this.modifyRecord.TabIndex = 85;
            this.modifyRecord.Text = "(select an address book record)";
            this.modifyRecord.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(168, 64);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 84;
            this.buttonDelete.Text = "delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.Location = new System.Drawing.Point(168, 35);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 83;
            this.buttonUpdate.Text = "update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // comboBoxNewContactType
            // 
            this.comboBoxNewContactType.FormattingEnabled = true;
            this.comboBoxNewContactType.Location = new System.Drawing.Point(53, 8);
            this.comboBoxNewContactType.Name = "comboBoxNewContactType";
            this.comboBoxNewContactType.Size = new System.Drawing.Size(102, 21);
            this.comboBoxNewContactType.TabIndex = 80;
            this.comboBoxNewContactType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNewContactType_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(9, 11);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(30, 13);
            this.label19.TabIndex = 82;
            this.label19.Text = "type:";
            // 
            // ButtonNewContact
            // 
            this.ButtonNewContact.Enabled = false;
            this.ButtonNewContact.Location = new System.Drawing.Point(168, 6);
            this.ButtonNewContact.Name = "ButtonNewContact";
            this.ButtonNewContact.Size = new System.Drawing.Size(75, 23);
            this.ButtonNewContact.TabIndex = 81;
            this.ButtonNewContact.Text = "create";
            this.ButtonNewContact.UseVisualStyleBackColor = true;
            this.ButtonNewContact.Click += new System.EventHandler(this.ButtonNewContact_Click);
            // 
            // tabPageCursor
            // 
            this.tabPageCursor.Controls.Add(this.labelCursorProgress);
            this.tabPageCursor.Controls.Add(this.numericUpDownCursorMaxPageSize);
            this.tabPageCursor.Controls.Add(this.label5);
            this.tabPageCursor.Controls.Add(this.maskedTextBoxCacheSince);
            this.tabPageCursor.Controls.Add(this.buttonClearCache);
            this.tabPageCursor.Controls.Add(this.label18);
            this.tabPageCursor.Controls.Add(this.buttonCacheCancel);
            this.tabPageCursor.Controls.Add(this.buttonCache);
            this.tabPageCursor.Location = new System.Drawing.Point(23, 4);
            this.tabPageCursor.Name = "tabPageCursor";
            this.tabPageCursor.Size = new System.Drawing.Size(249, 394);
            this.tabPageCursor.TabIndex = 2;
            this.tabPageCursor.Text = "Cursor";
            this.tabPageCursor.UseVisualStyleBackColor = true;
            // 
            // labelCursorProgress
            // 
            this.labelCursorProgress.AutoEllipsis = true;
            this.labelCursorProgress.Location = new System.Drawing.Point(9, 101);
            this.labelCursorProgress.Name = "labelCursorProgress";
            this.labelCursorProgress.Size = new System.Drawing.Size(237, 13);
            this.labelCursorProgress.TabIndex = 87;
            this.labelCursorProgress.Text = "Progress: (not running)";
            // 
            // numericUpDownCursorMaxPageSize
            // 
            this.numericUpDownCursorMaxPageSize.Location = new System.Drawing.Point(107, 70);
            this.numericUpDownCursorMaxPageSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownCursorMaxPageSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownCursorMaxPageSize.Name = "numericUpDownCursorMaxPageSize";
            this.numericUpDownCursorMaxPageSize.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownCursorMaxPageSize.TabIndex = 86;
            this.numericUpDownCursorMaxPageSize.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 13);
            this.label5.TabIndex = 85;
            this.label5.Text = "ops per iteration:";
            // 
            // maskedTextBoxCacheSince
            // 
            this.maskedTextBoxCacheSince.Location = new System.Drawing.Point(50, 44);
            this.maskedTextBoxCacheSince.Mask = "0000-00-00 00:00:00Z";
            this.maskedTextBoxCacheSince.Name = "maskedTextBoxCacheSince";
            this.maskedTextBoxCacheSince.Size = new System.Drawing.Size(115, 20);
            this.maskedTextBoxCacheSince.TabIndex = 83;
            this.maskedTextBoxCacheSince.ValidatingType = typeof(System.DateTime);
            // 
            // buttonClearCache
            // 
            this.buttonClearCache.Location = new System.Drawing.Point(171, 42);
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.Size = new System.Drawing.Size(75, 23);
            this.buttonClearCache.TabIndex = 82;
            this.buttonClearCache.Text = "clear";
            this.buttonClearCache.UseVisualStyleBackColor = true;
            this.buttonClearCache.Click += new System.EventHandler(this.ButtonClearCache_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(9, 45);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 81;
            this.label18.Text = "since:";
            // 
            // buttonCacheCancel
            // 
            this.buttonCacheCancel.Enabled = false;
            this.buttonCacheCancel.Location = new System.Drawing.Point(171, 13);
            this.buttonCacheCancel.Name = "buttonCacheCancel";
            this.buttonCacheCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCacheCancel.TabIndex = 80;
            this.buttonCacheCancel.Text = "cancel";
            this.buttonCacheCancel.UseVisualStyleBackColor = true;
            this.buttonCacheCancel.Click += new System.EventHandler(this.ButtonCacheCancel_Click);
            // 
            // buttonCache
            // 
            this.buttonCache.Enabled = false;
            this.buttonCache.Location = new System.Drawing.Point(12, 13);
            this.buttonCache.Name = "buttonCache";
            this.buttonCache.Size = new System.Drawing.Size(75, 23);
            this.buttonCache.TabIndex = 79;
            this.buttonCache.Text = "cache";
            this.buttonCache.UseVisualStyleBackColor = true;
            this.buttonCache.Click += new System.EventHandler(this.ButtonCache_Click);
            // 
            // tabPageAppts
            // 
            this.tabPageAppts.Controls.Add(this.label25);
            this.tabPageAppts.Controls.Add(this.label26);
            this.tabPageAppts.Controls.Add(this.dateTimePickerApptFrom);
            this.tabPageAppts.Controls.Add(this.dateTimePickerApptTo);
            this.tabPageAppts.Controls.Add(this.buttonGetAppts);
            this.tabPageAppts.Location = new System.Drawing.Point(23, 4);
            this.tabPageAppts.Name = "tabPageAppts";
            this.tabPageAppts.Size = new System.Drawing.Size(249, 394);
            this.tabPageAppts.TabIndex = 3;
            this.tabPageAppts.Text = "Appts";
            this.tabPageAppts.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(13, 45);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(19, 13);
            this.label25.TabIndex = 64;
            this.label25.Text = "to:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(13, 20);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(30, 13);
            this.label26.TabIndex = 65;
            this.label26.Text = "from:";
            // 
            // dateTimePickerApptFrom
            // 
            this.dateTimePickerApptFrom.Location = new System.Drawing.Point(47, 13);
            this.dateTimePickerApptFrom.Name = "dateTimePickerApptFrom";
            this.dateTimePickerApptFrom.Size = new System.Drawing.Size(118, 20);
            this.dateTimePickerApptFrom.TabIndex = 68;
            // 
            // dateTimePickerApptTo
            // 
            this.dateTimePickerApptTo.Location = new System.Drawing.Point(47, 39);
            this.dateTimePickerApptTo.Name = "dateTimePickerApptTo";
            this.dateTimePickerApptTo.Size = new System.Drawing.Size(118, 20);
            this.dateTimePickerApptTo.TabIndex = 67;
            // 
            // buttonGetAppts
            // 
            this.buttonGetAppts.Enabled = false;
            this.buttonGetAppts.Location = new System.Drawing.Point(171, 20);
            this.buttonGetAppts.Name = "buttonGetAppts";
            this.buttonGetAppts.Size = new System.Drawing.Size(75, 23);
            this.buttonGetAppts.TabIndex = 66;
            this.buttonGetAppts.Text = "get appts";
            this.buttonGetAppts.UseVisualStyleBackColor = true;
            this.buttonGetAppts.Click += new System.EventHandler(this.ButtonGetAppts_Click);
            // 
            // tabPageAction
            // 
            this.tabPageAction.Controls.Add(this.actionAction);
            this.tabPageAction.Controls.Add(this.actionRecord);
            this.tabPageAction.Controls.Add(this.buttonGetActions);
            this.tabPageAction.Controls.Add(this.buttonDoAction);
            this.tabPageAction.Location = new System.Drawing.Point(23, 4);
            this.tabPageAction.Name = "tabPageAction";
            this.tabPageAction.Size = new System.Drawing.Size(249, 394);
            this.tabPageAction.TabIndex = 4;
            this.tabPageAction.Text = "Action";
            this.tabPageAction.UseVisualStyleBackColor = true;
            // 
            // actionAction
            // 
            this.actionAction.AutoEllipsis = true;
            this.actionAction.Location = new System.Drawing.Point(7, 69);
            this.actionAction.Name = "actionAction";
            this.actionAction.RoundedColor = System.Drawing.SystemColors.Control;
            this.actionAction.Size = new System.Drawing.Size(142, 13);
            this.actionAction.TabIndex = 87;
            this.actionAction.Text = "(select an action)";
            this.actionAction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // actionRecord
            // 
            this.actionRecord.AutoEllipsis = true;
            this.actionRecord.Location = new System.Drawing.Point(7, 3);
            this.actionRecord.Name = "actionRecord";
            this.actionRecord.RoundedColor = System.Drawing.SystemColors.Control;
            this.actionRecord.Size = new System.Drawing.Size(142, 47);
            this.actionRecord.TabIndex = 86;
            this.actionRecord.Text = "(select an address book record)";
            this.actionRecord.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonGetActions
            // 
            this.buttonGetActions.Enabled = false;
            this.buttonGetActions.Location = new System.Drawing.Point(162, 15);
            this.buttonGetActions.Name = "buttonGetActions";
            this.buttonGetActions.Size = new System.Drawing.Size(75, 23);
            this.buttonGetActions.TabIndex = 0;
            this.buttonGetActions.Text = "get actions";
            this.buttonGetActions.Click += new System.EventHandler(this.ButtonGetActions_Click);
            // 
            // buttonDoAction
            // 
            this.buttonDoAction.Enabled = false;
            this.buttonDoAction.Location = new System.Drawing.Point(162, 64);
            this.buttonDoAction.Name = "buttonDoAction";
            this.buttonDoAction.Size = new System.Drawing.Size(75, 23);
            this.buttonDoAction.TabIndex = 70;
            this.buttonDoAction.Text = "do action";
            this.buttonDoAction.UseVisualStyleBackColor = true;
            this.buttonDoAction.Click += new System.EventHandler(this.DoActionButton_Click);
            // 
            // tabPageRelated
            // 
            this.tabPageRelated.Controls.Add(this.DateTimePickerRelFrom);
            this.tabPageRelated.Controls.Add(this.DateTimePickerRelTo);
            this.tabPageRelated.Controls.Add(this.label29);
            this.tabPageRelated.Controls.Add(this.label14);
            this.tabPageRelated.Controls.Add(this.buttonSearchRelatedData);
            this.tabPageRelated.Controls.Add(this.label31);
            this.tabPageRelated.Controls.Add(this.textBoxRelatedEmail);
            this.tabPageRelated.Controls.Add(this.checkedListBoxRelatedDataTypes);
            this.tabPageRelated.Controls.Add(this.numericUpDownRelatedDataOffset);
            this.tabPageRelated.Controls.Add(this.label28);
            this.tabPageRelated.Controls.Add(this.buttonGetRelatedData);
            this.tabPageRelated.Controls.Add(this.relatedRecord);
            this.tabPageRelated.Controls.Add(this.numericUpDownRelatedDataCount);
            this.tabPageRelated.Controls.Add(this.label27);
            this.tabPageRelated.Controls.Add(this.label24);
            this.tabPageRelated.Location = new System.Drawing.Point(23, 4);
            this.tabPageRelated.Name = "tabPageRelated";
            this.tabPageRelated.Size = new System.Drawing.Size(249, 394);
            this.tabPageRelated.TabIndex = 7;
            this.tabPageRelated.Text = "Related";
            this.tabPageRelated.UseVisualStyleBackColor = true;
            // 
            // DateTimePickerRelFrom
            // 
            this.DateTimePickerRelFrom.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.DateTimePickerRelFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerRelFrom.Location = new System.Drawing.Point(52, 234);
            this.DateTimePickerRelFrom.Name = "DateTimePickerRelFrom";
            this.DateTimePickerRelFrom.Size = new System.Drawing.Size(194, 20);
            this.DateTimePickerRelFrom.TabIndex = 110;
            this.DateTimePickerRelFrom.Value = new System.DateTime(2021, 1, 1, 0, 0, 1, 0);
            // 
            // DateTimePickerRelTo
            // 
            this.DateTimePickerRelTo.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.DateTimePickerRelTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerRelTo.Location = new System.Drawing.Point(52, 260);
            this.DateTimePickerRelTo.Name = "DateTimePickerRelTo";
            this.DateTimePickerRelTo.Size = new System.Drawing.Size(194, 20);
            this.DateTimePickerRelTo.TabIndex = 109;
            this.DateTimePickerRelTo.Value = new System.DateTime(2022, 12, 31, 23, 59, 59, 0);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(7, 263);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(19, 13);
            this.label29.TabIndex = 107;
            this.label29.Text = "to:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 237);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(30, 13);
            this.label14.TabIndex = 105;
            this.label14.Text = "from:";
            // 
            // buttonSearchRelatedData
            // 
            this.buttonSearchRelatedData.Enabled = false;
            this.buttonSearchRelatedData.Location = new System.Drawing.Point(171, 312);
            this.buttonSearchRelatedData.Name = "buttonSearchRelatedData";
            this.buttonSearchRelatedData.Size = new System.Drawing.Size(75, 23);
            this.buttonSearchRelatedData.TabIndex = 104;
            this.buttonSearchRelatedData.Text = "search";
            this.buttonSearchRelatedData.UseVisualStyleBackColor = true;
            this.buttonSearchRelatedData.Click += new System.EventHandler(this.buttonSearchRelatedData_Click);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(7, 289);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(34, 13);
            this.label31.TabIndex = 95;
            this.label31.Text = "email:";
            // 
            // textBoxRelatedEmail
            // 
            this.textBoxRelatedEmail.Location = new System.Drawing.Point(52, 286);
            this.textBoxRelatedEmail.Name = "textBoxRelatedEmail";
            this.textBoxRelatedEmail.Size = new System.Drawing.Size(194, 20);
            this.textBoxRelatedEmail.TabIndex = 96;
            // 
            // checkedListBoxRelatedDataTypes
            // 
            this.checkedListBoxRelatedDataTypes.CheckOnClick = true;
            this.checkedListBoxRelatedDataTypes.FormattingEnabled = true;
            this.checkedListBoxRelatedDataTypes.Location = new System.Drawing.Point(49, 64);
            this.checkedListBoxRelatedDataTypes.Name = "checkedListBoxRelatedDataTypes";
            this.checkedListBoxRelatedDataTypes.Size = new System.Drawing.Size(197, 109);
            this.checkedListBoxRelatedDataTypes.TabIndex = 2;
            this.checkedListBoxRelatedDataTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckedListBoxRelatedDataTypes_ItemCheck);
            // 
            // numericUpDownRelatedDataOffset
            // 
            this.numericUpDownRelatedDataOffset.Location = new System.Drawing.Point(49, 179);
            this.numericUpDownRelatedDataOffset.Name = "numericUpDownRelatedDataOffset";
            this.numericUpDownRelatedDataOffset.Size = new System.Drawing.Size(67, 20);
            this.numericUpDownRelatedDataOffset.TabIndex = 3;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(4, 181);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(36, 13);
            this.label28.TabIndex = 88;
            this.label28.Text = "offset:";
            // 
            // buttonGetRelatedData
            // 
            this.buttonGetRelatedData.Enabled = false;
            this.buttonGetRelatedData.Location = new System.Drawing.Point(171, 205);
            this.buttonGetRelatedData.Name = "buttonGetRelatedData";
            this.buttonGetRelatedData.Size = new System.Drawing.Size(75, 23);
            this.buttonGetRelatedData.TabIndex = 55;
            this.buttonGetRelatedData.Text = "get";
            this.buttonGetRelatedData.UseVisualStyleBackColor = true;
            this.buttonGetRelatedData.Click += new System.EventHandler(this.ButtonGetRelatedData_Click);
            // 
            // relatedRecord
            // 
            this.relatedRecord.AutoEllipsis = true;
            this.relatedRecord.Location = new System.Drawing.Point(3, 0);
            this.relatedRecord.Name = "relatedRecord";
            this.relatedRecord.RoundedColor = System.Drawing.SystemColors.Control;
            this.relatedRecord.Size = new System.Drawing.Size(243, 59);
            this.relatedRecord.TabIndex = 87;
            this.relatedRecord.Text = "(select an address book record)";
            this.relatedRecord.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownRelatedDataCount
            // 
            this.numericUpDownRelatedDataCount.Location = new System.Drawing.Point(174, 179);
            this.numericUpDownRelatedDataCount.Name = "numericUpDownRelatedDataCount";
            this.numericUpDownRelatedDataCount.Size = new System.Drawing.Size(72, 20);
            this.numericUpDownRelatedDataCount.TabIndex = 4;
            this.numericUpDownRelatedDataCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(130, 181);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(37, 13);
            this.label27.TabIndex = 3;
            this.label27.Text = "count:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(4, 64);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(35, 13);
            this.label24.TabIndex = 0;
            this.label24.Text = "types:";
            // 
            // tabPageHttp
            // 
            this.tabPageHttp.Controls.Add(this.buttonHttpStop);
            this.tabPageHttp.Controls.Add(this.buttonHttpListen);
            this.tabPageHttp.Controls.Add(this.textBoxHttpPrefix);
            this.tabPageHttp.Controls.Add(this.label7);
            this.tabPageHttp.Location = new System.Drawing.Point(23, 4);
            this.tabPageHttp.Name = "tabPageHttp";
            this.tabPageHttp.Size = new System.Drawing.Size(249, 394);
            this.tabPageHttp.TabIndex = 5;
            this.tabPageHttp.Text = "HTTP";
            this.tabPageHttp.UseVisualStyleBackColor = true;
            // 
            // buttonHttpStop
            // 
            this.buttonHttpStop.Enabled = false;
            this.buttonHttpStop.Location = new System.Drawing.Point(161, 39);
            this.buttonHttpStop.Name = "buttonHttpStop";
            this.buttonHttpStop.Size = new System.Drawing.Size(75, 23);
            this.buttonHttpStop.TabIndex = 3;
            this.buttonHttpStop.Text = "stop";
            this.buttonHttpStop.UseVisualStyleBackColor = true;
            this.buttonHttpStop.Click += new System.EventHandler(this.ButtonHttpStop_Click);
            // 
            // buttonHttpListen
            // 
            this.buttonHttpListen.Location = new System.Drawing.Point(80, 39);
            this.buttonHttpListen.Name = "buttonHttpListen";
            this.buttonHttpListen.Size = new System.Drawing.Size(75, 23);
            this.buttonHttpListen.TabIndex = 2;
            this.buttonHttpListen.Text = "listen";
            this.buttonHttpListen.UseVisualStyleBackColor = true;
            this.buttonHttpListen.Click += new System.EventHandler(this.ButtonHttpListen_Click);
            // 
            // textBoxHttpPrefix
            // 
            this.textBoxHttpPrefix.Enabled = false;
            this.textBoxHttpPrefix.Location = new System.Drawing.Point(50, 13);
            this.textBoxHttpPrefix.Name = "textBoxHttpPrefix";
            this.textBoxHttpPrefix.Size = new System.Drawing.Size(196, 20);
            this.textBoxHttpPrefix.TabIndex = 1;
            this.textBoxHttpPrefix.Text = "http://127.0.0.1:21049/";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Enabled = false;
            this.label7.Location = new System.Drawing.Point(9, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "prefix:";
            // 
            // tabPageTelephony
            // 
            this.tabPageTelephony.Controls.Add(this.label22);
            this.tabPageTelephony.Controls.Add(this.textBoxMyExtn);
            this.tabPageTelephony.Controls.Add(this.buttonShowCallControls);
            this.tabPageTelephony.Controls.Add(this.buttonLoadDemoDevice);
            this.tabPageTelephony.Location = new System.Drawing.Point(23, 4);
            this.tabPageTelephony.Name = "tabPageTelephony";
            this.tabPageTelephony.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTelephony.Size = new System.Drawing.Size(249, 394);
            this.tabPageTelephony.TabIndex = 6;
            this.tabPageTelephony.Text = "Telephony";
            this.tabPageTelephony.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 9);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(46, 13);
            this.label22.TabIndex = 5;
            this.label22.Text = "my extn:";
            // 
            // textBoxMyExtn
            // 
            this.textBoxMyExtn.Location = new System.Drawing.Point(67, 6);
            this.textBoxMyExtn.Name = "textBoxMyExtn";
            this.textBoxMyExtn.Size = new System.Drawing.Size(176, 20);
            this.textBoxMyExtn.TabIndex = 4;
            this.textBoxMyExtn.Text = "2265";
            this.textBoxMyExtn.TextChanged += new System.EventHandler(this.TextBoxMyExtn_TextChanged);
            // 
            // buttonShowCallControls
            // 
            this.buttonShowCallControls.Location = new System.Drawing.Point(17, 87);
            this.buttonShowCallControls.Name = "buttonShowCallControls";
            this.buttonShowCallControls.Size = new System.Drawing.Size(226, 23);
            this.buttonShowCallControls.TabIndex = 3;
            this.buttonShowCallControls.Text = "toggle call controls";
            this.buttonShowCallControls.UseVisualStyleBackColor = true;
            this.buttonShowCallControls.Click += new System.EventHandler(this.ButtonShowCallControls_Click);
            // 
            // buttonLoadDemoDevice
            // 
            this.buttonLoadDemoDevice.Location = new System.Drawing.Point(17, 58);
            this.buttonLoadDemoDevice.Name = "buttonLoadDemoDevice";
            this.buttonLoadDemoDevice.Size = new System.Drawing.Size(226, 23);
            this.buttonLoadDemoDevice.TabIndex = 2;
            this.buttonLoadDemoDevice.Text = "(re) load";
            this.buttonLoadDemoDevice.UseVisualStyleBackColor = true;
            this.buttonLoadDemoDevice.Click += new System.EventHandler(this.ButtonLoadDemoDevice_Click);
            // 
            // comboBoxInstance
            // 
            this.comboBoxInstance.FormattingEnabled = true;
            this.comboBoxInstance.Location = new System.Drawing.Point(35, 153);
            this.comboBoxInstance.Name = "comboBoxInstance";
            this.comboBoxInstance.Size = new System.Drawing.Size(250, 21);
            this.comboBoxInstance.TabIndex = 42;
            this.comboBoxInstance.SelectedIndexChanged += new System.EventHandler(this.ComboBoxInstance_SelectedIndexChanged);
            // 
            // comboBoxAddin
            // 
            this.comboBoxAddin.AllItems = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAddin.AllItems")));
            this.comboBoxAddin.DisplayMember = "Type";
            this.comboBoxAddin.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxAddin.Enabled = false;
            this.comboBoxAddin.FormattingEnabled = true;
            this.comboBoxAddin.IntegralHeight = false;
            this.comboBoxAddin.Location = new System.Drawing.Point(35, 25);
            this.comboBoxAddin.Name = "comboBoxAddin";
            this.comboBoxAddin.Size = new System.Drawing.Size(250, 21);
            this.comboBoxAddin.TabIndex = 54;
            this.comboBoxAddin.Text = "Addin";
            this.comboBoxAddin.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBoxAddin_DrawItem);
            this.comboBoxAddin.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAddin_SelectedIndexChanged);
            this.comboBoxAddin.DropDownClosed += new System.EventHandler(this.ComboBoxAddin_DropDownClosed);
            this.comboBoxAddin.TextChanged += new System.EventHandler(this.ComboBoxAddin_TextChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(322, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.callControl1);
            this.splitContainer1.Panel1.Controls.Add(this._treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.logDataGridView);
            this.splitContainer1.Size = new System.Drawing.Size(450, 721);
            this.splitContainer1.SplitterDistance = 474;
            this.splitContainer1.TabIndex = 41;
            // 
            // callControl1
            // 
            this.callControl1.AutoSize = true;
            this.callControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.callControl1.Enabled = false;
            this.callControl1.Location = new System.Drawing.Point(0, 0);
            this.callControl1.Margin = new System.Windows.Forms.Padding(0);
            this.callControl1.Name = "callControl1";
            this.callControl1.ShowCallDetails = true;
            this.callControl1.Size = new System.Drawing.Size(456, 301);
            this.callControl1.TabIndex = 3;
            this.callControl1.Visible = false;
            // 
            // _treeView1
            // 
            this._treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView1.Location = new System.Drawing.Point(0, 0);
            this._treeView1.Name = "_treeView1";
            this._treeView1.Size = new System.Drawing.Size(450, 474);
            this._treeView1.TabIndex = 0;
            this._treeView1.NodeCreated += new System.EventHandler<System.Windows.Forms.TreeViewEventArgs>(this.TreeView1_NodeCreated);
            this._treeView1.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.TreeView1_NodeMouseHover);
            this._treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterSelect);
            this._treeView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeView1_KeyUp);
            // 
            // logDataGridView
            // 
            this.logDataGridView.AllowUserToAddRows = false;
            this.logDataGridView.AllowUserToDeleteRows = false;
            this.logDataGridView.AllowUserToResizeRows = false;
            this.logDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.logDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.logDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.logDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.logDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logDataGridView.Location = new System.Drawing.Point(0, 0);
            this.logDataGridView.Name = "logDataGridView";
            this.logDataGridView.ReadOnly = true;
            this.logDataGridView.RowHeadersVisible = false;
            this.logDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.logDataGridView.Size = new System.Drawing.Size(450, 243);
            this.logDataGridView.TabIndex = 88;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 745);
            this.Controls.Add(this.pictureBoxPicture);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CRM Addins Test App";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageSearch.ResumeLayout(false);
            this.tabPageSearch.PerformLayout();
            this.tabPageModify.ResumeLayout(false);
            this.tabPageModify.PerformLayout();
            this.tabPageCursor.ResumeLayout(false);
            this.tabPageCursor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCursorMaxPageSize)).EndInit();
            this.tabPageAppts.ResumeLayout(false);
            this.tabPageAppts.PerformLayout();
            this.tabPageAction.ResumeLayout(false);
            this.tabPageRelated.ResumeLayout(false);
            this.tabPageRelated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelatedDataOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelatedDataCount)).EndInit();
            this.tabPageHttp.ResumeLayout(false);
            this.tabPageHttp.PerformLayout();
            this.tabPageTelephony.ResumeLayout(false);
            this.tabPageTelephony.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
