// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary): Save() writes the shortcut
// as a small text file at its path, holding the target and the description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink) { return new Shortcut { path = PathLink }; }

        class Shortcut : IWshShortcut
        {
            public string path;
            public string TargetPath { get; set; }
            public string Description { get; set; }

            public void Save() { File.WriteAllLines(path, new[] { TargetPath, Description }); }
        }
    }
}
