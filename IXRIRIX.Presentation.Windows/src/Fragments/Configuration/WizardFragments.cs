/*
 * Two first-time wizard steps as WinForms fragments. Step 1 shows device view models in a checked
 * list and works out the enabled ids, validity and softphone state from the checked items each
 * time they are read. Step 2 lists the names of network interfaces that are up, filled when the
 * control loads, and keeps the last chosen name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;

namespace IXRIRIX.Presentation.Windows.Fragments.Configuration
{
    /// <summary>
    /// First-time wizard, step 1: which phone devices (systems) to use. At least one must be on.
    /// </summary>
    public class DeviceSelectorWizardCfgControlFragment : BaseControl
    {
        private readonly CheckedListBox _devices = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = nameof(EnumViewModel.TranslatedDescription) };

        public DeviceSelectorWizardCfgControlFragment()
        {
            Controls.Add(_devices);
            // ItemCheck fires before the check state changes, so raising the event through
            // BeginInvoke lets handlers read CheckedItems with the new state already in it.
            _devices.ItemCheck += (s, e) => BeginInvoke(new Action(() => DeviceEnabledChanged.Raise(this)));
        }

        /// <summary>
        /// The devices offered; the value of each is the device id.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumViewModel[] Devices
        {
            get => _devices.Items.Cast<EnumViewModel>().ToArray();
            set
            {
                _devices.Items.Clear();
                _devices.Items.AddRange(value.ToEnumerableWithNullCheck().Cast<object>().ToArray());
            }
        }

        /// <summary>
        /// The id of the softphone device among <see cref="Devices"/>.
        /// </summary>
        public string SoftphoneDeviceId { get; set; }

        /// <summary>
        /// Ids come from the StringValue of each checked item, in list order; no checked item gives
        /// an empty array.
        /// </summary>
        public string[] EnabledDeviceIds => _devices.CheckedItems.Cast<EnumViewModel>().Select(s => s.StringValue).ToArray();

        public bool IsValid => EnabledDeviceIds.Length > 0;

        /// <summary>
        /// A null SoftphoneDeviceId always gives false, whatever is checked.
        /// </summary>
        public bool IsSoftphoneEnabled => SoftphoneDeviceId != null && EnabledDeviceIds.Contains(SoftphoneDeviceId);

        public event EventHandler DeviceEnabledChanged;
    }

    /// <summary>
    /// First-time wizard, step 2 (softphone only): the network interface calls use.
    /// </summary>
    public class AudioDevicesWizardCfgControlFragment : BaseControl
    {
        private readonly ListBox _interfaces = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public AudioDevicesWizardCfgControlFragment()
        {
            Controls.Add(_interfaces);
            // With no selection the property becomes null; setting the property does not change
            // the list's selection.
            _interfaces.SelectedIndexChanged += (s, e) => SelectedNetworkInterface = _interfaces.SelectedItem as string;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The designer skips the query, so adapters are only read at run time.
            if (!DesignMode)
            {
                _interfaces.Items.AddRange(NetworkInterface.GetAllNetworkInterfaces().Where(w => w.OperationalStatus == OperationalStatus.Up).Select(s => (object)s.Name).ToArray());
            }
        }

        public string SelectedNetworkInterface { get; set; }
    }
}
