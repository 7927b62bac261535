/*
 * Shows one call at a time from a bound call collection inside a borderless toolbar, with previous
 * and next arrows that cycle through the calls, a call-actions fragment, and an optional queue
 * list below them. The Calls setter subscribes to collection changes and per-item CallState
 * changes, and each of these goes through SelectCall. SelectCall picks a call and pushes it into
 * both fragments through SelectedCall. Docking turns the form into an app bar on the top or bottom
 * edge and turns off its move and resize components; undocking restores them. AdjustSize derives
 * the minimum and actual size from the child layout whenever the calls, queues or fragments change
 * size.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Properties;

namespace IXRIRIX.Presentation.Windows.Views
{
	using EventArgs = System.EventArgs;
	[ViewBehaviour(ViewCreationMethod.Singleton, Restorable = true)]
	public partial class ToolbarFormView : TranslatableFormView, Presentation.Fragments.ICallListFragment,
	                                       IFragment,
	                                       Presentation.Fragments.IConfigurationFragment,
	                                       Presentation.Fragments.ICallCenterListFragment,
	                                       Presentation.Fragments.IAppCapsFragment
	{
		private ObservableCollectionEx<MergedCallViewModel> _calls;
		/// <summary>
		/// Converts each key to a string so ProcessCmdKey can compare it against TelephoneKeys.
		/// </summary>
		private static readonly KeysConverter KeysConverter = new KeysConverter();
		private static readonly string[] TelephoneKeys = {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "+", "*", "#"};

		/// <summary>
		/// Returned unchanged by AddinActionImageProfileProvider.
		/// </summary>
		private readonly PerAddinActionImageProfileProvider _actionImageProfileProvider =
			new PerAddinActionImageProfileProvider(UcSizeF.Size24, UcColor.Transparent, 2);

		/// <summary>
		/// Stays true until the first ToggleQueues call, so the saved queue visibility is applied
		/// at most once. A forced toggle also clears it, so a later non-forced call cannot override
		/// the user's choice.
		/// </summary>
		private bool _isFirstTimeQueues = true;
		/// <summary>
		/// Applied to TopMost only while undocked, because docking forces TopMost on; DockBar
		/// restores it on undock.
		/// </summary>
		private bool _topMostFromConfig;

		/// <summary>
		/// Bounds for the call tab width in AdjustSize; rootPanel_SizeChanged uses a literal 500 as
		/// its upper bound.
		/// </summary>
		private const int MinSize = 300;
		private const int MaxSize = 500;
		/// <summary>
		/// Set by LoadVisualState and only read by the first non-forced ToggleQueues.
		/// </summary>
		private bool _isQueuesVisibleFromState;
		/// <summary>
		/// Set by ApplyCaps and acted on only in ToolbarFormView_Shown, which closes the form right
		/// after it is shown.
		/// </summary>
		private bool _closeBecauseOfCap;

		public ToolbarFormView()
		{
			InitializeComponent();
			this.ApplyBranding();
			// With adjustLocation true, the form is also centred on the working area of its
			// screen.
			AdjustSize(true);
		}

		public ToolbarFormView(IViewPresenter presenter)
		{
			InitializeComponent();
			this.ApplyBranding();
			AdjustSize(true);

			// Assigned after InitializeComponent, so the presenter receives a form whose fragments
			// already exist.
			presenter.View = this;
		}

		/// <summary>
		/// The image is stored in hoverImageExtenderProvider against dockPictureBox, not in the
		/// picture box's Image.
		/// </summary>
		[Brandable("CallControlWindowDockImage")]
		public Image DockIcon
		{
			get { return hoverImageExtenderProvider.GetUnhoverImage(dockPictureBox); }
			set { hoverImageExtenderProvider.SetUnhoverImage(dockPictureBox, value); }
		}

		[Brandable("CallControlWindowDockHoverImage")]
		public Image DokIconHi
		{
			get { return hoverImageExtenderProvider.GetHoverImage(dockPictureBox); }
			set { hoverImageExtenderProvider.SetHoverImage(dockPictureBox, value); }
		}

		[Brandable("CallControlWindowCloseImage")]
		public Image CloseIcon
		{
			get { return hoverImageExtenderProvider.GetUnhoverImage(closePictureBox); }
			set { hoverImageExtenderProvider.SetUnhoverImage(closePictureBox, value); }
		}

		[Brandable("CallControlWindowCloseHoverImage")]
		public Image CloseIconHi
		{
			get { return hoverImageExtenderProvider.GetHoverImage(closePictureBox); }
			set { hoverImageExtenderProvider.SetHoverImage(closePictureBox, value); }
		}

		#region Overrides of FormView

		/// <summary>
		/// When State has "Toggle", a second show request closes the open window instead of showing
		/// it again.
		/// </summary>
		public override void ShowAgain()
		{
			//special case: disable toggle if already open
			if (State != null && State.Has("Toggle"))
			{
				Close();
				return;
			}

			base.ShowAgain();
		}

		public override IEnumerable<IFragment> Fragments
		{
			get { return new IFragment[] {callActionsControlFragment21, callPreviewControlFragment2, acdQueueListFragment1}; }
		}

		#endregion

		#region ICallListFragment

		public ObservableCollectionEx<MergedCallViewModel> Calls
		{
			get { return _calls; }

			// Unsubscribes from the old collection first so it no longer drives selection.
			// SelectCall then keeps the current call if the new collection contains it, otherwise
			// selects the first call, or selects none if the collection is null or empty.
			set
			{
				if (_calls != null)
				{
					_calls.CollectionChanged -= CallsOnCollectionChanged;
					_calls.ItemPropertyChanged -= CallsOnItemPropertyChanged;
				}

				_calls = value;

				if (_calls != null)
				{
					_calls.CollectionChanged += CallsOnCollectionChanged;
					_calls.ItemPropertyChanged += CallsOnItemPropertyChanged;
				}

				SelectCall();
			}
		}

		/// <summary>
		/// Only CallState changes matter here; the call whose state changed becomes the selected
		/// call.
		/// </summary>
		private void CallsOnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var value = sender.Cast<MergedCallViewModel>();

			if (e.PropertyName == "CallState")
			{
				SelectCall(forceCall: value);
			}
		}

		private MergedCallViewModel SelectedCall
		{
			get { return callActionsControlFragment21.Call; }

			// Switches to the "(No call)" tab page when value is null and passes the same call to
			// both fragments.
			set
			{
				callsTablessControl.SelectedTab = value == null ? noCallsTabPage : hasCallsTabPage;
				callActionsControlFragment21.Call = value;
				callPreviewControlFragment2.Call = value;
			}
		}

		/// <summary>
		/// Matches calls by MergedCall.UniqueId and moves pos steps from the match, wrapping at the
		/// ends. With 3 calls and the match at index 2, pos 1 gives 3, which wraps to 0; from index
		/// 0, pos -1 gives -1, which wraps to 2. If there is no match, index 0 is chosen and pos is
		/// ignored. The arrows are visible only when there is more than one call.
		/// </summary>
		private void SelectCall(int pos = 0, MergedCallViewModel forceCall = null)
		{
			forceCall = forceCall ?? SelectedCall;
			int posOfExist = forceCall == null || _calls == null
				? -1
				: _calls.FindIndex(f => f.MergedCall.UniqueId == forceCall.MergedCall.UniqueId);

			if (posOfExist < 0)
			{
				if (_calls == null || !_calls.Any())
				{
					SelectedCall = null;
					return;
				}

				posOfExist = 0;
			}
			else
			{
				posOfExist += pos;

				if (posOfExist < 0)
				{
					posOfExist = _calls.Count - 1;
				}

				if (posOfExist >= _calls.Count)
				{
					posOfExist = 0;
				}
			}

			SelectedCall = _calls[posOfExist];

			prevCallPictureBox.Visible = nextCallPictureBox.Visible = _calls.Count > 1;
		}

		#endregion

		/// <summary>
		/// Escape is always consumed after ending telephone input. A telephone key is consumed only
		/// if BeginTelInput accepts it; every other key goes to the base form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				callActionsControlFragment21.EndTelInput();
				return true;
			}

			var str = KeysConverter.ConvertToString(keyData);

			if (TelephoneKeys.Contains(str) && callActionsControlFragment21.BeginTelInput(str))
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void CallsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only the first of the added items is selected.
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				//select the last added call
				var call = e.NewItems.Cast<MergedCallViewModel>().First();
				SelectCall(forceCall: call);
			}
			else
			{
				// Remove, reset and the other actions pass null, so SelectCall falls back to the
				// current selection or to index 0.
				SelectCall(forceCall: null);
			}
		}

		#region Implementation of IAddinImageFragment

		public IHookStateImageProfileProvider HookStateImageProfileProvider
		{
			get { return null; }
		}

		public IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider
		{
			get { return callPreviewControlFragment2; }
		}

		public IAddinActionImageProfileProvider AddinActionImageProfileProvider
		{
			get { return _actionImageProfileProvider; }
		}

		public IAddinImageProfileProvider AddinImageProfileProvider
		{
			get { return null; }
		}

		#endregion

		#region Implementation of IVisualStateAware

		public override void SaveVisualState(Dictionary<string, string> dict)
		{
			base.SaveVisualState(dict);

			// Booleans are saved with ToString and read back in LoadVisualState with
			// ToSafe(false).
			dict["Docked"] = IsDocked.ToString();
			dict["IsQueuesVisible"] = acdQueueListFragment1.Visible.ToString();
		}

		public override void LoadVisualState(Dictionary<string, string> dict)
		{
			// Detached while the base state loads and the form docks, so the size changes this
			// causes do not run AdjustSize; it is reattached at the end.
			callActionsControlFragment21.SizeChanged -= callActionsControlFragment21_SizeChanged;
			base.LoadVisualState(dict);

			string value2;

			if (dict.TryGetValue("IsQueuesVisible", out value2))
			{
				// Only stored here; the queue list's Visible property is set later by
				// ToggleQueues.
				_isQueuesVisibleFromState = value2.ToSafe(false);
			}

			string value;
			if (dict.TryGetValue("Docked", out value))
			{
				var dock = value.ToSafe(false);

				// DockBar runs only when the saved state differs from the current one.
				if (dock && !IsDocked)
				{
					DockBar(true);
				}
				else if (!dock && IsDocked)
				{
					DockBar(false);
				}
			}

			callActionsControlFragment21.SizeChanged += callActionsControlFragment21_SizeChanged;
		}

		#endregion

		private void nextCallPictureBox_Click(object sender, EventArgs e)
		{
			SelectCall(1);
		}

		private void prevCallPictureBox_Click(object sender, EventArgs e)
		{
			SelectCall(-1);
		}

		private void closePictureBox_Click(object sender, EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// Docking clears MinimumSize so the app bar can size the form freely. GetQuadrant values
		/// up to 2 dock the bar to the top edge and all others to the bottom. Undocking calls
		/// AdjustSize, which restores MinimumSize and the size but leaves the location unchanged.
		/// </summary>
		private void DockBar(bool dock = true)
		{
			if (dock)
			{
				borderlessFormMoveComponent1.Enabled = false;
				resizableFormComponent1.Enabled = false;
				MinimumSize = Size.Empty;
				ShowInTaskbar = false;
				TopMost = true;

				int quadrant = Screen.FromControl(this).GetQuadrant(DesktopLocation);

				//get screen edge
				appBarComponent1.Dock(quadrant <= 2
					                      ? AppBarComponent.AppBarEdges.Top
					                      : AppBarComponent.AppBarEdges.Bottom);
			}
			else
			{
				appBarComponent1.Undock(true);

				borderlessFormMoveComponent1.Enabled = true;
				resizableFormComponent1.Enabled = true;
				ShowInTaskbar = true;
				TopMost = _topMostFromConfig;

				AdjustSize();
			}
		}

		private void dockPictureBox_Click(object sender, EventArgs e)
		{
			DockBar(!IsDocked);
			// Raises the state-changed event so the new docked state can be saved.
			RaiseVisualStateChanged();
		}

		public bool IsDocked
		{
			get { return appBarComponent1.IsAppbarMode; }
		}

		/// <summary>
		/// With the designer layout, minHeight is max(56 + 1, 0) + 1 = 58 while the queue list is
		/// hidden. The width is clamped to 300..500: a call tab width of 305 gives 305 + 798 + 16 =
		/// 1119. With adjustWidth false, 300 is used instead, giving 1114. Centring uses Size after
		/// any resize above.
		/// </summary>
		private void AdjustSize(bool adjustLocation = false, bool adjustWidth = true, bool adjustHeight = true)
		{
			int minHeight = Math.Max(rootPanel.Bottom + 1, acdQueueListFragment1.Visible ? acdQueueListFragment1.Bottom : 0) + 1;
			int width = adjustWidth ? callsTablessControl.Width : MinSize;

			if (width < MinSize)
			{
				width = MinSize;
			}
			else if (width > MaxSize)
			{
				width = MaxSize;
			}

			MinimumSize = new Size(width + callActionsControlFragment21.MinimumSize.Width + controlTableLayoutPanel.Width,
			                       minHeight);

			if (adjustHeight)
			{
				Height = minHeight;
			}

			if (adjustWidth)
			{
				Width = MinimumSize.Width;
			}

			if (adjustLocation)
			{
				var center = Screen.FromControl(this).WorkingArea.GetCenter();
				DesktopLocation = new Point((int) (center.X - Size.Width*0.5f), (int) (center.Y - Size.Height*0.5f));
			}
		}

		private void ToolbarFormView_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns early if the queue list is disposed. A forced call flips its visibility; the
		/// first non-forced call applies the saved state; later non-forced calls only resize. Only
		/// the height is adjusted.
		/// </summary>
		private void ToggleQueues(bool force)
		{
			if (acdQueueListFragment1.IsDisposed)
			{
				return;
			}

			if (force)
			{
				acdQueueListFragment1.Visible = !acdQueueListFragment1.Visible;
				_isFirstTimeQueues = false;
			}
			else if (_isFirstTimeQueues)
			{
				//init from state
				acdQueueListFragment1.Visible = _isQueuesVisibleFromState;
				_isFirstTimeQueues = false;
			}

			AdjustSize(adjustHeight: true, adjustWidth: false);
		}

		private void callActionsControlFragment21_AcdQueueClicked(object sender, EventArgs e)
		{
			ToggleQueues(true);
		}

		private void callActionsControlFragment21_SizeChanged(object sender, EventArgs e)
		{
			AdjustSize(adjustLocation: false, adjustWidth: true, adjustHeight: false);
		}

		private void acdQueueListFragment1_Load(object sender, EventArgs e)
		{
		}

		#region Implementation of IConfigurationFragment

		public IEnumerable<string> RequiredConfigurationItems
		{
			get { return new[] {"ConfigurationItems.ToolBarAlwaysOnTop"}; }
		}

		/// <summary>
		/// Ignores other names and values that are not valid booleans.
		/// </summary>
		public void LoadConfigItem(string name, string value)
		{
			bool bool_value;

			if (name == "ConfigurationItems.ToolBarAlwaysOnTop" && bool.TryParse(value, out bool_value))
			{
				_topMostFromConfig = bool_value;

				if (!IsDocked)
				{
					TopMost = _topMostFromConfig;
				}
			}
		}

		#endregion

		private void ToolbarFormView_SizeChanged(object sender, EventArgs e)
		{
		}

		private void callsTablessControl_SizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Gives the calls tab control the width left over by the actions fragment, capped at 500
		/// and floored at MinSize, and places the fragment right after it. With the designer's 857
		/// and 798, that gives 59, which is raised to 300, so the fragment moves to x = 300.
		/// </summary>
		private void rootPanel_SizeChanged(object sender, EventArgs e)
		{
			int width = Math.Min(500, rootPanel.Width - callActionsControlFragment21.Width);

			if (width < MinSize)
			{
				width = MinSize;
			}

			callsTablessControl.Size = new Size(width, rootPanel.Height);
			callActionsControlFragment21.Location = new Point(width, 0);
		}

		private void acdQueueListFragment1_SizeChanged(object sender, EventArgs e)
		{
			AdjustSize(adjustLocation: false, adjustWidth: false, adjustHeight: true);
		}

		#region Implementation of ICallCenterListFragment

		public ObservableCollectionEx<CallCenterViewModel> CallCenters { get; set; }

		#endregion

		private void ToolbarFormView_ResizeEnd(object sender, EventArgs e)
		{
			// Runs after a user move or resize so the form stays on a screen.
			EnsureOnScreen();
		}

		private void ToolbarFormView_Shown(object sender, EventArgs e)
		{
			EnsureOnScreen();

			if (_closeBecauseOfCap)
			{
				Close();
			}
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}

		private void callActionsControlFragment21_QueuesVisible(object sender, EventArgs e)
		{
			ToggleQueues(force: false);
		}

		#region Implementation of IAppCapsFragment

		/// <summary>
		/// Only records whether the capability is missing; nothing closes until the form is shown.
		/// </summary>
		public void ApplyCaps(ISet<AppCap> cap)
		{
			_closeBecauseOfCap = !cap.Contains(AppCap.AgileCallControlUi);
		}

		public void HandleCapReady(AppCap cap, bool isReady)
		{
		}

		#endregion

		#region event handlers

		private void workingAreaWatcher1_WorkingAreaChanged(object sender, EventArgs e)
		{
			//when docked move screen is handled by the dock component
			if (!appBarComponent1.IsAppbarMode)
			{
				EnsureOnScreen();
			}
		}

		#endregion
	}
}
