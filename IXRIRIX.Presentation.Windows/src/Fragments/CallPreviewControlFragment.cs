/*
 * Shows a preview of one call: the contact or conference participants, a call-details strip with
 * the local or ACD contact, and the call action buttons. Assigning CallViewModel hands the call to
 * the actions control, subscribes to the model's PropertyChanged, and runs a full UpdateAll. Each
 * later property change reruns UpdateAll with that property's name, so only the affected parts are
 * refreshed. Branding supplies the strip colours and the DDI image through the Brandable
 * properties.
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
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Presentation.Controls;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;

namespace IXRIRIX.Presentation.Windows.Fragments
{
	using EventArgs = System.EventArgs;
	[BrandableField("BackColor", "PreviewWindowBackColor", "contactPreviewControl")]
	[BrandableProperty("Font", "GeneralFont")]
	public partial class CallPreviewControlFragment : BaseControlEx, ICompoundFragment
	{
		private MergedCallViewModel _viewModel;

		public CallPreviewControlFragment(bool demo)
		{
			InitializeComponent();

			// Runs after InitializeComponent so that the child controls branding targets, such as
			// contactPreviewControl named in the class attribute, already exist.
			this.ApplyBranding();
		}

		void FOnSizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Branding fills these colours; UpdateAll picks the ACD or non-ACD pair from the model's
		/// AcdGroup.
		/// </summary>
		[Browsable(false)]
		[Brandable("PreviewWindowNonAcdCallDetailsBorderColor")]
		public Color PreviewWindowNonAcdCallDetailsBorderColor { set; get; }

		[Browsable(false)]
		[Brandable("PreviewWindowAcdCallDetailsBorderColor")]
		public Color PreviewWindowAcdCallDetailsBorderColor { set; get; }

		[Browsable(false)]
		[Brandable("PreviewWindowNonAcdCallDetailsColor")]
		public Color PreviewWindowNonAcdCallDetailsColor { set; get; }

		[Browsable(false)]
		[Brandable("PreviewWindowAcdCallDetailsColor")]
		public Color PreviewWindowAcdCallDetailsColor { set; get; }

		[Browsable(false)]
		[Brandable("PreviewWindowDdiImage")]
		public Image DdiImage
		{
			get { return this.ddiPictureBox.Image; }
			set { this.ddiPictureBox.Image = value; }
		}

		[Browsable(false)]
		public IEnumerable<IFragment> Fragments
		{
			get
			{
				// A new array on each call, listing the two child fragments.
				return new IFragment[] {
					callActionsControl, contactPreviewControl
				};
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MergedCallViewModel CallViewModel
		{
			get { return this._viewModel; }
			set
			{
				// Unsubscribe from the old model first, or its changes would keep refreshing this
				// control.
				if (this._viewModel != null)
				{
					this._viewModel.PropertyChanged -= this.ViewModelOnPropertyChanged;
				}

				this._viewModel = value;
				this.callActionsControl.Call = value;

				if (value != null)
				{
					this._viewModel.PropertyChanged += this.ViewModelOnPropertyChanged;
				}

				// With a null value UpdateAll returns at once, so the controls keep what they last
				// showed.
				this.UpdateAll();
			}
		}

		private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.UpdateAll(e.PropertyName);
		}

		private void UpdateAll(string propertyName = null)
		{
			var vm = this.CallViewModel;
			if (vm == null)
				return;

			// Participants mode needs both the branding flag and a Conferenced call.
			var isMultiCall = global::IXRIRIX.Common.Branding.Branding.General.ConferenceShowParticipants.Value && vm.CallState == CallState.Conferenced;
			var contact = vm.Direction == CallDirection.In ? vm.Caller : vm.Called;

			// Contact and participants are rebuilt only on a full refresh or a CallState change. A
			// Caller or Called change alone updates the contact only outside participants mode.
			if (propertyName == null || propertyName == "CallState")
			{
				if (isMultiCall)
				{
					this.contactPreviewControl.Participants = vm.Participants;
					this.contactPreviewControl.IsParticipantsMode = true;
				}
				else
				{
					this.contactPreviewControl.Contact = contact;
					this.contactPreviewControl.IsParticipantsMode = false;
				}
			}
			else if (!isMultiCall)
			{
				if (propertyName == "Called" || propertyName == "Caller")
				{
					this.contactPreviewControl.Contact = contact;
					this.contactPreviewControl.IsParticipantsMode = false;
				}
			}

			if (vm.СallDetailsSectionVisible)
			{
				var localContact = vm.AcdGroup ?? vm.Local;
				// For example, number 200 and name Sales give "200 Sales".
				this.localContactLabel.Text = string.Join(" ", new[] { localContact?.Number, localContact?.Name }.WhereIsNotNullOrEmpty());
			}

			indigoPanel.BackColor = vm.AcdGroup.IfNull(() => PreviewWindowNonAcdCallDetailsColor, _ => PreviewWindowAcdCallDetailsColor);

			borderLineLabel.BackColor = vm.AcdGroup.IfNull(() => PreviewWindowNonAcdCallDetailsBorderColor, _ => PreviewWindowAcdCallDetailsBorderColor);

			// The label text is only refreshed while the section is visible, and the panel is
			// hidden otherwise.
			indigoPanel.Visible = vm.СallDetailsSectionVisible;
		}

		private void contactPreviewControl_Load(object sender, EventArgs e)
		{
		}

		private void OnControlAdded()
		{
		}

		private void tableLayoutPanel1_ControlAdded(object sender, ControlEventArgs e)
		{
		}

		private void ControlOnSizeChanged(object sender, EventArgs e)
		{
		}

		private void contactPreviewControl_SizeChanged(object sender, EventArgs e)
		{
		}

		private void tableLayoutPanel1_SizeChanged(object sender, EventArgs e)
		{
		}

		private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
		{
		}

		private void callActionsControl_Load(object sender, EventArgs e)
		{
		}
	}
}
