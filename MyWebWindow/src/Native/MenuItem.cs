/*
 * Describes one menu entry with fixed text, optional nested sub-items and an arbitrary
 * caller-supplied Tag object.
 */
using System.Collections.Generic;

namespace MyWebWindow.Native
{
    public class MenuItem
    {
        public MenuItem(string text)
        {
            Text = text;
        }

        public List<MenuItem> SubItems { get; set; }

        public string Text { get; }

        public object Tag { get; set; }
    }
}
