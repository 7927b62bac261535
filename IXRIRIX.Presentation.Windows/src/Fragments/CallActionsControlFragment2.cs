/*
 * Builds a one-row call toolbar. Five slot buttons change their image, text, enabled state and tag
 * whenever the bound call's Can* flags change. A slot tagged with a DefaultAction swaps the menu
 * strip for a number-entry strip, and OK or Enter later raises the matching event with the typed
 * or autocompleted number. A slot tagged with a CallAction raises CallAction at once. The
 * call-center section (agent state menu, assistance, queues, outgoing number, outcome) shows or
 * hides according to the app caps. It is enabled from the CallCenters, OutgoingNumbers and
 * Outcomes collections, and any caption change triggers a delayed re-measure of button widths and
 * of the whole control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Default.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Misc.NonTranslatableControls;
using IXRIRIX.Common.Windows.Native;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;
using IXRIRIX.Presentation.Windows.Extensions;
using IXRIRIX.Presentation.Windows.Misc;
using IXRIRIX.Presentation.Windows.Properties;
using IXRIRIX.Presentation.Windows.Views;

namespace IXRIRIX.Presentation.Windows.Fragments
{
    using EventArgs = System.EventArgs;

    public partial class CallActionsControlFragment2 : BaseControl
        , ICallActionsFragment
        , IFragment
        , ICommonActionsFragment
        , ICallCenterActionsFragment
        , IAgentStateFragment
        , IOutgoingNumbersFragment
        , IOutcomesFragment
        , ICallCenterListFragment
        , IAppCapsFragment
        , IAdvancedPresenceListFragment
        , IPresenceListFragment
    {
        /// <summary>
        /// Lower bound in pixels for slot button widths; the designer also uses it for the mode
        /// label and several button sizes.
        /// </summary>
        private const int MinWidth = 64;

        /// <summary>
        /// Branding is applied after InitializeComponent, so branded images replace the designer
        /// placeholders before the first sizing pass.
        /// </summary>
        public CallActionsControlFragment2()
        {
            InitializeComponent();
            this.ApplyBranding();

            // Sizes the control to its visible children as laid out by the designer; it is sized
            // again after caps or captions change.
            AdjustSize();

            // Provisional tag; UpdateCans replaces it on load.
            b1ToolStripButton.Tag = DefaultAction.OpenDialPad;

            menuToolStrip.Renderer = new NoBorderRenderer();
            acdCustomToolStrip1.Renderer = new NoBorderRenderer();
            acdCustomToolStrip2.Renderer = new NoBorderRenderer();
            actionToolStrip.Renderer = new NoBorderRenderer();
            // Snapshot of the combined queue flag, so QueuesVisible is raised only when that flag
            // later flips, not for the initial state.
            _queuesVisibleState = IsQueuesVisible;
        }

        public event EventHandler AcdQueueClicked;
        /// <summary>
        /// Readiness per app cap. ApplyCaps replaces the whole map and HandleCapReady overwrites
        /// one entry. Caps that are absent read as false in UpdateCallCenters.
        /// </summary>
        private Dictionary<AppCap, bool> _caps = new Dictionary<AppCap, bool>();
        private MergedCallViewModel _call;
        private bool _canPickup;

        /// <summary>
        /// MinimumSize is set along with Size, so the control cannot be laid out smaller than its
        /// visible content.
        /// </summary>
        private void AdjustSize()
        {
            var recommendedSize = CalcRecommendedSize();
            MinimumSize = recommendedSize;
            Size = recommendedSize;
        }

        /// <summary>
        /// Keeps the largest Right and Bottom among the visible controls reached from the root
        /// table. For example, a visible strip at x 684 with width 82 raises the width to at least
        /// 766. Hidden controls such as the number-entry strip add nothing, and 0×0 results if
        /// nothing is visible.
        /// </summary>
        private Size CalcRecommendedSize()
        {
            int width = 0;
            int height = 0;
            rootTableLayoutPanel.ForAllControls(f =>
            {
                if (!f.GetVisibility()) return true;
                if (f.Right > width) width = f.Right;
                if (f.Bottom > height) height = f.Bottom;
                return true;
            });
            return new Size(width, height);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Brings the slot buttons in line with the current Call and CanPickup once the control
            // is loaded.
            UpdateCans();
        }

        public bool CanPickup
        {
            get => _canPickup;
            set
            {
                // UpdateCans runs only on a real change, because setting the same value repeatedly
                // would rebuild every slot for nothing.
                if (value != _canPickup)
                {
                    _canPickup = value;
                    UpdateCans();
                }
            }
        }

        [Brandable("AcdAssistanceAvailableBoolean")]
        public bool IsAssistanceAvailable { get; set; }

        [Brandable("AcdAgentStateAvailableBoolean")]
        public bool IsAgentStateAvailable { get; set; }

        [Brandable("AcdAvailableImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image AcdAvailableImage
        {
            // Brandable pass-through images: reading or writing them works directly on the
            // designer's call-center and OK/Cancel buttons.
            get => acdAvailToolStripDropDownButton.Image;
            set => acdAvailToolStripDropDownButton.Image = value;
        }

        [Brandable("AcdSosImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image AcdSosImage
        {
            get => assistanceToolStripButton.Image;
            set => assistanceToolStripButton.Image = value;
        }

        [Brandable("AcdQueueImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image AcdQueueImage
        {
            get => acdQueuesToolStripButton.Image;
            set => acdQueuesToolStripButton.Image = value;
        }

        [Brandable("AcdDispositionImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image AcdOutcomeImage
        {
            get => outcomeToolStripDropDownButton.Image;
            set => outcomeToolStripDropDownButton.Image = value;
        }


        [Brandable("PreviewWindowGreenTickImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image OkImage
        {
            get => okToolStripButton.Image;
            set => okToolStripButton.Image = value;
        }

        [Brandable("PreviewWindowRedCrossImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CancelImage
        {
            get => cancelToolStripButton.Image;
            set => cancelToolStripButton.Image = value;
        }

        /// <summary>
        /// Unlike the pass-through images above, these stored images are read only by UpdateCans.
        /// Assigning one does not repaint a slot until UpdateCans runs again, which happens on
        /// load, on a new Call, on a Can* change or on a CanPickup change.
        /// </summary>
        [Brandable("TelephonyActionDeflectImageImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image DeflectImage { get; set; }

        [Brandable("TelephonyActionMakeCallImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image MakeCallImage { get; set; }

        [Brandable("TelephonyActionHangupImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image HangupImage { get; set; }

        [Brandable("TelephonyActionAnswerImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image AnswerImage { get; set; }

        [Brandable("TelephonyActionPickupImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image PickupImage { get; set; }

        [Brandable("TelephonyActionHoldImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image HoldImage { get; set; }

        [Brandable("TelephonyActionUnholdImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image UnholdImage { get; set; }

        [Brandable("TelephonyActionConferenceImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ConferenceImage { get; set; }

        [Brandable("TelephonyActionTransferImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image TransferImage { get; set; }

        [Brandable("TelephonyActionSendDigitsImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image SendDigitssImage { get; set; }

        [Brandable("TelephonyActionConsultImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ConsultImage { get; set; }

        [Brandable("TelephonyActionTransferCompleteImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CompleteTransferImage { get; set; }

        [Brandable("TelephonyActionTransferCancelImage")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CancelTransferImage { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MergedCallViewModel Call
        {
            get => _call;
            // The handler moves from the old call to the new one, so the control never listens to
            // a call it no longer shows. Setting null leaves LastAcdGroupId unchanged, so outcomes
            // remain tied to the previous group.
            set
            {
                if (_call != null)
                {
                    _call.PropertyChanged -= CallOnPropertyChanged;
                }
                _call = value;

                if (_call != null)
                {
                    _call.PropertyChanged += CallOnPropertyChanged;
                    // The group id is read from MergedCall here, while later property changes take
                    // it from Call.AcdGroupId.
                    LastAcdGroupId = _call.MergedCall.AcdGroupId;
                }
                UpdateCans();
                PopulateOutcomes();
            }
        }

        private string LastAcdGroupId
        {
            get => _lastAcdGroupId;
            set
            {
                // Accepts only a non-null value that differs from the stored one; the first clause
                // adds nothing beyond that. Example: "A" followed by null keeps "A", and then "B"
                // stores "B" and repopulates the outcomes.
                if (_lastAcdGroupId == null && value != null || (value != null && value != _lastAcdGroupId))
                {
                    _lastAcdGroupId = value;
                    PopulateOutcomes();
                }
            }
        }

        private string _lastAcdGroupId;

        private void CallOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property whose name begins with "Can" may change the slot choices, so all five
            // slots are recomputed together.
            if (e.PropertyName.StartsWith("Can"))
            {
                UpdateCans();
            }
            else if (e.PropertyName == nameof(MergedCallViewModel.AcdGroupId))
            {
                LastAcdGroupId = Call.AcdGroupId;
                // Called explicitly because the LastAcdGroupId setter skips the repopulation when
                // the id is null or unchanged.
                PopulateOutcomes();
            }
            else if (e.PropertyName == nameof(MergedCallViewModel.Outcome))
            {
                PopulateOutcomes();
            }
        }

        /// <summary>
        /// Each slot takes the first available action in a fixed priority chain. The tag type
        /// decides what a click does: a DefaultAction opens number entry and a CallAction fires
        /// immediately. With no call, the slots show Answer (off), Make call (on), Pickup (on only
        /// if CanPickup), Hangup (off) and Hold (off).
        /// </summary>
        private void UpdateCans()
        {
            if (Call?.CanSendDigits ?? false)
            {
                b1ToolStripButton.Image = SendDigitssImage;
                b1ToolStripButton.Enabled = true;
                b1ToolStripButton.Text = "Send digits";
                b1ToolStripButton.Tag = DefaultAction.SendDigits;
            }
            else
            {
                b1ToolStripButton.Image = AnswerImage;
                b1ToolStripButton.Enabled = Call?.CanAnswer ?? false;
                b1ToolStripButton.Tag = Common.CallAction.Answer;
                b1ToolStripButton.Text = "Answer";
            }

            // The Consult slot carries the Transfer default action, so a click asks for the
            // consult target before TransferConsult is raised.
            if (Call?.CanTransferConsult ?? false)
            {
                b2ToolStripButton.Image = ConsultImage;
                b2ToolStripButton.Enabled = true;
                b2ToolStripButton.Text = "Consult";
                b2ToolStripButton.Tag = DefaultAction.Transfer;
            }
            else
            {
                b2ToolStripButton.Text = "Make call";
                b2ToolStripButton.Image = MakeCallImage;
                // Make call is offered only when there is no call, or the call's state is None.
                b2ToolStripButton.Enabled = Call == null || Call.CallState == CallState.None;
                b2ToolStripButton.Tag = DefaultAction.OpenDialPad;
            }

            // Deflect comes before blind transfer, which comes before conference, which comes
            // before pickup. Blind transfer is tagged ConfTransfer, which okToolStripButton_Click
            // maps to TransferBlind. Conference carries a CallAction and so fires ConfSetup
            // without number entry.
            if (Call?.CanDeflect ?? false)
            {
                b3ToolStripButton.Image = DeflectImage;
                b3ToolStripButton.Enabled = true;
                b3ToolStripButton.Text = "Deflect";
                b3ToolStripButton.Tag = DefaultAction.Deflect;
            }
            else if (Call?.CanTransferBlind ?? false)
            {
                b3ToolStripButton.Image = TransferImage;
                b3ToolStripButton.Enabled = true;
                b3ToolStripButton.Text = "Transfer";
                b3ToolStripButton.Tag = DefaultAction.ConfTransfer;
            }
            else if (Call?.CanConference ?? false)
            {
                b3ToolStripButton.Image = ConferenceImage;
                b3ToolStripButton.Enabled = true;
                b3ToolStripButton.Text = "Conference";
                b3ToolStripButton.Tag = Common.CallAction.ConfSetup;
            }
            else
            {
                b3ToolStripButton.Image = PickupImage;
                b3ToolStripButton.Enabled = CanPickup && (Call == null || Call.CallState == CallState.None);
                b3ToolStripButton.Text = "Pickup";
                b3ToolStripButton.Tag = DefaultAction.Pickup;
            }

            // When a transfer can be completed, this slot shows Complete, and Hangup moves to the
            // fifth slot below.
            if (Call?.CanTransferComplete ?? false)
            {
                b4ToolStripButton.Image = CompleteTransferImage;
                b4ToolStripButton.Enabled = true;
                b4ToolStripButton.Text = "Complete";
                b4ToolStripButton.Tag = Common.CallAction.TransferComplete;
            }
            else
            {
                b4ToolStripButton.Image = HangupImage;
                b4ToolStripButton.Enabled = Call?.CanHangup ?? false;
                b4ToolStripButton.Text = "Hangup";
                b4ToolStripButton.Tag = Common.CallAction.Hangup;
            }

            // Hangup appears here only when Complete has taken the fourth slot. Example:
            // CanTransferComplete and CanHangup both true give "Complete" in slot four and
            // "Hangup" in slot five. Otherwise the order is cancel transfer, then unhold, then
            // hold.
            if ((Call?.CanTransferComplete ?? false) &&
                (Call?.CanHangup ?? false))
            {
                b5ToolStripButton.Image = HangupImage;
                b5ToolStripButton.Enabled = true;
                b5ToolStripButton.Text = "Hangup";
                b5ToolStripButton.Tag = Common.CallAction.Hangup;
            }
            else if (Call?.CanTransferCancel ?? false)
            {
                b5ToolStripButton.Image = CancelTransferImage;
                b5ToolStripButton.Enabled = true;
                b5ToolStripButton.Text = "Cancel";
                b5ToolStripButton.Tag = Common.CallAction.TransferCancel;
            }
            else if (Call?.CanUnhold ?? false)
            {
                b5ToolStripButton.Image = UnholdImage;
                b5ToolStripButton.Enabled = true;
                b5ToolStripButton.Text = "Unhold";
                b5ToolStripButton.Tag = Common.CallAction.Unhold;
            }
            else
            {
                b5ToolStripButton.Image = HoldImage;
                b5ToolStripButton.Enabled = Call?.CanHold ?? false;
                b5ToolStripButton.Text = "Hold";
                b5ToolStripButton.Tag = Common.CallAction.Hold;
            }
        }

        private void cancelToolStripButton_Click(object sender, EventArgs e)
        {
            EndTelInput();
        }

        public event EventHandler<CallActionEventArgs> CallAction;

        public event EventHandler<FragmentActionEventArgs> Action;

        private void okToolStripButton_Click(object sender, EventArgs e)
        {
            // The tag was copied from the menu button that opened number entry, so OK repeats that
            // button's DefaultAction.
            var tag = ((ToolStripButton)sender).Tag;
            var tel = telToolStripSpringTextBox.Text;
            // A case-insensitive match against the autocomplete strings replaces the whole
            // suggestion with that peer's Tel. For example, "Alpha Beta [201]" dials "201". Any
            // other text is sent as typed.
            if (_autoComplete.TryGetValue(tel, out PeerHubModelViewModel peer))
            {
                tel = peer.Tel;
            }
            // A tag outside these six cases raises nothing, but number entry is still closed
            // below.
            switch (tag)
            {
                case DefaultAction.SendDigits:
                    CallAction?.Raise(this, new CallActionEventArgs(Common.CallAction.SendDigits, Call)
                    {
                        Tel = tel,
                        Completed = MessageBoxUtils.CallActionExceptionHandler,
                    });
                    break;

                case DefaultAction.OpenDialPad:
                    Action?.Raise(this,
                        FragmentActionEventArgs.MakeCall((string)tel, null,
                            MessageBoxUtils.MakeCallExceptionHandler));
                    break;

                case DefaultAction.Transfer:
                    CallAction?.Raise(this, new CallActionEventArgs(Common.CallAction.TransferConsult, Call)
                    {
                        Tel = tel,
                        Completed = MessageBoxUtils.CallActionExceptionHandler,
                    });

                    break;

                case DefaultAction.ConfTransfer:
                    CallAction?.Raise(this, new CallActionEventArgs(Common.CallAction.TransferBlind, Call)
                    {
                        Tel = tel,
                        Completed = MessageBoxUtils.CallActionExceptionHandler,
                    });

                    break;

                case DefaultAction.Deflect:
                    CallAction?.Raise(this, new CallActionEventArgs(Common.CallAction.Deflect, Call)
                    {
                        Tel = tel,
                        Completed = MessageBoxUtils.CallActionExceptionHandler,
                    });

                    break;

                case DefaultAction.Pickup:
                    Action?.Raise(this,
                        FragmentActionEventArgs.PickupCall((string)tel, null,
                            MessageBoxUtils.MakeCallExceptionHandler));
                    break;
            }

            // Runs after every dispatch, so the menu strip always returns and the entry box is
            // cleared.
            EndTelInput();
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            // Only the five slot buttons are wired here, and UpdateCans tags each one with either
            // a DefaultAction or a CallAction.
            var btn = ((ToolStripButton)sender);
            var val = btn.Tag;
            if (val is DefaultAction action)
            {
                // The mode label copies the clicked button's image, text and width, so the entry
                // strip shows which action OK will perform.
                modeToolStripLabel.Image = btn.Image;
                modeToolStripLabel.Text = btn.Text;
                modeToolStripLabel.Width = btn.Width;
                okToolStripButton.Tag = btn.Tag;

                menuToolStrip.Visible = false;
                // The entry strip takes the menu strip's width, so it occupies the same space
                // while the menu is hidden.
                actionToolStrip.Width = menuToolStrip.Width;
                actionToolStrip.Visible = true;
                telToolStripSpringTextBox.Focus();
            }
            else
            {
                // Any tag that is not a DefaultAction must be a CallAction; this cast throws for
                // any other value.
                var callAction = (CallAction)val;
                CallAction?.Raise(this, new CallActionEventArgs(callAction, Call)
                {
                    Completed = MessageBoxUtils.CallActionExceptionHandler,
                });
            }
        }

        private void toolStrip3_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void telToolStripSpringTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter goes through the OK button, so keyboard and mouse confirmation share one path.
            // Handled stops the key from being processed further.
            if (e.KeyCode == Keys.Return)
            {
                okToolStripButton.PerformClick();
                e.Handled = true;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        private void acdAvailToolStripButton_Click(object sender, EventArgs e)
        {
        }

        private void assistanceToolStripButton_Click(object sender, EventArgs e)
        {
            // Asks for supervisor assistance. The button is enabled only while a joined call
            // center has supervisors, as set by ToggleAssistance.
            CallCenterAction?.Raise(this, new CallCenterActionViewModelAsyncEventArgs(Common.CallCenterAction.Supervisor));
        }

        private void acdQueuesToolStripButton_Click(object sender, EventArgs e)
        {
            AcdQueueClicked?.Raise(this);
        }

        private void tableLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
        }

        private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
        {
        }

        public event EventHandler<CallCenterActionViewModelAsyncEventArgs> CallCenterAction;

        /// <summary>
        /// Rebuilds the agent-state menu from scratch each time AgentStates is assigned.
        /// </summary>
        private void RebuildMenu()
        {
            acdAvailToolStripDropDownButton.DropDownItems.Clear();
            // States are grouped by translated description, and GroupBy keeps the order in which
            // each group first appears.
            foreach (var group in (AgentStates
                                   .ToEnumerableWithNullCheck())
                                   .GroupBy(g => g.TranslatedDescription))
            {
                // Each menu item keeps its AgentStateViewModel in Tag, which AgentStateItemOnClick
                // reads back.
                var items = group.Select(s =>
                {
                    var item =
                        new ToolStripMenuItem { Text = s.SubDescription, Tag = s };
                    item.Click += AgentStateItemOnClick;
                    item.Image = s.Icon?.ToImage();
                    item.ImageScaling = ToolStripItemImageScaling.None;
                    return item;
                }).Cast<ToolStripItem>().ToArray();

                // A group with several states becomes a submenu titled with the description and
                // shown with its first state's icon. A single state is added directly at the top
                // level. Every group has at least one item, so items[0] always exists.
                if (items.Length > 1)
                {
                    var ddb = new ToolStripMenuItem(group.Key);
                    ddb.Image = items[0].Image;
                    ddb.ImageScaling = ToolStripItemImageScaling.None;
                    ddb.DropDownItems.AddRange(items);
                    acdAvailToolStripDropDownButton.DropDownItems.Add(ddb);
                }
                else
                {
                    acdAvailToolStripDropDownButton.DropDownItems.Add(items[0]);
                }

                // Retranslation is requested after each group is added, so menu items appear
                // translated while the menu is still being built.
                if (this.FindForm() is TranslatableFormView tInst)
                {
                    tInst.RaiseTranslate();
                }
            }
        }

        private void AgentStateItemOnClick(object sender, EventArgs e)
        {
            var sm = (AgentStateViewModel)((ToolStripMenuItem)sender).Tag;
            // Only requests the change. The button's caption and icon change once
            // SelectedAgentState is assigned.
            ChangeAgentState?.Raise(this, new ChangeAgentStateViewModelAsyncEventArgs(sm));
        }

        [Browsable(false)]
        public AgentStateViewModel SelectedAgentStateViewModel
        {
            get;
            // hide and set internally through selected agent state id only
            private set;
        }

        private string _selectedAgentState;

        [Browsable(false)]
        public string SelectedAgentState
        {
            get => _selectedAgentState;
            set
            {
                // Acts only on a new id. The view model is cleared first, so a null id leaves it
                // null while the button keeps its previous caption and icon.
                if (_selectedAgentState != value)
                {
                    _selectedAgentState = value;
                    SelectedAgentStateViewModel = null;
                    if (_selectedAgentState == null) return;
                    // The id must match an entry of AgentStates; First throws if no entry matches.
                    var s = AgentStates.First(f => f.Id == value);
                    SelectedAgentStateViewModel = s;
                    acdAvailToolStripDropDownButton.Text = s.SubDescription;
                    acdAvailToolStripDropDownButton.Image = s.Icon?.ToImage();
                    // The PC agent state can enable outcome selection without a call, so the
                    // outcomes are re-evaluated.
                    PopulateOutcomes();
                }
            }
        }

        private AgentStateViewModel[] _agentStates;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AgentStateViewModel[] AgentStates
        {
            // Assigning states does not re-resolve SelectedAgentStateViewModel; it remains the
            // object found at the last id change.
            get => _agentStates; set
            {
                _agentStates = value;
                RebuildMenu();
            }
        }

        public event EventHandler<ChangeAgentStateViewModelAsyncEventArgs> ChangeAgentState;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedOutgoingNumberId
        {
            // Reads the Id of the selected item (ValueMember is "Id"), so it expects an item to be
            // selected.
            get => outgoingComboBox.SelectedValue.ToString();
            set => outgoingComboBox.SelectedValue = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<OutgoingNumberViewModel> OutgoingNumbers
        {
            // The combo's DataSource is the only storage, so the getter returns whatever
            // collection was last bound.
            get => (ObservableCollectionEx<OutgoingNumberViewModel>)outgoingComboBox.DataSource;
            set
            {
                // Unsubscribes from the outgoing list being replaced before binding the new one.
                if (OutgoingNumbers != null)
                {
                    OutgoingNumbers.ListChanged -= OutgoingNumbersOnListChanged;
                }

                outgoingComboBox.DataSource = value;

                if (value != null)
                {
                    value.ListChanged += OutgoingNumbersOnListChanged;
                }

                ToggleOutgoingNumbers();
            }
        }

        private void ToggleOutgoingNumbers()
        {
            // The combo is enabled only when at least one number is not the default. For example,
            // a list that holds only the default number leaves it disabled.
            outgoingComboBox.Enabled = OutgoingNumbers.ToEnumerableWithNullCheck().Any(w => !w.IsDefault);
        }

        private void OutgoingNumbersOnListChanged(object sender, ListChangedEventArgs e)
        {
            ToggleOutgoingNumbers();
        }

        public event EventHandler<OutgoingNumberViewModelAsyncEventArgs> ChangeNumber;

        /// <summary>
        /// SelectionChangeCommitted fires for user choices, not for assignments to
        /// SelectedOutgoingNumberId, so ChangeNumber reports only user selections.
        /// </summary>
        private void outgoingComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var ty = (OutgoingNumberViewModel)outgoingComboBox.SelectedItem;
            ChangeNumber?.Invoke(this, new OutgoingNumberViewModelAsyncEventArgs(ty));
        }

        public bool BeginTelInput(string tel)
        {
            // Works only while the menu strip is showing. The click on the second slot opens entry
            // in whatever mode that slot currently holds: Make call, or Consult during a call.
            if (!actionToolStrip.Visible)
            {
                b2ToolStripButton.PerformClick();

                telToolStripSpringTextBox.Text = tel;
                // Puts the caret after the prefilled number. tel must not be null because its
                // Length is read.
                telToolStripSpringTextBox.TextBox.SelectionStart = tel.Length;
                telToolStripSpringTextBox.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so search listeners see an empty query after entry
        /// closes.
        /// </summary>
        public void EndTelInput()
        {
            actionToolStrip.Visible = false;
            menuToolStrip.Visible = true;
            telToolStripSpringTextBox.Text = string.Empty;
        }

        private OutcomeViewModel[] _outcomes;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OutcomeViewModel[] Outcomes
        {
            get => _outcomes;
            set
            {
                // Each assignment rebuilds the outcome menu.
                _outcomes = value;
                PopulateOutcomes();
            }
        }

        public event EventHandler<SetOutcomeViewModelAsyncEventArgs> SetOutcome;

        private bool CanSelectOutcome
        {
            get
            {
                // Falls back to the last remembered group when there is no call or the call has no
                // group.
                string agId = Call?.AcdGroupId ?? LastAcdGroupId;
                // Without outcomes for that group, selection is impossible, whatever the agent or
                // call state.
                if (!Outcomes.ToEnumerableWithNullCheck().Any(a => agId == a.OutcomeModel.CallCenter.Id))
                {
                    return false;
                }

                // An agent in the PC state may pick an outcome for the last group even without a
                // call. Example: Call null, LastAcdGroupId "G1", outcomes for "G1" and state PC
                // give true; any other state gives false.
                if (SelectedAgentStateViewModel != null &&
                    SelectedAgentStateViewModel.AgentState.State == AgentState.PC &&
                    !LastAcdGroupId.IsNullOrEmpty())
                {
                    return true;
                }

                // Otherwise a call must belong to a group and must not be in the Connected state.
                return Call != null && !Call.AcdGroupId.IsNullOrEmpty() && Call.CallState != CallState.Connected;
            }
        }

        private void PopulateOutcomes()
        {
            // Disabled state: the caption shows the last outcome shortened with Ellipsis(10), or
            // the default resource text, and any open drop-down is closed.
            if (!CanSelectOutcome)
            {
                outcomeToolStripDropDownButton.Text = LastOutcome?.Description.Ellipsis(10) ?? Resources.OutcomeText;
                outcomeToolStripDropDownButton.Enabled = false;
                outcomeToolStripDropDownButton.HideDropDown();
                return;
            }

            outcomeToolStripDropDownButton.Enabled = true;
            outcomeToolStripDropDownButton.DropDownItems.Clear();
            OutcomeViewModel defaultModel = null;
            OutcomeViewModel callModel = null;
            if (Call != null && !string.IsNullOrEmpty(Call.AcdGroupId))
            {
                // The outcome already recorded on the call, matched by both call-center id and
                // outcome id.
                callModel = Outcomes.ToEnumerableWithNullCheck()
                    .FirstOrDefault(f => f.OutcomeModel.CallCenter.Id == Call.AcdGroupId && f.OutcomeModel.OutcomeId == Call.Outcome);
            }

            // Menu items are built from LastAcdGroupId, which the Call setter and the AcdGroupId
            // change handler keep in step with the current call.
            var outcomes = Outcomes.ToEnumerableWithNullCheck().Where(w => w.OutcomeModel.CallCenter.Id == LastAcdGroupId);
            foreach (var outcome in outcomes)
            {
                // If several outcomes are marked default, the last one in the list wins.
                if (outcome.IsDefault)
                {
                    defaultModel = outcome;
                }

                var item = new ToolStripMenuItem { Text = outcome.Description, Tag = outcome };
                item.Click += OutcomeOnClick;
                outcomeToolStripDropDownButton.DropDownItems.Add(item);
            }

            // The caption prefers the call's own outcome, then the group default. With no call, an
            // outcome chosen earlier for the same group takes precedence over both.
            var model = callModel ?? defaultModel;
            if (Call == null && LastOutcome != null && LastOutcome.OutcomeModel.CallCenter.Id == LastAcdGroupId)
            {
                model = LastOutcome;
            }

            outcomeToolStripDropDownButton.Text = model?.Description.Ellipsis(10) ?? Resources.OutcomeText;
        }

        private void OutcomeOnClick(object sender, EventArgs e)
        {
            // The item's Tag is the OutcomeViewModel set in PopulateOutcomes.
            var vm = ((ToolStripMenuItem)sender).Tag.Cast<OutcomeViewModel>();
            // Call may be null here when outcome selection was allowed by the PC agent state.
            SetOutcome?.Raise(this, new SetOutcomeViewModelAsyncEventArgs(Call, vm)
            {
                Completed = exception =>
                {
                    if (exception != null)
                    {
                        MessageBoxUtils.ShowExceptionAsync(exception, "Error", null);
                    }
                    else
                    {
                        // LastOutcome is updated only on success, then the caption is refreshed.
                        // On failure the previous caption stays and an error box is shown.
                        LastOutcome = vm;
                        PopulateOutcomes();
                    }
                }
            });
        }

        /// <summary>
        /// Assigned only in the success callback above and never cleared here, so it outlives
        /// calls.
        /// </summary>
        private OutcomeViewModel LastOutcome { get; set; }

        private void CallActionsControlFragment2_Load(object sender, EventArgs e)
        {
        }

        private void b1ToolStripButton_TextChanged(object sender, EventArgs e)
        {
        }

        public void ApplyCaps(ISet<AppCap> cap)
        {
            // Replaces the whole map. Each cap in the set maps to whether its enum value is above
            // zero, and caps missing from the set later read as false.
            var caps = cap.ToDictionary(d => d, d => d > 0);
            _caps = caps;
            // CanPickup depends only on Pickup being present in the set, not on its value in the
            // map.
            CanPickup = cap.Contains(AppCap.Pickup);

            UpdateCallCenters();
        }

        public void HandleCapReady(AppCap cap, bool isReady)
        {
            // Adds or overwrites one entry, leaving the others as they were.
            _caps[cap] = isReady;
            UpdateCallCenters();
        }

        private void UpdateCallCenters()
        {
            // ShowCallCentresFragment controls both call-center strips and the queues button.
            bool res = _caps.GetValueOrDefault(AppCap.ShowCallCentresFragment, false);
            acdCustomToolStrip1.Visible = res;
            acdCustomToolStrip2.Visible = res;
            acdAvailToolStripDropDownButton.Visible = IsAgentStateAvailable;
            // ToggleAvailability also sets this Enabled flag whenever call centers change, so
            // whichever runs last decides.
            acdAvailToolStripDropDownButton.Enabled = _caps.GetValueOrDefault(AppCap.SetAgentState, false);
            acdOutgoingPanel.Visible = _caps.GetValueOrDefault(AppCap.SetOutgoingSet, false);
            outcomeToolStripDropDownButton.Visible = _caps.GetValueOrDefault(AppCap.SetOutcome, false);
            // This second assignment replaces the first, so the outcome strip follows the
            // SetOutcome cap alone.
            acdCustomToolStrip1.Visible = _caps.GetValueOrDefault(AppCap.SetOutcome, false);

            assistanceToolStripButton.Visible = res && IsAssistanceAvailable;
            acdQueuesToolStripButton.Visible = res;

            // Resizing goes through Post instead of being called inline, so the size is computed
            // from the visibility set above.
            this.Post(AdjustSize);
        }

        private ObservableCollectionEx<CallCenterViewModel> _callCenters;
        /// <summary>
        /// Used only to delay the button width pass in OnButtonTextChanged.
        /// </summary>
        private Scheduler _scheduler = Scheduler.FromCurrentContext();

        public ObservableCollectionEx<CallCenterViewModel> CallCenters
        {
            get => _callCenters;
            set
            {
                // Handlers are moved from the old collection to the new one. Assignment alone does
                // not re-evaluate the assistance, availability or queues buttons; that waits for a
                // list change or a relevant item change.
                if (_callCenters != null)
                {
                    _callCenters.ListChanged -= CallCentersOnListChanged;
                    _callCenters.ItemPropertyChanged -= CallCentersOnItemPropertyChanged;
                }
                _callCenters = value;
                if (_callCenters != null)
                {
                    _callCenters.ListChanged += CallCentersOnListChanged;
                    _callCenters.ItemPropertyChanged += CallCentersOnItemPropertyChanged;
                }
            }
        }

        private void CallCentersOnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only joining and supervisor presence affect the two buttons, so other item changes
            // are ignored.
            if (e.PropertyName == nameof(CallCenterViewModel.HasJoined) ||
                e.PropertyName == nameof(CallCenterViewModel.HasSupervisors))
            {
                ToggleAssistance();
                ToggleAvailability();
            }
        }

        private void ToggleAvailability()
        {
            // Enabled when some joined call center is not at the Group level.
            acdAvailToolStripDropDownButton.Enabled = CallCenters
                .ToEnumerableWithNullCheck().Any(a => a.HasJoined && a.Level != CallCenterLevel.Group);
        }

        private void ToggleAssistance()
        {
            // Enabled when some joined call center has supervisors.
            assistanceToolStripButton.Enabled = CallCenters
                .ToEnumerableWithNullCheck().Any(a => a.HasJoined && a.HasSupervisors);
        }

        private void CallCentersOnListChanged(object sender, ListChangedEventArgs e)
        {
            // This Enabled change raises EnabledChanged, which can raise QueuesVisible through
            // OnQueuesEnabledAndVisible.
            acdQueuesToolStripButton.Enabled = CallCenters.ToEnumerableWithNullCheck().Any();
            ToggleAssistance();
            ToggleAvailability();
        }

        private void outcomeToolStripDropDownButton_Click(object sender, EventArgs e)
        {
        }

        private void telToolStripSpringTextBox_TextChanged(object sender, EventArgs e)
        {
            // Suppressed while UpdateAutoComplete rewrites the box, so restoring the text does not
            // trigger a search.
            if (!canChanged) return;
            // Text that exactly matches a suggestion (case-insensitive) is treated as a pick, not
            // a search query.
            if (_autoComplete.ContainsKey(telToolStripSpringTextBox.Text)) return;
            SearchTextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
        }

        private void OnButtonTextChanged(object sender, EventArgs e)
        {
            // All nine captioned items are re-measured together, so one caption change also
            // corrects the widths of the others.
            var btns = new ToolStripItem[]
            {
                b1ToolStripButton, b2ToolStripButton,  b4ToolStripButton,  b5ToolStripButton, b3ToolStripButton,
                outcomeToolStripDropDownButton, acdAvailToolStripDropDownButton, assistanceToolStripButton,
                acdQueuesToolStripButton
            };

            // Runs 100 ms later through the scheduler; every caption change schedules its own
            // pass.
            _scheduler.ScheduleAction(TimeSpan.FromMilliseconds(100), () =>
            {

                btns.ForEach(b =>
                {
                    var szt = TextRenderer.MeasureText(b.Text, b.Font);
                    // Mono's preferred size of a fixed-size item is its size (a drop-down's with its arrow): start from the text.
                    b.Width = szt.Width;
                    var sz = b.GetPreferredSize(Size.Empty);
                    // Width is the largest of MinWidth, the text width and the preferred width,
                    // and height is kept. Example: text 90 and preferred 96 give 96; text 40 gives
                    // 64.
                    b.Size = new Size(Math.Max(MinWidth, Math.Max(szt.Width, sz.Width)), b.Height);
                    // Mono lays out no strip for an item's new size: without it the strips keep the last pass's widths.
                    b.Owner.PerformLayout();
                });

                // Strip widths are recalculated before the control is resized, so the new captions
                // can widen or shrink the whole toolbar.
                AdjustSize();
            });
        }

        private bool IsQueuesVisible
        {
            get
            {
                // True only when the queues button is visible and enabled, and its strip is
                // visible.
                return acdQueuesToolStripButton.Visible && acdQueuesToolStripButton.Enabled && acdCustomToolStrip2.Visible;
            }
        }

        private void OnQueuesEnabledAndVisible()
        {
            var isQueuesVisible = IsQueuesVisible;
            // QueuesVisible fires on transitions of the combined flag, not on every visibility or
            // enabled change.
            if (isQueuesVisible != _queuesVisibleState)
            {
                _queuesVisibleState = isQueuesVisible;
                QueuesVisible?.Raise(this);
            }
        }

        private void acdCustomToolStrip2_VisibleChanged(object sender, EventArgs e)
        {
            OnQueuesEnabledAndVisible();
        }

        private void acdQueuesToolStripButton_EnabledChanged(object sender, EventArgs e)
        {
            OnQueuesEnabledAndVisible();
        }

        public event EventHandler QueuesVisible;
        private bool _queuesVisibleState;

        public IEnumerable<PeerHubModelViewModel> VisiblePeers => Enumerable.Empty<PeerHubModelViewModel>();

        public event EventHandler VisiblePeersChanged;

        private ObservableCollectionEx<PeerHubModelViewModel> _peers;
        public ObservableCollectionEx<PeerHubModelViewModel> Peers
        {
            get => _peers;
            set
            {
                if (_peers != null)
                {
                    _peers.ListChanged -= PeersOnListChanged;
                }

                _peers = value;

                if (_peers != null)
                {
                    // The suggestions are rebuilt from the new list at once and again on each list
                    // change. Assigning null keeps the existing suggestions.
                    UpdateAutoComplete();
                    _peers.ListChanged += PeersOnListChanged;
                }
            }
        }

        /// <summary>
        /// Each peer gets several suggestion strings, and every string is mapped back to that peer
        /// for okToolStripButton_Click. Example: Line1 "Alpha Beta Gamma" with Tel "201" gives
        /// "Alpha Beta Gamma [201]", "201 - Alpha Beta Gamma" and "Beta Gamma, Alpha [201]".
        /// </summary>
        private void UpdateAutoComplete()
        {
            AutoCompleteStringCollection aut = new AutoCompleteStringCollection();
            _autoComplete.Clear();

            foreach (var model in _peers.ToEnumerableWithNullCheck())
            {
                var list = new List<string>();
                list.Add($"{model.Line1} [{model.Tel}]");
                list.Add($"{model.Tel} - {model.Line1}");
                var split = model.Line1.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // The "last, first" form is added only when Line1 has at least two words; the
                // first word becomes the given name.
                if (split.Length > 1)
                {
                    var first = split[0];
                    var last = string.Join(" ", split.Skip(1));
                    list.Add($"{last}, {first} [{model.Tel}]");
                }

                foreach (var s in list)
                {
                    aut.Add(s);
                    // When two peers produce the same string, the later peer owns it in the map.
                    _autoComplete[s] = model;
                }
            }

            var htb = telToolStripSpringTextBox.TextBox;
            // The current text and caret are saved because the steps below disturb the box;
            // canChanged keeps these steps from raising SearchTextChanged.
            var curText = htb.Text;
            canChanged = false;
            var curStart = htb.SelectionStart;

            telToolStripSpringTextBox.AutoCompleteCustomSource = aut;
            // Posts a WM_KEYDOWN message to the box's window after the new source is set. The
            // saved text and caret are then put back.
            User32.SendMessage(htb.Handle, (uint)WindowsMessage.WM_KEYDOWN, new IntPtr(46), new IntPtr(1));
            htb.Text = curText;
            htb.SelectionStart = curStart;
            canChanged = true;
        }

        private void PeersOnListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateAutoComplete();
        }

        public bool IsLargeMode { get; set; }
        public HashSet<string> CollapsedGroups { get; set; }

        public event EventHandler GroupByChanged;
        public event EventHandler SortByChanged;
        public event EventHandler CollapsedGroupsChanged;

        /// <summary>
        /// The search query and the dial text are the same box, so searching and dialing share one
        /// input.
        /// </summary>
        public string SearchText
        {
            get => telToolStripSpringTextBox.Text;
            set => telToolStripSpringTextBox.Text = value;
        }

        public event EventHandler SearchTextChanged;

        public PresenceGroupBy GroupBy { get; set; }

        public PresenceSortBy SortBy { get; set; }

        public IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider => null;

        public IHookStateImageProfileProvider HookStateImageProfileProvider => null;

        public IAvailabilityImageProfileProvider AvailabilityImageProfileProvider => null;

        public EnumViewModel[] AvailableGroupBy { get; set; }

        private bool canChanged = true;

        /// <summary>
        /// Case-insensitive map from suggestion string to peer, shared by OK resolution, search
        /// suppression and UpdateAutoComplete.
        /// </summary>
        private Dictionary<string, PeerHubModelViewModel> _autoComplete = new Dictionary<string, PeerHubModelViewModel>(StringComparer.OrdinalIgnoreCase);

        // Custom renderer class which inherits from System.Windows.Forms.ToolStripSystemRenderer
        public class NoBorderRenderer : ToolStripSystemRenderer
        {
            public NoBorderRenderer() : base() { }
            /// <summary>
            /// Border painting is skipped; all other drawing comes from the system renderer.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) { }
        }

        private void nonTranslableControlsComponent1_CustomTranslatableInfo(object sender, NonTranslableControlsComponent.CustomTranslatableInfoEventArgs e)
        {
            // The dial box is set to Custom in the designer, so it reaches this handler. Its
            // translation is applied to the Cue property.
            if (Equals(telToolStripSpringTextBox, e.Component))
            {
                e.Info = TranslatableInfo.Default(null, "Cue");
                e.Handled = true;
            }
        }
    }
}
