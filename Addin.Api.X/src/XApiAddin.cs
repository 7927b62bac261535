/*
 * Registers an API add-in with a settings page for three things: switching the local HTTP(S)
 * listener on or off, toggling SSL on the port of the first https URL in the configuration, and
 * choosing which registered applications remain. ConfigControl reads configuration text in
 * LoadConfig and the application list from preferences, then builds the page in CreateContent.
 * SaveConfig writes preferences first and then returns the serialized configuration. SSL state is
 * queried asynchronously and kept in the button's Tag, which the click handler reads to request
 * the opposite state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MyWebWindow;
using IXRIRIX.AddinHost;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Addin;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;

namespace Addin.Api.X
{
    [AddinDescription("ApiAddin", Description = "API")]
    public class XApiAddin : BaseApiAddin
    {
        public XApiAddin(IAddinHost addinHost, IWebServerExtensibility webServer) : base(addinHost, webServer)
        {
        }

        public override IAddinConfigControl CreateConfigControl()
        {
            return new ConfigControl(this);
        }

        public class ConfigControl : XBaseAddinConfigControl
        {
            private readonly BaseApiAddin _apiAddin;
            private readonly DxCheckBoxWrapper _enabledCheckBox;
            private readonly DxButtonWrapper _secureSocketsButton;
            private readonly DxCheckedListBoxWrapper _regAppCheckedListBoxWrapper;

            /// <summary>
            /// _urls is kept from LoadConfig only so SaveConfig can write it back unchanged.
            /// _sslPort is null when no usable https URL exists, and then the SSL button stays
            /// inert.
            /// </summary>
            private string[] _urls;
            private int? _sslPort;

            private const string DisableString = "Disable";
            private const string EnableString = "Enable";

            public ConfigControl(BaseApiAddin apiAddin)
            {
                _apiAddin = apiAddin;

                _enabledCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Enabled",
                };

                _secureSocketsButton = new DxButtonWrapper("button", "dxButton", "Button", XContentWidth.One)
                {
                    Title = "Secure sockets",
                };
                // Tag holds the last state found by CheckSslEnabled, so the call asks for the
                // opposite. The button is disabled during the call so a second click cannot start
                // an overlapping request, and the state is queried again afterwards rather than
                // assumed.
                _secureSocketsButton.Clicked += async (sender, args) =>
                {
                    if (!_sslPort.HasValue)
                    {
                        return;
                    }

                    var enabled = (bool)_secureSocketsButton.Tag;
                    _secureSocketsButton.Enabled = false;
                    try
                    {
                        await _apiAddin.EnableSsl(_sslPort.Value, !enabled);
                        CheckSslEnabled();
                    }
                    catch (Exception e)
                    {
                        Platform.Current.ShowException(e, "Error");
                    }
                    finally
                    {
                        _secureSocketsButton.Enabled = true;
                    }
                };

                _regAppCheckedListBoxWrapper = new DxCheckedListBoxWrapper("list", true, "dxList", XContentWidth.Three);

                _apiAddin.AddinPreferencesChanged += ApiAddinOnAddinPreferencesChanged;
            }

            public override void Destroy()
            {
                _apiAddin.AddinPreferencesChanged -= ApiAddinOnAddinPreferencesChanged;
            }

            private void ApiAddinOnAddinPreferencesChanged(object sender, EventArgs e)
            {
                // The event may be raised off the UI thread, so the reload is marshalled through
                // UiContext.
                UiContext.Execute(ReloadAddinPreferences);
            }

            private void ReloadAddinPreferences()
            {
                var addinPreferences = Preferences.Load();
                // A null Applications map gives empty arrays rather than null. Item values are the
                // id's string form, matching the ids used in CheckedItems.
                _regAppCheckedListBoxWrapper.Items = addinPreferences.Applications?.Values.Select(s => new XComboboxItem(s.Name, s.Id.ToString())).ToArray() ?? new XComboboxItem[0];
                _regAppCheckedListBoxWrapper.CheckedItems = addinPreferences.Applications?.Values.Where(w => w.Enabled).Select(s => s.Id.ToString()).ToArray() ?? new string[0];
            }

            public override void LoadConfig(string config)
            {
                var configuration = Configuration.Load(config);
                _urls = configuration.Urls;
                _sslPort = null;

                string url = _urls.FirstOrDefault(f => f.StartsWith("https://"));

                if (url != null && Uri.TryCreate(url, UriKind.Absolute, out var uri))
                {
                    _sslPort = uri.Port;
                }

                _secureSocketsButton.Enabled = _sslPort != null;

                _enabledCheckBox.Checked = configuration.Enabled;

                ReloadAddinPreferences();
            }

            private void SaveAddinPreferences()
            {
                try
                {
                    // Unsubscribing keeps a change event raised by Save from reloading the list
                    // mid-save. The finally block restores the subscription even if loading or
                    // saving throws.
                    _apiAddin.AddinPreferencesChanged -= ApiAddinOnAddinPreferencesChanged;
                    var addinPreferences = Preferences.Load();

                    var ids = _regAppCheckedListBoxWrapper.CheckedItems;
                    // ToArray copies the values, so removing entries from the map inside the loop
                    // does not alter the sequence being enumerated. Checked applications are
                    // marked enabled, while unchecked ones are removed from preferences.
                    foreach (var application in addinPreferences.Applications.Values.ToArray())
                    {
                        if (ids.Contains(application.Id.ToString()))
                        {
                            application.Enabled = true;
                        }
                        else
                        {
                            addinPreferences.Applications.Remove(application.Id);
                        }
                    }

                    addinPreferences.Save();
                }
                finally
                {
                    _apiAddin.AddinPreferencesChanged += ApiAddinOnAddinPreferencesChanged;
                }
            }

            public override string SaveConfig()
            {
                // Preferences are saved first, so a failure there throws before any configuration
                // string is returned.
                SaveAddinPreferences();

                var configuration = new Configuration
                {
                    Enabled = _enabledCheckBox.Checked,
                    Urls = _urls,
                };

                return configuration.Save();
            }

            public override void DetachElements(WebWindow parent)
            {
                _enabledCheckBox.Detach(parent);
                _secureSocketsButton.Detach(parent);
                _regAppCheckedListBoxWrapper.Detach(parent);
            }

            public override void AttachElements(WebWindow parent)
            {
                _enabledCheckBox.Attach(parent);
                _secureSocketsButton.Attach(parent);
                _regAppCheckedListBoxWrapper.Attach(parent);

                CheckSslEnabled();
            }

            private void CheckSslEnabled()
            {
                _secureSocketsButton.Enabled = false;

                // When _sslPort is null, the && short-circuits to false without calling the
                // add-in. The continuation runs on the context captured at this call, so calling
                // from the UI thread keeps the button updates on that thread.
                Task.Run(async () => _sslPort != null && await _apiAddin.CheckSslEnabled(_sslPort.Value))
                    .ContinueWith(c =>
                    {
                        if (c.Exception != null)
                        {
                            Platform.Current.ShowException(c.Exception, "Error");
                        }

                        _secureSocketsButton.Enabled = true;
                        // A faulted check counts as SSL enabled, so the button then offers
                        // Disable. The || skips reading Result when the task faulted, which would
                        // otherwise rethrow.
                        bool ssl = c.IsFaulted || c.Result;
                        _secureSocketsButton.Tag = ssl;
                        _secureSocketsButton.Text = ssl ? DisableString : EnableString;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            public override XContent[] CreateContent()
            {
                // There are two sections: the listener checkbox with the SSL button, and the
                // registered-application list. Titles pass through Translate.
                return new[]
                {
                    new XContent("Local HTTP(s) listener".Translate(), new[]
                    {
                        _enabledCheckBox.CreateElement(),
                        _secureSocketsButton.CreateElement(),
                    }),
                    new XContent("Registered applications".Translate(), new[]
                    {
                        _regAppCheckedListBoxWrapper.CreateElement(),
                    })
                };
            }
        }
    }
}
