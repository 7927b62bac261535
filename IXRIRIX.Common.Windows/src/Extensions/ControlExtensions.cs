using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXRIRIX.Common.Branding;

namespace IXRIRIX.Common.Windows.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>True when the control (or a parent) is hosted by a designer, or while the designer process builds it.</summary>
        public static bool IsDesignMode(this Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return true;
            for (var c = control; c != null; c = c.Parent)
            {
                if (c.Site?.DesignMode == true) return true;
            }
            return false;
        }

        /// <summary>Sets the control's [Brandable*] members from the loaded branding.</summary>
        public static void ApplyBranding(this Control control)
        {
            BrandingHelper.ApplyBranding(control, Branding.Branding.Current, BrandingValueConverter.Default);
        }

        /// <summary>Runs the action on the control's UI thread: at once when already there, else through Invoke.</summary>
        public static void SmartInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired) control.Invoke(action);
            else action();
        }

        /// <summary>Queues the action to the control's UI thread, to run after the current message.</summary>
        public static void Post(this Control control, Action action)
        {
            control.BeginInvoke(action);
        }
    }
}
