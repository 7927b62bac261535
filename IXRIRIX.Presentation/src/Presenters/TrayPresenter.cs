using System;
using System.Drawing;
using System.IO;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Fragments;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The main (tray) view: the notification-area icon gets the branded icon and the program's
    /// name (the icon fragment is the desktop UI's, found by its TrayIcon/TrayText properties); the
    /// view shows the icon when it is given the AppBarMode configuration item, which defaults to the
    /// notification tray. Event-bus messages (CRM records) reach the view's fragments.
    /// </summary>
    public class TrayPresenter : CommonPresenter
    {
        public TrayPresenter(CommonServices services) : base(services)
        {
        }

        protected override void BindView(IView view)
        {
            foreach (var tray in (view.Fragments ?? Enumerable.Empty<IFragment>()).Where(f => f.GetType().GetProperty("TrayIcon")?.PropertyType == typeof(Icon)))
            {
                tray.GetType().GetProperty("TrayText")?.SetValue(tray, UcEnvironment.AppName);
                tray.GetType().GetProperty("TrayIcon").SetValue(tray, BrandedIcon("TrayIconImage"));
            }

            if (view is IConfigurationFragment cfg && Services.Session.GetConfigurationBlob().GetValue(AppBarModeItem) == null
                && cfg.RequiredConfigurationItems.Contains(AppBarModeItem))
                cfg.LoadConfigItem(AppBarModeItem, AppBarMode.NotificationTray.ToString());
        }

        public const string AppBarModeItem = "ConfigurationItems.AppBarMode";

        private static Icon BrandedIcon(string key)
        {
            try
            {
                var bytes = Branding.Current?.GetByteArray(key);
                if (bytes == null || bytes.Length == 0)
                    return null;
                // A 32-bit copy, kept: under Mono the icon made from its handle draws from it (from a
                // disposed or palette bitmap the tray icon fails to show).
                using (var bmp = new Bitmap(new MemoryStream(bytes)))
                    return Icon.FromHandle(new Bitmap(bmp).GetHicon());
            }
            catch (Exception e)
            {
                Logger.Warning($"Tray icon {key}: {e.Message}");
                return null;
            }
        }
    }
}
