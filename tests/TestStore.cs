using System;
using System.IO;
using System.Text;
using Stubs.Platform;

/// <summary>
/// A fresh stand-in store (README, "The file store") in a temporary folder, which the test fills and
/// reads back; every platform stand-in uses it while it is the newest.
/// </summary>
internal sealed class TestStore
{
    public readonly string Folder = Path.Combine(WebHost.AppFolder, "store-" + Guid.NewGuid().ToString("N"));

    public TestStore()
    {
        Directory.CreateDirectory(Folder);
        FileStore.Folder = Folder;
    }

    public TestStore Write(string relativePath, string content)
    {
        return Write(relativePath, Encoding.UTF8.GetBytes(content));
    }

    public TestStore Write(string relativePath, byte[] content)
    {
        string path = Path.Combine(Folder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, content);
        return this;
    }

    public string Read(string relativePath)
    {
        string path = Path.Combine(Folder, relativePath);
        return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
    }
}
