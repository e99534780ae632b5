using System;
using System.IO;

namespace Daldanix.Tests
{
    /// <summary>
    /// Runs a test in a new empty working directory: the services keep their files relative to it.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        private readonly string old = Environment.CurrentDirectory;
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "daldanix-" + Guid.NewGuid().ToString("N"));

        public TempDir()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = old;
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
