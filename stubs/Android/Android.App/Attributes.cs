// Stand-in for Xamarin's component attributes: the device reads the app's components from them,
// as Xamarin writes them into the manifest.
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Only four properties are kept here, while Xamarin's ApplicationAttribute has many more, such
    /// as Name, Debuggable and AllowBackup.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool HardwareAccelerated { get; set; }
        public string Theme { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    /// <summary>
    /// Only Process and Exported are kept here, while Xamarin's ServiceAttribute also has Name,
    /// Permission, Enabled and others.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Process { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute (string [] actions)
        {
            Actions = actions;
        }

        public string [] Actions { get; private set; }
        public string [] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }

    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute (string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }
}
