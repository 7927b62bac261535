/*
 * Immutable description of one display: its name, its working-area rectangle and whether it is the
 * primary screen.
 */
using System.Drawing;

namespace MyWebWindow.Native
{
    public class Screen
    {
        public Screen(string name, Rectangle workingArea, bool isPrimary)
        {
            Name = name;
            WorkingArea = workingArea;
            IsPrimary = isPrimary;
        }

        public string Name { get; }
        public Rectangle WorkingArea { get; }
        public bool IsPrimary { get; }

    }
}
