using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.ViewModels;
using WinFormsExtensions = IXRIRIX.Common.Windows.Extensions.ControlExtensions;

namespace IXRIRIX.Presentation.Windows.Controls
{
    /// <summary>
    /// Base of the WinForms fragments: a user control its presenter binds, and an owner of the
    /// view models it shows.
    /// </summary>
    public class BaseControl : UserControl, IFragment, ViewModelWithLifecycle.IOwner
    {
        public void ApplyBranding() => WinFormsExtensions.ApplyBranding(this);

        public virtual void Attached()
        {
        }

        public virtual void Detached()
        {
        }
    }

    /// <summary>
    /// A fragment whose child controls take its back colour when <see cref="BackColorSwitch"/> is on.
    /// </summary>
    public class BaseControlEx : BaseControl
    {
        [DefaultValue(true)]
        public bool BackColorSwitch { get; set; } = true;

        protected override void OnBackColorChanged(System.EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (!BackColorSwitch)
            {
                return;
            }

            foreach (Control c in Controls)
            {
                c.BackColor = BackColor;
            }
        }
    }

    /// <summary>
    /// The tray menu's side-menu pages.
    /// </summary>
    public enum MainMenuMode
    {
        Home,
        Acd,
        Help,
        RecentCalls,
        Availability,
        Exit,
        Devices,
    }
}
