using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's statics are shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on the example's scene with its own data folder and calendar store.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Scene scene = new Scene();
    protected readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    protected static readonly string desktopShortcut = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\SchoolApp.lnk";
    protected static readonly string startupShortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\SchoolApp.lnk";

    protected SceneTest()
    {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        Directory.CreateDirectory(folder);
        Application.dataPath = Path.Combine(folder, "SchoolApp_Data");
        Environment.SetEnvironmentVariable("CALENDAR_STORE", folder);
        AppearanceManager.selectedAppearanceMode = AccountManager.AppearanceMode.lightmode;
        File.Delete(desktopShortcut);
        File.Delete(startupShortcut);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
        File.Delete(desktopShortcut);
        File.Delete(startupShortcut);
    }
}
