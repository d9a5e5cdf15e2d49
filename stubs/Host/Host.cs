// Stand-in for the host CAD program's SDK (namespaces DXP, Altium.*, ProxyConfiguration), which is not rebuilt:
// the plain types a supplier plug-in is loaded and shown through, so that the plug-in's code runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace DXP
{
    public interface IClient
    {
    }

    public interface ITransportSet
    {
    }

    public interface IOptionsPage
    {
        SupplierPreferences.SupplierOptionsForm Form { get; }
    }

    /// <summary>Hands a supplier's options form to the host, which shows it on its options page.</summary>
    public class OptionsPage : IOptionsPage
    {
        public OptionsPage(SupplierPreferences.SupplierOptionsForm form)
        {
            Form = form;
        }

        public SupplierPreferences.SupplierOptionsForm Form { get; private set; }
    }

    public interface IOptionsFormDataManager
    {
    }

    public class OptionsFormDataManager : IOptionsFormDataManager
    {
    }
}

namespace Altium.SDK.Base
{
    /// <summary>The host's client that it hands to each plug-in it loads.</summary>
    public class Client : DXP.IClient
    {
    }
}

namespace Altium.SDK.Interfaces
{
    /// <summary>What the host sets on a search handler to be told each report of a search.</summary>
    public interface ISearchListener
    {
        void Report(uint handle, string report, object[] values);
    }
}

namespace Altium.SDK.Basics
{
    /// <summary>Reads and writes the keys of INI text: a "[Section]" line, then "Key=Value" lines.</summary>
    public static class IniFile
    {
        public static string Read(string text, string section, string key, string defaultValue)
        {
            string current = null;
            foreach (var line in (text ?? string.Empty).Split('\n'))
            {
                if (SectionOf(line) != null)
                    current = SectionOf(line);
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && IsKey(line, key))
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return defaultValue;
        }

        public static void Write(string path, string section, string key, string value)
        {
            var lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int at = lines.FindIndex(l => string.Equals(SectionOf(l), section, StringComparison.OrdinalIgnoreCase));
            if (at < 0)
            {
                lines.Add("[" + section + "]");
                at = lines.Count - 1;
            }
            int end = at + 1;
            while (end < lines.Count && SectionOf(lines[end]) == null && !IsKey(lines[end], key))
                end++;
            if (end < lines.Count && IsKey(lines[end], key))
                lines[end] = key + "=" + value;
            else
                lines.Insert(end, key + "=" + value);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        /// <summary>The name of a "[Section]" line; null for any other line.</summary>
        private static string SectionOf(string line)
        {
            var trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.EndsWith("]") ? trimmed.Substring(1, trimmed.Length - 2).Trim() : null;
        }

        private static bool IsKey(string line, string key)
        {
            int equals = line.IndexOf('=');
            return equals > 0 && line.Substring(0, equals).Trim().Equals(key, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Altium.Controls
{
    public static class Style
    {
        /// <summary>Turns on the visual styles that the host's controls are drawn with.</summary>
        public static void Init()
        {
            Application.EnableVisualStyles();
        }
    }
}

namespace ProxyConfiguration
{
    public static class SystemProxy
    {
        /// <summary>The system proxy for the address; none for an address on this machine.</summary>
        public static IWebProxy Get(Uri uri)
        {
            return uri.IsLoopback ? null : WebRequest.GetSystemWebProxy();
        }
    }
}
