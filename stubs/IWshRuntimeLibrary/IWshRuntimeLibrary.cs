// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary, a COM library), which only
// Windows has: the shortcut members the updater's RicreaShortcutDesktop names. Here no shortcut can be
// made, so Save fails and the caller tells the user to make it by hand.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink) { return new Collegamento(); }

        private class Collegamento : IWshShortcut
        {
            public string TargetPath { get; set; }
            public void Save() { throw new PlatformNotSupportedException("Windows Script Host non disponibile."); }
        }
    }
}
