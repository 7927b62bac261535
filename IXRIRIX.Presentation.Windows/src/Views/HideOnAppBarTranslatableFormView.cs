/*
 * Base form that hides itself while app-bar mode is active and remembers whether it was visible.
 * The saved StartVisible flag is read by LoadVisualState and applied once, when the first show
 * creates the window handle.
 */
using System;
using System.Collections.Generic;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Presentation.Fragments;

namespace IXRIRIX.Presentation.Windows.Views
{
	using EventArgs = System.EventArgs;
	public class HideOnAppBarTranslatableFormView : TranslatableFormView, IConfigurationFragment
	{

		private bool _startVisible = true;

		public virtual IEnumerable<string> RequiredConfigurationItems => new[]
		{
			"ConfigurationItems.AppBarMode"
		};

		protected override void SetVisibleCore(bool value)
		{
			if (!IsHandleCreated)
			{
				CreateHandle();
				// On first show the requested visibility is replaced by the restored flag, then
				// reset so later calls are honoured as given.
				value = _startVisible;
				_startVisible = true;
			}
			base.SetVisibleCore(value);
		}

		public override void SaveVisualState(Dictionary<string, string> dict)
		{
			dict["StartVisible"] = Visible.ToString();
			base.SaveVisualState(dict);
		}

		public override void LoadVisualState(Dictionary<string, string> dict)
		{
			base.LoadVisualState(dict);
			// True is passed as the fallback when the key is absent.
			_startVisible = dict.GetValueOrDefault("StartVisible", null).ToSafe(true);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Raising this lets the new visibility be saved as StartVisible.
			RaiseVisualStateChanged();
		}

		protected virtual void OnAppBarMode(bool isVisible)
		{
			if (!IsHandleCreated)
			{
				// Before the handle exists, visibility is decided by SetVisibleCore instead.
				return;
			}
			if (!isVisible)
			{
				Hide();
			}
			else
			{
				ShowAgain();
			}
		}

		public virtual void LoadConfigItem(string name, string value)
		{
			if (name != "ConfigurationItems.AppBarMode")
			{
				return;
			}

			AppBarMode mode = value.ToSafeEnum(AppBarMode.None);
			// Only AppBarMode.None keeps the form visible; None is also the fallback for an
			// unreadable value.
			var isVisible = mode == AppBarMode.None;

			OnAppBarMode(isVisible);
		}
	}
}
