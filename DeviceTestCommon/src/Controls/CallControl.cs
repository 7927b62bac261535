using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Device.Demo;
using DeviceTestCommon.ViewModels;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Logging;

namespace DeviceTestCommon.Controls
{
    /// <summary>
    /// Call control of a test harness: the calls of a device with a button per call action, a
    /// number box for dialling (and for the destination of transfers, deflects and digits), and
    /// the details of the selected call. It stays disabled until it is given a device.
    /// </summary>
    public class CallControl : UserControl
    {
        private readonly List<CallViewModel> _calls = new List<CallViewModel>();
        private readonly TextBox _number = new TextBox { Width = 160 };
        private readonly Button _dial = new Button { Text = "Call", AutoSize = true };
        private readonly Button _incoming = new Button { Text = "Incoming", AutoSize = true, Visible = false };
        private readonly ListBox _list = new ListBox { Width = 440, Height = 90, DisplayMember = nameof(CallViewModel.DisplayText) };
        private readonly FlowLayoutPanel _actions = new FlowLayoutPanel { AutoSize = true, MaximumSize = new System.Drawing.Size(450, 0) };
        private readonly Label _details = new Label { AutoSize = true };
        private readonly Label _status = new Label { AutoSize = true, ForeColor = System.Drawing.Color.DarkRed };
        private readonly Dictionary<Button, Func<CallViewModel, bool>> _allowed = new Dictionary<Button, Func<CallViewModel, bool>>();
        private IDevice _device;
        private ITelephonyFeature _telephony;
        private bool _showCallDetails = true;

        public CallControl()
        {
            var dialRow = new FlowLayoutPanel { AutoSize = true };
            dialRow.Controls.AddRange(new Control[] { _number, _dial, _incoming });
            _dial.Click += (s, e) => Run(() => _telephony.MakeCall((PreparedNumber)_number.Text));
            // The cast only holds because the button is visible for DemoDevice alone.
            _incoming.Click += (s, e) => Run(() => Task.FromResult(((DemoDevice)_device).RaiseIncomingCall(_number.Text)));

            AddAction("Answer", vm => vm.CanAnswer, vm => vm.Call.Answer());
            AddAction("Hangup", vm => vm.CanHangup, vm => vm.Call.Hangup());
            AddAction("Hold", vm => vm.CanHold, vm => vm.Call.Hold());
            AddAction("Unhold", vm => vm.CanUnhold, vm => vm.Call.Unhold());
            AddAction("Deflect", vm => vm.CanDeflect, vm => vm.Call.Deflect((PreparedNumber)_number.Text));
            AddAction("Digits", vm => vm.CanSendDigits, vm => vm.Call.SendDigits(_number.Text));
            AddAction("Transfer", vm => vm.CanTransferBlind, vm => vm.Call.TransferBlind((PreparedNumber)_number.Text));
            AddAction("Consult", vm => vm.CanTransferConsult, vm => vm.Call.TransferConsult((PreparedNumber)_number.Text));
            // OtherCall throws when there is only one call. Run shows that message instead of
            // crashing.
            AddAction("Complete", vm => vm.CanTransferComplete, vm => _telephony.TransferComplete(vm.Call, OtherCall(vm)));
            AddAction("Conference", vm => vm.CanConference, vm => _telephony.Conference(vm.Call, OtherCall(vm)));

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Dock = DockStyle.Fill };
            layout.Controls.AddRange(new Control[] { dialRow, _list, _actions, _details, _status });
            Controls.Add(layout);
            _list.SelectedIndexChanged += (s, e) => ShowSelected();
            // All action buttons start disabled until a device and a call exist.
            ShowSelected();
        }

        /// <summary>Whether the details of the selected call are shown under the buttons.</summary>
        [DefaultValue(true)]
        public bool ShowCallDetails
        {
            get => _showCallDetails;
            set
            {
                _showCallDetails = value;
                _details.Visible = value;
            }
        }

        /// <summary>The device whose calls are shown and controlled; the demo device can also raise incoming calls.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDevice Device
        {
            get => _device;
            set
            {
                // Detach from the previous device first, or its events would keep changing this
                // list.
                if (_telephony != null)
                {
                    _telephony.CallCreated -= OnCallCreated;
                    _telephony.CallRemoved -= OnCallRemoved;
                }
                _device = value;
                _telephony = value?.TelephonyFeature();
                // The handlers take this lock too. A call created while existing calls are copied
                // waits here until the list is filled.
                lock (_calls)
                {
                    _calls.Clear();
                    if (_telephony != null)
                    {
                        _telephony.CallCreated += OnCallCreated;
                        _telephony.CallRemoved += OnCallRemoved;
                        _calls.AddRange(_telephony.Calls.Select(Watch));
                    }
                }
                _incoming.Visible = value is DemoDevice;
                Enabled = _telephony != null;
                RefreshCalls();
            }
        }

        private void AddAction(string text, Func<CallViewModel, bool> allowed, Func<CallViewModel, Task> action)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                // A click with nothing selected does nothing.
                if (_list.SelectedItem is CallViewModel vm)
                    Run(() => action(vm));
            };
            _allowed[button] = allowed;
            _actions.Controls.Add(button);
        }

        /// <summary>The other call of the device a held call is transferred to or conferenced with.</summary>
        private Call OtherCall(CallViewModel vm) => _telephony.Calls.FirstOrDefault(c => c != vm.Call)
                                                   ?? throw new InvalidOperationException("There is no second call");

        /// <summary>
        /// This is async void, so every exception must be caught here. It is logged and shown, and
        /// the previous message is cleared first.
        /// </summary>
        private async void Run(Func<Task> action)
        {
            _status.Text = "";
            try
            {
                if (_telephony == null)
                    throw new InvalidOperationException("No device");
                await action();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "CallControl");
                _status.Text = ex.Message;
            }
        }

        private CallViewModel Watch(Call call)
        {
            var vm = new CallViewModel(call);
            // Any change to a call rebuilds the list, so the buttons follow the call's state.
            vm.PropertyChanged += (s, e) => RefreshCalls();
            return vm;
        }

        private void OnCallCreated(object sender, CallEventArgs e)
        {
            lock (_calls)
                _calls.Add(Watch(e.Call));
            RefreshCalls();
        }

        private void OnCallRemoved(object sender, CallEventArgs e)
        {
            lock (_calls)
                _calls.RemoveAll(vm => vm.Call == e.Call);
            RefreshCalls();
        }

        /// <summary>Rebuilds the list on the UI thread, keeping the selected call (else the newest).</summary>
        private void RefreshCalls()
        {
            // Call events can arrive on other threads. BeginInvoke needs a live handle, so without
            // one the refresh is skipped rather than throwing.
            if (InvokeRequired)
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke((Action)RefreshCalls);
                return;
            }
            CallViewModel[] calls;
            // Work on a snapshot so the handlers can add and remove calls while the list is
            // rebuilt.
            lock (_calls)
                calls = _calls.ToArray();
            var selected = (_list.SelectedItem as CallViewModel)?.Call;
            _list.BeginUpdate();
            _list.Items.Clear();
            _list.Items.AddRange(calls.Cast<object>().ToArray());
            // The selection is matched by Call because the list items are replaced. If that call
            // is gone, the last (newest) entry is selected, or none when the list is empty.
            _list.SelectedItem = calls.FirstOrDefault(vm => vm.Call == selected) ?? calls.LastOrDefault();
            _list.EndUpdate();
            ShowSelected();
        }

        private void ShowSelected()
        {
            var vm = _list.SelectedItem as CallViewModel;
            foreach (var pair in _allowed)
                pair.Key.Enabled = vm != null && pair.Value(vm);
            _details.Text = vm == null
                ? "No call"
                : $"Id: {vm.Id}\nState: {vm.State}\nDirection: {vm.Dir}\nStart: {vm.Start}\n" +
                  $"Caller: {vm.CallerName} ({vm.CallerTel})\nCalled: {vm.CalledName} ({vm.CalledTel})";
        }

        protected override void Dispose(bool disposing)
        {
            // Detach so the device's events stop reaching a disposed control.
            if (disposing && _telephony != null)
            {
                _telephony.CallCreated -= OnCallCreated;
                _telephony.CallRemoved -= OnCallRemoved;
            }
            base.Dispose(disposing);
        }
    }
}
