// Stand-in for Windows Script Host's object model (IWshRuntimeLibrary), a Windows COM component
// that can't run here. It holds only what Program.cs calls: Save writes the shortcut at the path
// given to CreateShortcut as plain text lines, one for each of its three values.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        // Returns object, as the COM method does; the caller casts it to IWshShortcut.
        public object CreateShortcut(string pathLink)
        {
            return new IWshShortcut(pathLink);
        }
    }

    // A class here, since nothing else implements it.
    public class IWshShortcut
    {
        private readonly string pathLink;

        internal IWshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(pathLink, new[]
            {
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "IconLocation=" + IconLocation
            });
        }
    }
}
