/*
 * Provides the add-in's settings panel for dialing helpers: a drop-down that opens download links
 * for browser extensions, plus one Enable/Disable toggle per helper kind, created only when not
 * running on Mac. Toggle state comes from the add-in: each button's Tag holds the last known
 * enabled flag, refreshed asynchronously by CheckEnabled whenever elements are attached or a
 * toggle finishes. Clicking a toggle asks the add-in to flip that flag and then re-reads it.
 * LoadConfig must run before the drop-down has items, because it fills them from the
 * configuration's browser list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MyWebWindow;
using IXRIRIX.Common;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Addin;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;
using IXRIRIX.Common.X.Extensions;

namespace Addin.DialingHelper.X {
    /// <summary>
    ///     Addin.
    /// </summary>
    [AddinDescription( "DialingHelperAddin", Description = "Dialing Helper" )]
    public class XDialingHelperAddin : BaseDialingHelperAddin {
        public class ConfigControl : XBaseAddinConfigControl {
            private readonly XDialingHelperAddin _addin;
            /// <summary>
            /// Set by LoadConfig; the drop-down's click handler reads its browser list at click
            /// time.
            /// </summary>
            private Configuration _cfg;
            private readonly DxDropDownButtonWrapper _bextDdButton;
            /// <summary>
            /// Keyed by helper kind, so enumeration (and therefore display order in CreateContent)
            /// follows the enum's ordering rather than the order buttons are added. On Mac it stays
            /// empty.
            /// </summary>
            private readonly SortedDictionary<DialingHelperKind, DxButtonWrapper> _buttons;
            private const string DisableString = "Disable";
            private const string EnableString  = "Enable";

            private bool IsMac => Platform.Current.Kind == RuntimePlatformKind.Mac;

            public ConfigControl( XDialingHelperAddin addin ) {
                ImageSet.FromResourcesOfCallingAssembly( "BrowserChrome" );

                _addin     = addin;
                _bextDdButton = new DxDropDownButtonWrapper( XContentWidth.Twofold )
                                {
                                    Title = "Browser extension",
                                    Text  = "Download"
                                };

                // Toggles start disabled because their Tag holds no state yet; CheckEnabled
                // re-enables them once the add-in reports whether the helper is active.
                var tapiDriver = ! IsMac ? new DxButtonWrapper( width: XContentWidth.Twofold )
                                           {
                                               Text    = EnableString,
                                               Title   = "TAPI driver (dial only)",
                                               Enabled = false
                                           } : null;
                var callToHandler = ! IsMac ? new DxButtonWrapper( width: XContentWidth.Twofold )
                                              {
                                                  Text    = EnableString,
                                                  Title   = "CallTo protocol handler",
                                                  Enabled = false
                                              } : null;
                var tapiRequestHandler = ! IsMac ? new DxButtonWrapper( width: XContentWidth.Twofold )
                                                   {
                                                       Text    = EnableString,
                                                       Title   = "TAPI request handler",
                                                       Enabled = false
                                                   } : null;

                _buttons   = new SortedDictionary<DialingHelperKind, DxButtonWrapper>();
                tapiDriver.IfNotNull( b => _buttons[DialingHelperKind.TapiDriver] = b );
                tapiRequestHandler.IfNotNull( b => _buttons[DialingHelperKind.Cti] = b );
                callToHandler.IfNotNull( b => _buttons[DialingHelperKind.TellSite] = b );

                foreach ( var kvp in _buttons ) {
                    // The handler captures the pair, so each button flips only its own kind. The
                    // Tag cast requires that CheckEnabled has already stored a bool for this
                    // button.
                    kvp.Value.Clicked += async ( sender, args ) => {
                                             kvp.Value.Enabled = false;

                                             var enabled = (bool) kvp.Value.Tag;

                                             try {
                                                 // Requests the opposite of the stored state: a Tag
                                                 // of true (button shows "Disable") calls Enable with
                                                 // false.
                                                 await addin.Enable( enable: ! enabled, name: kvp.Key );

                                                 // Re-reads the real state rather than assuming the
                                                 // toggle succeeded, so the label and Tag match what
                                                 // the add-in reports.
                                                 CheckEnabled( kvp.Key );
                                             } catch ( Exception x ) {
                                                 Platform.Current.ShowException( x, "Error" );
                                             } finally {
                                                 kvp.Value.Enabled = true;
                                             }
                                         };
                }
            }

            #region XBaseAddinConfigControl

            public override void LoadConfig( string config ) {
                _cfg = Configuration.Load( config );

                // On Mac the entry keyed "BrowserEdge" (any letter case) is left out. Each item's
                // value is the browser key, which also names the icon resource.
                _bextDdButton.Items = _cfg.Browsers.ToEnumerableWithNullCheck()
                                          .Where( w => IsMac ? ! w.Key.Equals( "BrowserEdge", StringComparison.OrdinalIgnoreCase ) : true )
                                          .Select( s => new XComboboxItem( s.Value.Name, s.Key )
                                                        {
                                                            Icon = ImageSet.FromResourcesOfCallingAssembly( s.Key ).GetClosest( 0xFFFF, out var _ )?.ToDataUri()
                                                        } ).ToArray();
                _bextDdButton.OnItemClicked = s => {
                                                  // Looks up by exact key; item values come from the
                                                  // same keys, so a clicked item normally has a match.
                                                  var b = _cfg.Browsers.First( f => f.Key == s );

                                                  try {
                                                      Platform.Current.OpenUrlInBrowser( b.Value.Link );
                                                  } catch ( Exception x ) {
                                                      Platform.Current.ShowException( x, "Error" );
                                                  }
                                              };
            }

            /// <summary>
            /// Nothing on this panel is persisted; changes take effect through the add-in
            /// immediately.
            /// </summary>
            public override string SaveConfig() {
                return null;
            }

            public override void DetachElements( WebWindow parent ) {
                _bextDdButton.Detach( parent );

                foreach ( var kvp in _buttons ) {
                    kvp.Value.Detach( parent );
                }
            }

            public override void AttachElements( WebWindow parent ) {
                _bextDdButton.Attach( parent );

                foreach ( var kvp in _buttons ) {
                    kvp.Value.Attach( parent );
                    // Refreshes each toggle whenever the panel is shown, so labels reflect changes
                    // made elsewhere.
                    CheckEnabled( kvp.Key );
                }
            }

            public override XContent[] CreateContent() {
                // The download drop-down comes first, followed by the toggles in key order, all in
                // one translated section.
                var list = new List<XContentElement>() {_bextDdButton.CreateElement()};
                list.AddRange( _buttons.Values.Select( b => b.CreateElement() ) );

                return new[] {new XContent( "Dialing helpers".Translate(), list )};
            }

            #endregion

            /// <summary>
            /// Disables the button, runs the add-in's check off the calling thread, then updates
            /// the button back on the captured synchronization context, so it must be called from
            /// the thread that owns the UI.
            /// </summary>
            private void CheckEnabled( DialingHelperKind name ) {
                var element = _buttons[name];
                element.Enabled = false;

                Task.Run( () => _addin.CheckEnabled( name ) ).ContinueWith( c => {
                                                                                var x = c.Exception;

                                                                                if ( x != null ) {
                                                                                    Platform.Current.ShowException( x, "Error" );
                                                                                }

                                                                                element.Enabled = true;
                                                                                // A failed check is treated as enabled: the
                                                                                // exception is shown, Tag becomes true and the label
                                                                                // reads "Disable". The || short-circuits, so Result
                                                                                // is never read from a faulted task.
                                                                                var result = c.IsFaulted || c.Result;
                                                                                element.Tag = result;
                                                                                element.Text = result ? DisableString : EnableString;
                                                                            }, TaskScheduler.FromCurrentSynchronizationContext() );
            }
        }

        /// <summary>
        /// Each call builds a separate panel with its own buttons, bound to this add-in instance.
        /// </summary>
        public override IAddinConfigControl CreateConfigControl() {
            return new ConfigControl( this );
        }
    }
}
