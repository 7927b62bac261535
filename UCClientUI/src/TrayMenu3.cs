using UCClient;

namespace UCClientUI
{
    /// <summary>
    /// The client's tray: the floating line-state badge (frmTray) and the busylight follow the
    /// session's line; the badge's actions (DoubleClick, MOUSEMOVE) are raised as DoAction.
    /// Create it on the UI thread.
    /// </summary>
    public class TrayMenu3
    {
        public delegate void DoActionEventHandler(string sAction, dbPacket xValues);

        public event DoActionEventHandler DoAction;

        public frmTray Tray { get; }

        public TrayMenu3(dbSession session, string sCaption)
        {
            Tray = new frmTray();
            Tray.Initialize(sCaption, this);
            session.LineStateChanged += Session_LineStateChanged;
            if (session.Line != null)
                Session_LineStateChanged(session, session.Line);
        }

        public void RaiseAction(string sAction, dbPacket xValues) => DoAction?.Invoke(sAction, xValues);

        private void Session_LineStateChanged(dbSession sender, dbPacket xLine)
        {
            string V(string name) => xLine.get_Value(name, "").ToString();
            var state = V("State");
            Tray.ShowState(state);
            modBusyLight.SetBusyLight(state, V("Availability"), V("ForwardState"), V("DndState"), V("MessageState"));
        }
    }
}
