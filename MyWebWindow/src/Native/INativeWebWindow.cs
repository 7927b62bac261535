/*
 * Native window contract wrapping an IBrowser with size, position, title, window state, context
 * menus and a Closed event; ExecuteOnUiThread marshals work onto the window's thread.
 */
using System;
using System.Drawing;

namespace MyWebWindow.Native
{
    public interface INativeWebWindow
    {
        void ExecuteOnUiThread(Action a);
        void Show();
        IBrowser Browser { get; }
        event EventHandler Closed;
        Size ClientSize { get; set; }
        Point Location { get; set; }
        string Title { get; set; }

        void Close();
        void Minimize();
        void Maximize();
        void ShowContextMenu(MenuItem[] menuItems, Action<MenuItem> onClicked);

        void HideContextMenu();
    }
}
