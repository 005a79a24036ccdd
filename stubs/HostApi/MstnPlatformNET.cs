// Stand-in for the host application's API (Bentley.MstnPlatformNET): the add-in base class, the
// session with its one active drawing, the host's settings and locks, and a plain DockableWindow
// (no WPF base type, so that the add-in class loads under Mono).
using System;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddInAttribute : Attribute
    {
        public string MdlTaskID { get; set; }
    }

    public enum StartupReturnValues { StartSuccessful = 0, StartUnsuccessful = 1 }

    public abstract class AddIn
    {
        protected AddIn(IntPtr mdlDesc) { }
        protected abstract int Run(string[] commandLine);
        public static int UnloadAddIn(AddIn addIn) => 0;
    }

    public class Session
    {
        internal DgnModel model;
        public static Session Instance { get; } = new Session();
        public DgnModel GetActiveDgnModel() => model;
        public DgnModelRef GetActiveDgnModelRef() => new DgnModelRef { Model = model };
        public DgnFile GetActiveDgnFile() => model.GetDgnFile();
    }

    public class MessageCenter
    {
        public static MessageCenter Instance { get; } = new MessageCenter();
        public string StatusMessage { get; set; }
    }

    public static class Settings
    {
        public static LevelId ActiveLevelId => Session.Instance.GetActiveDgnModel().GetFileLevelCache().GetLevelByName("Default").LevelId;
    }

    public static class Locks
    {
        public static bool AnnotationScaleLockEnabled { get; set; }
    }
}

namespace Bentley.MstnPlatformNET.WPF
{
    using System.Drawing;

    /// <summary>A docked window of the host; it only keeps its content and state.</summary>
    public class DockableWindow
    {
        public object Content { get; set; }
        public string Title { get; set; }
        public bool Visible { get; private set; }
        public event EventHandler Closed;
        public void Attach(AddIn addIn, string windowId, Size size) { }
        public void Detach() { }
        public void Show() { Visible = true; }
        public void Close()
        {
            Visible = false;
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
