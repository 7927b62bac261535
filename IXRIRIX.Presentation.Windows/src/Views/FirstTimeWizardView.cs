/*
 * Runs a first-start wizard: a device step, then an audio step only when the softphone is enabled.
 * Each button's Tag holds the step it leads to, and a null Tag on Next means the last step, so
 * clicking it raises Save. The save callbacks disable the form while it runs, then either
 * re-enable it and show the error or navigate to the tray view. LoadStep clears and re-adds the
 * device fragment's DeviceEnabledChanged handler on each call.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Windows.Fragments.Configuration;

namespace IXRIRIX.Presentation.Windows.Views
{
	[ViewBehaviour(ViewCreationMethod.Singleton)]
	[BrandableProperty("Font", "GeneralFont")]
	[BrandableProperty("Icon", "LoginWindowIconImage")]
	public partial class FirstTimeWizardView : TranslatableFormView, IConfigWizardFragment
	{
		public FirstTimeWizardView(IViewPresenter presenter)
		{
			InitializeComponent();

			this.ApplyBranding();

			presenter.View = this;
		}

		public override bool IsRoot => true;

		public IFragment[] ConfigFragments => [deviceSelectorWizardCfgControlFragment1, 
			audioDevicesWizardCfgControlFragment1];

		public event EventHandler<AsyncEventArgs> Save;
		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// A WizardStep in the Tag moves forward; anything else finishes the wizard.
			if (sender.Cast<Button>().Tag is WizardStep nextStep)
			{
				LoadStep(nextStep);
			}
			else
			{
				Save.Raise(this, new AsyncEventArgs
				{
					Starting = () =>
					{
						// Disabling the form blocks further clicks while saving is in progress.
						Enabled = false;
						return Task.FromResult(true);
					},
					Completed = exception =>
					{
						if (exception != null)
						{
							Enabled = true;
							MessageBoxUtils.ShowException(exception, "Error");
						}
						else
						{
							Action.Raise(this, new NavigateFragmentActionEventArgs(typeof(TrayFormView)));
						}
					},
				});
			}
		}

		public event EventHandler<FragmentActionEventArgs> Action;

		private void FirstTimeWizardView_Load(object sender, System.EventArgs e)
		{
			LoadStep(WizardStep.Devices);
		}

		private enum WizardStep { Devices, Audio }

		private void LoadStep(WizardStep step)
		{
			// Clearing first keeps only one handler attached; without it each LoadStep call would
			// add another.
			deviceSelectorWizardCfgControlFragment1.ClearEvents(nameof(deviceSelectorWizardCfgControlFragment1.DeviceEnabledChanged));

			switch (step)
			{
				case WizardStep.Devices:

					tablessControl1.SelectedTab = devTabPage;

					deviceSelectorWizardCfgControlFragment1.DeviceEnabledChanged += (sender, args) =>
					{
						nextButton.Enabled = deviceSelectorWizardCfgControlFragment1.IsValid;
						// Reloading the Devices step updates Next from the new softphone state,
						// e.g. enabling it turns "Finish" into "Next" with Tag Audio.
						LoadStep(WizardStep.Devices);
					};

					var nextAudio = deviceSelectorWizardCfgControlFragment1.IsSoftphoneEnabled;

					nextButton.Enabled = deviceSelectorWizardCfgControlFragment1.IsValid;
					
					nextButton.Text = nextAudio ? "Next" : "Finish";
					nextButton.Tag = nextAudio ? WizardStep.Audio : null;
					prevButton.Enabled = false;
					break;

				case WizardStep.Audio:
					tablessControl1.SelectedTab = audioTabPage;
					nextButton.Tag = null;
					nextButton.Text = "Finish";
					prevButton.Tag = WizardStep.Devices;
					prevButton.Enabled = true;

					break;
			}
		}

		private void prevButton_Click(object sender, System.EventArgs e)
		{
			// Back is enabled only on the Audio step, where its Tag is set to Devices.
			var prevStep = sender.Cast<Button>().Tag.Cast<WizardStep>();

			LoadStep(prevStep);
		}
	}
}
