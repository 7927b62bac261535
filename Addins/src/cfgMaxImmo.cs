/*
 * Provides a settings panel that links the add-in to a remote OAuth 1.0a service using PLAINTEXT
 * signatures, and saves the resulting access token as the add-in's configuration. Both buttons
 * call StartAuth, which runs three oAuth1 calls that must come in order: RequestToken fetches a
 * temporary token, secret and authorization URL; Authorize shows that URL in a dialog and collects
 * a verifier; GetAccessToken trades them for the access token. All three read and write one shared
 * oAuthToken, which ConfigCore also reads when saving and fills when loading. Each oAuth1 step
 * writes its error and current step name to the console before throwing it on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace Addins
{
   /// <summary>
   /// Settings control whose whole link state lives in the auth object below; the controls only
   /// reflect it.
   /// </summary>
   public  class cfgMaxImmo : ConfigBase
    {
        private IContainer components;
        private Label tipState;
        private Panel panelInfo;
        private Button buttonConnect;
        private Label labelHelp;
        private Button buttonLink;
        private Label label1;

        public override string AddinName
        {
            get
            {
                return Properties.Resources.MaxImmo_Name;
            }
        }
        public override Icon AddinIcon
        {
            get
            {
                return Properties.Resources.maximmo16;
            }
        }

        /// <summary>
        /// Holds the consumer settings and the token state for the lifetime of this panel, so
        /// tokens obtained by StartAuth are what ConfigCore later saves.
        /// </summary>
        oAuth1 auth = new oAuth1(Properties.Resources.maximmo16, Properties.Resources.MaxImmo_Name);

        /// <summary>
        /// The consumer key, secret, signature method, base URL, request token path and callback
        /// must all be set here, because RequestToken builds its URL from them without checking for
        /// missing values.
        /// </summary>
        public cfgMaxImmo()
        {
            InitializeComponent();

            EncryptionKey = "MaxImmo";

            auth.oauth_comsumer_key = MaxImmoAPI.ClientKey;
            auth.oauth_consumerSecret = MaxImmoAPI.ClientSecret;
            auth.oauth_signatureMethod = "PLAINTEXT";
            auth.baseurl = "https://api.max-immo.be";
            auth.RequesttokenURL = MaxImmoAPI.c_Request_token_urlstr;
            auth.Callback = "https://localhost.vendor.example/maximmo";
        }
        public DialogResult ShowMessageBox(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, params string[] args)
        {
            return Utility.LocalizedMessageBox(text, title, buttons, icon, args);
        }
        /// <summary>
        /// Packs and unpacks the two access-token strings under the keys oauth_token and
        /// oauth_token_secret, so the stored configuration is exactly the token pair and nothing
        /// else.
        /// </summary>
        public override UCClient.dbPacket ConfigCore
        {
            get
            {


                UCClient.dbPacket cfg = new UCClient.dbPacket("addinconfig");
                cfg["oauth_token"]= auth.accesstoken.oauth_token;
                cfg["oauth_token_secret"]= auth.accesstoken.oauth_token_secret;
                return cfg;
            }
            set
            {
                if (value != null)
                {
                   // Missing keys fall back to empty strings, so the token fields are never null
                   // after loading and getTitle's comparison with the empty string still works.
                   auth.accesstoken.oauth_token = value["oauth_token", ""].ToString();
                   auth.accesstoken.oauth_token_secret = value["oauth_token_secret", ""].ToString();
                  

                    try
                    {
                        getTitle();
                    }
                    catch (Exception ex)
                    {
                        Config = null; // This forces the connection to be reset
                    }
                }
                else
                {
                    // A null configuration means unlinked: both token parts are cleared before the
                    // base class stores the null.
                    auth.accesstoken.oauth_token = "";
                    auth.accesstoken.oauth_token_secret = "";
                    tipState.Text = "(not linked)";
                }
                base.ConfigCore = value;
            }
        }

        /// <summary>
        /// Runs the full link sequence and catches every error itself, showing it in a localized
        /// box where &lt;1&gt; is the step name held in line and &lt;2&gt; is the exception
        /// message.
        /// </summary>
        private void StartAuth()
        {
            string line = "";
            try
            {
                line = "construct request token url";

                // Order matters: RequestToken fills the token, secret and Authurl; Authorize adds
                // the verifier; GetAccessToken swaps them for the access token. Each step throws
                // its errors on, so the later steps do not run after a failure.
                auth.RequestToken();
                auth.Authorize();
                

                auth.GetAccessToken();
                // Reached only when all three steps succeed, since any throw jumps to a catch
                // first.
                panelInfo.Visible = true;
            }
            catch (OperationCanceledException)
            {
                // The user closed the authorization dialog: nothing is linked and nothing to report.
            }
            
            catch(Exception ex)
            {

                ShowMessageBox("Could not '<1>': <2>", "Max-Immo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, line, ex.Message);

            }
        }

        /// <summary>
        /// Downloads a URI as UTF-8 text and parses it as XML; unless acceptAll is true, it asks
        /// for application/xml through the Accept header. A response that is not well-formed XML
        /// throws from LoadXml.
        /// </summary>
        private XmlDocument getXML(String uri, Boolean acceptAll = false)
        {
            WebClient c = new WebClient();
            c.Encoding = Encoding.UTF8;
            if (!acceptAll)
            {
                c.Headers.Add("Accept", "application/xml");
            }
            string text = c.DownloadString(uri);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }


        /// <summary>
        /// Switches the link button between Change and Link and hides or shows the help text, based
        /// only on whether an access token is present.
        /// </summary>
        private void getTitle()
        {

            if (auth.accesstoken.oauth_token != "")
            {
                this.buttonLink.Text = "Change";
                labelHelp.Visible = false;
            }
            else
            {
                this.buttonLink.Text = "Link";

                labelHelp.Visible = true;
            }
        }

        /// <summary>
        /// A true argument shows the not-authorized text and an Authorize caption; false shows the
        /// authorized text and a Renew access caption.
        /// </summary>
        private void SetStateText(bool at)
        {
            if (at)
            {
                SetTipState("Not Authorized to access " + AddinName);
                buttonConnect.Text = Utility.Trans.Translate("Authorize");
            }
            else
            {
                SetTipState("Authorized to access " + AddinName);
                buttonConnect.Text = Utility.Trans.Translate("Renew access");
            }
        }

        /// <summary>
        /// Layout only changes anything after translation and in right-to-left mode, where the
        /// connect button is moved to the left edge.
        /// </summary>
        private void ConfigMaxImmo_Layout(object sender, LayoutEventArgs e)
        {
            if (Translated)
            {
                int controlLeft = RightmostLabel + 8;

                if (Utility.Trans.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    buttonConnect.Left = 0;
                    controlLeft = 0;
                }

            }
        }

        /// <summary>
        /// Both the connect and the link button are wired to this handler, so either one starts the
        /// same authorization sequence.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                StartAuth();

            }
            catch (AddinException ex)
            {
                Utility.LocalizedMessageBox("Could not connect to Max-immo. Error: " + ex.Message, AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Builds a request authenticator from the consumer pair and the saved access token pair;
        /// the API reports a user count, and any negative count is shown as a failed test.
        /// </summary>
        public override void Test()
        {
            int users = MaxImmoAPI.Test(new OAuth.Authenticator.RequestAuthenticator(auth.oauth_comsumer_key, auth.oauth_consumerSecret, auth.accesstoken.oauth_token, auth.accesstoken.oauth_token_secret));
            ShowMessageBox(users < 0 ? "Test failed." : "Test succeeded! <1> users.", AddinName, MessageBoxButtons.OK, users < 0 ? MessageBoxIcon.Exclamation : MessageBoxIcon.Asterisk, users.ToString());
        }

        /// <summary>
        /// Each argument is turned into a string and URL-encoded before formatting, while the
        /// format text is left as is. For example, format "{0}-{1}" with "a b" and 5 yields
        /// "a+b-5".
        /// </summary>
        string urlEncodeAndFormat(string format, params Object[] args)
        {
            Object[] argsConverted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                argsConverted[i] = HttpUtility.UrlEncode(Convert.ToString(args[i]));
            }
            return String.Format(format, argsConverted);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            panelInfo.Visible = true;
        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it queues itself with BeginInvoke and
        /// returns before the label changes.
        /// </summary>
        private void SetTipState(string line)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(SetTipState), new object[] { line });
            }
            else
            {
                tipState.Text = Utility.Trans.Translate(line);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tipState = new Label();
            this.panelInfo = new Panel();
            this.buttonConnect = new Button();
            this.labelHelp = new Label();
            this.buttonLink = new Button();
            this.label1 = new Label();
            this.panelInfo.SuspendLayout();
            base.SuspendLayout();
            this.tipState.AutoSize = true;
            this.tipState.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.tipState.Location = new Point(65, 29);
            this.tipState.Name = "tipState";
            this.tipState.Size = new Size(93, 15);
            this.tipState.TabIndex = 36;
            this.tipState.Text = "Not Authorized";
            this.panelInfo.Controls.Add(this.buttonConnect);
            this.panelInfo.Controls.Add(this.labelHelp);
          
            this.panelInfo.Location = new Point(20, 62);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new Size(363, 74);
            this.panelInfo.TabIndex = 38;
            this.buttonConnect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonConnect.Location = new Point(267, 43);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new Size(82, 27); // Mono draws no caption on a 23-high button at this font
            this.buttonConnect.TabIndex = 35;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
            this.labelHelp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelHelp.Location = new Point(3, 4);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Size = new Size(346, 36);
            this.labelHelp.TabIndex = 34;
            this.labelHelp.Text = "Press this button to authorize this application to access Max-immo contacts.\r\n";
            this.buttonLink.Location = new Point(0x126, 142);
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Size = new Size(75, 23);
            this.buttonLink.TabIndex = 40;
            this.buttonLink.Text = "Link";
            this.buttonLink.UseVisualStyleBackColor = true;
            this.buttonLink.Visible = false;
            this.buttonLink.Click += new EventHandler(this.buttonConnect_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(42, 15);
            this.label1.TabIndex = 41;
            this.label1.Text = "Status:";

            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.buttonLink);
            base.Controls.Add(this.panelInfo);
            base.Controls.Add(this.tipState);
            base.Name = "cfgMaxImmo";
            base.Size = new Size(395, 184);
            base.Layout += new LayoutEventHandler(this.ConfigMaxImmo_Layout);
            this.panelInfo.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();

        }
    }


    /// <summary>
    /// Carries one token pair plus its verifier and authorization URL; the same object holds the
    /// temporary request token first and the access token later.
    /// </summary>
    class oAuthToken
    {
        public string oauth_token { get; set; }
        public string oauth_token_secret { get; set; }
        public string token_verifier { get; set; }

        public string Authurl { get; set; }


        /// <summary>
        /// Only the token and secret start as empty strings; the verifier and authorization URL
        /// stay null until the server supplies them.
        /// </summary>
        public oAuthToken()
        {
            this.oauth_token = "";
            this.oauth_token_secret = "";
        }
    }

    class oAuth1
    {
        public string oauth_comsumer_key { get; set; }
        public string oauth_consumerSecret { get; set; }
        public string oauth_nonce { get; set; }
        public string oauth_signatureMethod { get; set; }
        public string oauth_timeStamp { get; set; }
        public string oauth_version { get; set; }

        public Icon ico { get; set; }
        public string name { get; set; }
        
        internal string  baseurl;


        /// <summary>
        /// Overwritten step by step during authorization, so after a partial failure it may hold
        /// request-token values rather than an access token.
        /// </summary>
        public oAuthToken accesstoken = new oAuthToken();

        public oAuth1(Icon _ico, string _name)
        {
            ico = _ico;
            name = _name;
    
        }

        /// <summary>
        /// A single HttpClient is shared by every oAuth1 instance, which lets repeated access-token
        /// requests reuse connections.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
      
        /// <summary>
        /// Random is not thread-safe, so access goes through randLock. Next's upper bound is
        /// exclusive, so the nonce is between 123400 and 9999998.
        /// </summary>
        public static string GenerateNonce()
        {
            lock (randLock)
            {
                int random_number = random.Next(123400, 9999999);
                return random_number.ToString();
            }
        }

        /// <summary>
        /// Whole seconds since the Unix epoch, truncated by cutting the text at the decimal point;
        /// for example 12.75 seconds gives "12". The invariant culture makes the separator a dot in
        /// every locale, so the cut works everywhere.
        /// </summary>
        public static string GenerateTimeStamp()
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            string timeStamp = ts.TotalSeconds.ToString(CultureInfo.InvariantCulture);
            int dot = timeStamp.IndexOf(".");
            if (dot >= 0)
                timeStamp = timeStamp.Substring(0, dot);
            return timeStamp;
        }
        private static readonly Random random = new Random();
        private static readonly object randLock = new object();


        public string RequesttokenURL { get; internal set; }
        public string Callback { get; internal set; }

        /// <summary>
        /// Encodes each argument with HttpUtility.UrlEncode, so a space becomes '+', before placing
        /// it into the format by index.
        /// </summary>
        string urlEncodeAndFormat(string format, params Object[] args)
        {
            Object[] argsConverted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                argsConverted[i] = HttpUtility.UrlEncode(Convert.ToString(args[i]));
            }
            return String.Format(format, argsConverted);
        }
        /// <summary>
        /// Asks for a temporary token and stores whatever token, secret and authorization URL come
        /// back in the shared token object.
        /// </summary>
        public void RequestToken()
        {
           
string line = "";
            try
            {
                oauth_nonce = GenerateNonce();
                oauth_timeStamp = GenerateTimeStamp();


                // With PLAINTEXT the signature is the consumer secret, an encoded '&' (%26) and
                // the token secret; no token secret exists yet, so the empty argument leaves the
                // signature as the encoded secret followed by %26.
                string url = urlEncodeAndFormat(baseurl +"/oauth/request_token?oauth_consumer_key={0}&oauth_callback={5}&oauth_signature_method=PLAINTEXT&oauth_signature={1}%26{2}&oauth_nonce={3}&oauth_timestamp={4}",

                    oauth_comsumer_key
                    , oauth_consumerSecret
                    , ""
                    , oauth_nonce
                    , oauth_timeStamp
                    , Callback
                    );

                line = "get request token response";
                string text = new System.Net.WebClient().DownloadString(url);

                // The reply is read as key=value pairs joined by '&'; values are stored exactly as
                // received, without URL-decoding.
                String[] keyValPairs = text.Split('&');

                for (int i = 0; i < keyValPairs.Length; i++)
                {
                    String[] splits = keyValPairs[i].Split('=');
                    // Unknown keys are ignored, but a known key with no '=' would throw on
                    // splits[1]. That lands in the catch below, which logs it and throws it on.
                    switch (splits[0])
                    {
                        case "oauth_token":
                            accesstoken.oauth_token = splits[1];
                            break;
                        case "oauth_token_secret":
                            accesstoken.oauth_token_secret = splits[1];
                            break;
                        case "authentification_url":
                            accesstoken.Authurl =splits[1];
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message + "@" + line);
                throw;
            }
        }
        
        /// <summary>
        /// Opens the authorization page for the request token in a modal dialog and, on success,
        /// stores the returned token and verifier for GetAccessToken.
        /// </summary>
        public void Authorize()
        {
            string line = "";
            try
            {
                line = "construct authorize url";
                // Only the token is encoded; the authorization URL from RequestToken is used as
                // the format text unchanged.
                String url = urlEncodeAndFormat(accesstoken.Authurl + "?oauth_token={0}", accesstoken.oauth_token);
                line = "browse to url";
                FormOAuth oAuth = new FormOAuth();
                oAuth.AuthorizationUrl = new Uri(url);
                oAuth.Icon = ico;
                oAuth.Text = name;
                oAuth.QuitSession = true;
                oAuth.ShowDialog();
                DialogResult result = oAuth.DialogResult;
                switch (result)
                {
                    case DialogResult.OK:

                        // The dialog's result text is parsed with the same '&' and '=' splitting;
                        // the verifier arrives under the key verifier_token.
                        String[] keyValPairs = oAuth.Result.Split('&');

                        for (int i = 0; i < keyValPairs.Length; i++)
                        {
                            String[] splits = keyValPairs[i].Split('=');
                            switch (splits[0])
                            {
                                case "oauth_token":
                                    accesstoken.oauth_token = (splits[1]);
                                    break;
                                case "verifier_token":
                                    accesstoken.token_verifier = (splits[1]);
                                    break;
                                default:
                                    break;
                            }
                        }


                        break;

                    case DialogResult.Cancel:
                        line = "cancel";
                        throw new OperationCanceledException(); // nothing to exchange: StartAuth stops here

                    case DialogResult.Abort:
                    default:
                        Utility.DebugLog(Properties.Resources.MaxImmo_Name, "OAuth failed to get authorization code. Result: " + oAuth.Result);
                        String authorizationError = "";
                        try
                        {
                            line = "Abort";
                            // The result is treated as a full URI whose query may carry
                            // error_description or error; without either the raw query is used,
                            // and if it cannot be parsed at all the message stays empty.
                            Uri result1 = new Uri(oAuth.Result);
                            NameValueCollection qstringvalues = HttpUtility.ParseQueryString(result1.Query);
                            authorizationError = HttpUtility.UrlDecode(qstringvalues["error_description"] ?? qstringvalues["error"] ?? result1.Query);
                        }
                        catch { }
                        // The outer catch(Exception) also catches this exception, writes it to
                        // the console and throws it on to the caller.
                        throw new AddinException(authorizationError);
                }


            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message + "@" + line);
                throw;
            }

        }

        /// <summary>
        /// Swaps the request token and verifier for the access token. On any error both token parts
        /// are cleared before the error is thrown on, so the panel ends up showing the unlinked
        /// state.
        /// </summary>
        public void GetAccessToken()
        {

            string line = " Exchange token for access token";
            
            try {
                oauth_nonce = GenerateNonce();
                oauth_timeStamp = GenerateTimeStamp();

line = "construct access request";

                // Each secret is escaped, joined with '&', and the whole string escaped again so
                // the '&' survives as %26 in the query. For example, secrets "ab" and "cd" give
                // "ab&cd", then "ab%26cd".
                string signature = Uri.EscapeDataString(Uri.EscapeDataString(oauth_consumerSecret) + "&" + Uri.EscapeDataString(accesstoken.oauth_token_secret));

                line = "get access token";
                // Formatted directly, so only the signature is escaped; the token, verifier,
                // timestamp and nonce are inserted as they are.
                String url = String.Format("https://api.max-immo.be/oauth/access_token?oauth_consumer_key={0}&oauth_token={1}&oauth_signature_method=PLAINTEXT&oauth_signature={2}&oauth_timestamp={3}&oauth_nonce={4}&oauth_verifier={5}"
                                  , oauth_comsumer_key
                                  , accesstoken.oauth_token
                                 , signature
                          , oauth_timeStamp
                          , oauth_nonce
                          , accesstoken.token_verifier
                                  );

                
                var values = new Dictionary<string, string>
            {
                {"oauth_consumer_key", oauth_comsumer_key },
                {"oauth_nonce", oauth_nonce },
                {"oauth_signature", signature },
                {"oauth_signature_method", oauth_signatureMethod },
                {"oauth_timestamp", oauth_timeStamp },
                {"oauth_token",accesstoken.oauth_token },
                {"oauth_verifier", accesstoken.token_verifier }
            };
            

                var content = new FormUrlEncodedContent(values);

                // The exchange waits for the response, so StartAuth continues only after it
                // finishes and its errors reach StartAuth's catch.
                var response = client.GetAsync(url).GetAwaiter().GetResult();
                // A non-success status throws here, which reaches the catch below and clears the
                // tokens.
                response.EnsureSuccessStatusCode();

                var responseString = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                line = "process access response";
                String[] keyValPairs = responseString.Split('&');

                for (int i = 0; i < keyValPairs.Length; i++)
                {
                    String[] splits = keyValPairs[i].Split('=');
                    switch (splits[0])
                    {
                        // user_id is recognised but not kept; only the new token and secret
                        // replace the request-token values.
                        case "user_id":
                            break;
                        case "oauth_token":
                            accesstoken.oauth_token = splits[1];
                            break;
                        case "oauth_token_secret":
                            accesstoken.oauth_token_secret = splits[1];
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message + "@" + line);
                accesstoken.oauth_token = "";
                accesstoken.oauth_token_secret = "";
                throw;
            }
        }
    }

}
