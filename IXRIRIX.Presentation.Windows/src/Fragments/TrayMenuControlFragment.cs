/*
 * Hosts the tray menu's pages in a tabless tab control and keeps them in step with the side menu's
 * mode, a single search box and an embedded web browser. Setting Mode, or a ModeChanged from the
 * side menu, chooses the page through SelectTabBasedOnMode. Search input goes to the address book
 * search fragment, or into SearchText while the mode is Help. OpenUrl and the browser's
 * DocumentCompleted handler work as a pair: the first hides the browser and the second shows it
 * again. User actions on child pages are reported outward through ActionPerformed and Action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;
using IXRIRIX.Presentation.Windows.Presenters;
using IXRIRIX.Presentation.Windows.Properties;
using IXRIRIX.Presentation.Windows.Views;

namespace IXRIRIX.Presentation.Windows.Fragments
{
	using EventArgs = System.EventArgs;

	/// <summary>
	/// holds the tabs for the tray menu.
	/// </summary>
	[BrandableField("Image", "TrayMenuLogoImage", nameof(pictureBox1))]
	[BrandableField("BackColor", "TrayMenuHeaderBackColor", nameof(panel1))]
	[BrandableField("ForeColor", "GeneralHeadingForeColor", nameof(recentCallsLabel), nameof(availLabel), nameof(telSearchTabPage), nameof(devFeaturesLabel), nameof(acdFeaturesLabel))]
	[BrandableField("Font", "GeneralHeadingFont", nameof(recentCallsLabel), nameof(availLabel), nameof(telSearchTabPage), nameof(devFeaturesLabel), nameof(acdFeaturesLabel))]
	[BrandableField("BackColor", "TrayMenuHeaderBottomColor", nameof(separatorControl1))]
	[BrandableField("Thickness", "TrayMenuHeaderBottomThicknessInteger", nameof(separatorControl1))]
	public partial class TrayMenuControlFragment : BaseControl, ICompoundFragment, IWebSearchFragment, ICommonActionsFragment
	{
		#region ICompoundFragment Members

		/// <summary>
		/// Builds a new array on each call holding the eight child fragments, with the side menu
		/// included as one of them.
		/// </summary>
		public IEnumerable<IFragment> Fragments
		{
			get
			{
				IFragment[] fragments = {
										homeMenuControlFragment1,
										exitMenuControlFragment1,
										addressBookSearchQueryControlFragment,
										recentCallHistoryControlFragment,
										availabilityControlFragment1,
										preferedDeviceControlFragment1,
										acdFullControlFragment1,
										traySideMenu1,
									};
				return fragments;
			}
		}
		#endregion
		public event EventHandler ActionPerformed;
		public TrayMenuControlFragment()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the BrandableField attributes name controls
			// that do not exist until that call creates them.
			this.ApplyBranding();
		}

		private void MenuControl_Load(object sender, EventArgs e)
		{

		}



		private void tabPage1_Click(object sender, EventArgs e)
		{

		}

		private void traySideMenu1_Load(object sender, EventArgs e)
		{

		}



		/// <summary>
		/// The side menu stores the mode. The setter also selects the matching page at once instead
		/// of waiting for a ModeChanged event.
		/// </summary>
		[System.ComponentModel.DefaultValue(MainMenuMode.Home)]
		public MainMenuMode Mode
		{
			get { return traySideMenu1.Mode; }
			set
			{
				traySideMenu1.Mode = value;
				SelectTabBasedOnMode();
			}
		}

		private void traySideMenu1_ModeChanged(object sender, EventArgs e)
		{
			OnModeChanged();
		}

		private void OnModeChanged()
		{
			SelectTabBasedOnMode();
		}

		public void ActivateEmptySearch()
		{
			searchControl1.ActivateEmptySearch();
		}

		/// <summary>
		/// Any mode without a case here leaves the current page selected. No case selects the tel
		/// search or dummy search pages; the tel search page is reached only through
		/// ActivateSearch. Help clears SearchText first, which raises SearchTextChanged.
		/// </summary>
		private void SelectTabBasedOnMode()
		{
			switch (traySideMenu1.Mode)
			{
				case MainMenuMode.Acd:
					tabControl1.SelectedTab = acdTabPage;
					return;
				case MainMenuMode.Home:
					tabControl1.SelectedTab = homeTabPage;
					return;
				case MainMenuMode.Help:
					SearchText = string.Empty;
					tabControl1.SelectedTab = helpTabPage;
					return;
				case MainMenuMode.RecentCalls:
					tabControl1.SelectedTab = recentTabPage;
					return;
				case MainMenuMode.Availability:
					tabControl1.SelectedTab = cpTabPage;
					return;
				case MainMenuMode.Exit:
					tabControl1.SelectedTab = exitTabPage;
					return;
				case MainMenuMode.Devices:
					tabControl1.SelectedTab = devicesTabPage;
					return;
			}
		}


		/// <summary>
		/// Reverses OpenUrl: re-enables the panel, shows the loaded page and gives focus back to
		/// the search box.
		/// </summary>
		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			webBrowserNotToStealFocusPanel.Enabled = true;
			webBrowser.Visible = true;
			searchControl1.Focus();
		}

		private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
		}

		public string SearchQuery
		{
			get
			{
				return searchControl1.SearchQuery;
			}
			set
			{
				searchControl1.SearchQuery = value;
			}
		}

		[Browsable(false)]
		public bool IsSearchActivated
		{
			get { return searchControl1.IsSearchActivated; }
		}

		[Browsable(false)]
		public IntPtr SearchTextBoxHandle
		{
			get { return searchControl1.SearchTextBoxHandle; }
		}

		/// <summary>
		/// Looks up the search control's cell on every paint. It fills only that cell with the
		/// control's search background, so the control's margin area shares its color.
		/// </summary>
		private void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			var pos = tableLayoutPanel1.GetCellPosition(searchControl1);
			if (pos.Column == e.Column && pos.Row == e.Row)
			{
				e.Graphics.FillRectangle(searchControl1.SearchBackColor, e.CellBounds);
			}
		}

		private void recentCallHistoryControlFragment_Load(object sender, EventArgs e)
		{

		}

		

		/// <summary>
		/// Requests navigation to the call history form with a null argument, then tells listeners
		/// that an action happened.
		/// </summary>
		private void showCallHistoryLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Action.Raise(this, FragmentActionEventArgs.Navigate<CallHistoryFormView>(null));
			ActionPerformed.Raise(this);
		}

		/// <summary>
		/// Outside Help mode, each delayed query change copies the text to the address book
		/// fragment and runs a search. In Help mode the text becomes SearchText instead.
		/// </summary>
		private void searchControl1_SearchQueryChanged(object sender, EventArgs e)
		{
			if (traySideMenu1.Mode != MainMenuMode.Help)
			{
				addressBookSearchQueryControlFragment.SearchQuery = searchControl1.SearchQuery;
				addressBookSearchQueryControlFragment.RaiseSearch();
			}
			else
			{
				SearchText = searchControl1.SearchQuery;
			}
		}

		/// <summary>
		/// In Help mode, Enter keeps the typed text and keeps focus in place. In any other mode it
		/// places a call to the query and reports an action.
		/// </summary>
		private void searchControl1_SearchAction(object sender, IXRIRIX.Common.Windows.Controls.WatermarkTextBox.EnterPressedEventArgs e)
		{
			if (traySideMenu1.Mode == MainMenuMode.Help)
			{
				e.FocusParentForm = false;
				e.ClearInputText = false;
			}
			else
			{
				addressBookSearchQueryControlFragment.SearchQuery = searchControl1.SearchQuery;
				addressBookSearchQueryControlFragment.RaiseMakeCallToQuery();
				ActionPerformed.Raise(this);
			}
		}

		/// <summary>
		/// Acts only while the tel search page is showing: a side-menu click brings back the page
		/// for the current mode. The query-change handler is detached during the switch and then
		/// reattached.
		/// </summary>
		private void traySideMenu1_SomethingClicked(object sender, EventArgs e)
		{
			if (tabControl1.SelectedTab == telSearchTabPage)
			{
				searchControl1.DelayedSearchQueryChanged -= searchControl1_SearchQueryChanged; //temporarily ignore
				OnModeChanged();
				searchControl1.DelayedSearchQueryChanged += searchControl1_SearchQueryChanged;
			}
		}

		/// <summary>
		/// Shows the search results page without taking focus from the search box, so typing can
		/// continue.
		/// </summary>
		private void addressBookSearchResultsControlFragment_ActivateSearch(object sender, EventArgs e)
		{
			tabControl1.SelectTabWithoutStealingFocus(telSearchTabPage);
		}

		/// <summary>
		/// Goes back to the mode's page, then clears the query.
		/// </summary>
		private void addressBookSearchResultsControlFragment_DeactivateSearch(object sender, EventArgs e)
		{
			SelectTabBasedOnMode();
			SearchQuery = string.Empty;
		}

		#region IWebSearchFragment Members

		string _searchText;
		/// <summary>
		/// Every assignment raises SearchTextChanged, even when the value is unchanged; with no
		/// subscribers nothing is raised.
		/// </summary>
		public string SearchText
		{
			get
			{
				return _searchText;
			}
			set
			{
				_searchText = value;
				if (SearchTextChanged != null)
				{
					SearchTextChanged(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler SearchTextChanged;

		#endregion

		/// <summary>
		/// The browser stays hidden, with its panel disabled, until DocumentCompleted, so it cannot
		/// take focus while loading.
		/// </summary>
		public void OpenUrl(string url)
		{
			// Prevent browser to get focus
			webBrowserNotToStealFocusPanel.Enabled = false;
			webBrowser.Visible = false;
			webBrowser.Navigate(url);
		}

		/// <summary>
		/// Assigning Mode selects the Home page, then the search box is emptied.
		/// </summary>
		public void HardReset()
		{
			Mode = MainMenuMode.Home;
			searchControl1.SearchQuery = String.Empty;
		}

		#region ICommonActionsFragment Members

		public event EventHandler<FragmentActionEventArgs> Action;

		#endregion

		/// <summary>
		/// Forwards a child page's ActionPerformed as this fragment's own.
		/// </summary>
		private void availabilityControlFragment1_ActionPerformed(object sender, EventArgs e)
		{
			ActionPerformed.Raise(this);
		}

		private void availabilityControlFragment1_AvailabilityChanged(object sender, AvailabilityEventArgs e)
		{
		}

		private void acdTabPage_Click(object sender, EventArgs e)
		{

		}
	}
}
