using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Addins;

namespace UCClient
{
    /// <summary>
    /// The legacy add-in model: a contact directory the host drives through the public methods
    /// (Initialize with the stored configuration, Load, Lookup per call or CacheStart/CacheRecord
    /// until Eof=1/CacheStop, GetContactData, ShowContact, GetProperty, Unload). Subclasses supply
    /// the lowercase members; a failure inside one comes back to the host as a FAILURE result.
    /// </summary>
    public abstract class addinsBase : IDisposable
    {
        /// <summary>The add-in's stored configuration, given by the host on Initialize.</summary>
        protected dbPacket m_config = new dbPacket("Config");

        /// <summary>Set by the add-in once caching has been set up.</summary>
        protected ManualResetEvent mreCaching = new ManualResetEvent(false);

        public static readonly Utility.Translator trans = Utility.Trans;

        protected dbResult errSuccess => new dbResult("SUCCESS");

        #region Overridden by the add-ins

        protected abstract string name { get; }

        protected virtual Image icon16 => null;

        protected virtual Image icon32 => null;

        protected virtual Image getPicture(string type, string state) => null;

        protected virtual dbPacket m_configurationControls => null;

        protected virtual DialogResult configure(ref dbPacket cfg) => DialogResult.Cancel;

        protected virtual object getProperty(string prop) => null;

        protected virtual dbPacket getContactData(string id) => null;

        protected virtual dbResult actShowContact(string id) => new dbResult("FAILURE", "WRONGTYPE", "Cannot show contacts");

        protected virtual dbResult find(dbPacket vars) => new dbResult("FAILURE", "NODATA", "No results");

        protected virtual void initialize()
        {
        }

        protected virtual void load()
        {
        }

        protected virtual void unload()
        {
        }

        protected virtual void cacheStart()
        {
        }

        protected virtual dbResult cacheRecord() => new dbResult("SUCCESS", new dbValues("Eof=1"));

        protected virtual void cacheStop()
        {
        }

        #endregion

        #region Host interface

        public string AddinTitle => name;

        public Image SmallIcon => icon16;

        public Image LargeIcon => icon32;

        /// <summary>The configuration pages: ConfigurationControls\PageN\{Id, Name}; each Id is asked for by GetProperty.</summary>
        public dbPacket ConfigurationPages => m_configurationControls;

        /// <summary>The configuration the add-in works with.</summary>
        public dbPacket Configuration => m_config;

        public dbResult Initialize(dbPacket config)
        {
            if (config != null)
                m_config = config;
            return Run("initialize", initialize);
        }

        public dbResult Load() => Run("load", load);

        public dbResult Unload() => Run("unload", unload);

        public dbResult Lookup(dbPacket values) => Call("find", () => find(values));

        public dbResult CacheStart()
        {
            mreCaching.Reset();
            return Run("cacheStart", cacheStart);
        }

        /// <summary>One cached record per call; SUCCESS with Eof=1 once all are given.</summary>
        public dbResult CacheRecord() => Call("cacheRecord", cacheRecord);

        public dbResult CacheStop() => Run("cacheStop", cacheStop);

        public dbPacket GetContactData(string id)
        {
            try
            {
                return getContactData(id);
            }
            catch (Exception e)
            {
                AddLogRow("getContactData " + id + ": " + e.Message, true);
                return null;
            }
        }

        public dbResult ShowContact(string id) => Call("actShowContact", () => actShowContact(id));

        public object GetProperty(string prop) => getProperty(prop);

        public Image GetPicture(string type, string state) => getPicture(type, state);

        public DialogResult Configure(ref dbPacket cfg) => configure(ref cfg);

        /// <summary>Raised for every log row the add-in writes.</summary>
        public event EventHandler<string> LogRowAdded;

        #endregion

        protected void AddLogRow(string text) => AddLogRow(text, false);

        protected void AddLogRow(string text, bool error)
        {
            var row = (error ? "ERROR: " : "") + text;
            Utility.DebugLog(SafeName(), row);
            LogRowAdded?.Invoke(this, row);
        }

        private string SafeName()
        {
            try
            {
                return name;
            }
            catch
            {
                return GetType().Name;
            }
        }

        private dbResult Run(string what, Action action) => Call(what, () =>
        {
            action();
            return errSuccess;
        });

        private dbResult Call(string what, Func<dbResult> call)
        {
            try
            {
                return call() ?? new dbResult("FAILURE", "NODATA", "No results");
            }
            catch (Exception e)
            {
                AddLogRow(what + " failed: " + e.Message, true);
                return new dbResult("FAILURE", "UNDERLYING", e.Message);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
