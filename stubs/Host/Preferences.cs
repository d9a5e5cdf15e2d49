// Stand-in for the host CAD program's SDK (namespace SupplierPreferences), which is not rebuilt: a supplier's
// stored options, kept in one INI file in the user's application-data folder, and the base of its options form.
using System;
using System.IO;
using System.Windows.Forms;
using Altium.SDK.Basics;

namespace SupplierPreferences
{
    /// <summary>Keeps a supplier's keys in the section named by GetSupplierName() of one INI file.</summary>
    public abstract class SupplierPreferences
    {
        private readonly string fileName;
        private readonly string section;

        /// <param name="fileName">The INI file; null: Suppliers.ini in the user's application-data folder.</param>
        /// <param name="section">The section; null: GetSupplierName().</param>
        protected SupplierPreferences(DXP.IClient client, string fileName, string section)
        {
            this.fileName = fileName ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SupplierPreferences", "Suppliers.ini");
            this.section = section;
        }

        private string Section { get { return section ?? GetSupplierName(); } }

        public abstract string GetSupplierName();

        public abstract void Load(string path = null);

        public abstract void LoadFromString(string data);

        public abstract void Save();

        /// <summary>Reads a key from the INI file that path names, or from the supplier's own.</summary>
        protected string GetProperty(string path, string key, string defaultValue)
        {
            var file = path ?? fileName;
            return IniFile.Read(File.Exists(file) ? File.ReadAllText(file) : null, Section, key, defaultValue);
        }

        protected string GetPropertyFromIni(string data, string sectionName, string key, string defaultValue)
        {
            return IniFile.Read(data, sectionName, key, defaultValue);
        }

        /// <summary>Writes a key through to the supplier's INI file at once.</summary>
        protected void SetProperty(string key, string value)
        {
            IniFile.Write(fileName, Section, key, value);
        }
    }

    /// <summary>A supplier's options form; the host shows it and reaches it through the public calls.</summary>
    public abstract class SupplierOptionsForm : UserControl
    {
        public string Caption { get; set; }

        public DXP.IOptionsFormDataManager DataManager { get; private set; }

        public void SetDefaultState()
        {
            SetDefaultStateImpl();
        }

        public void SetState_ReadOnly(bool readOnly)
        {
            SetReadOnly(readOnly);
        }

        public bool GetModified()
        {
            return GetModifiedImpl();
        }

        /// <summary>Applies: takes the state of the controls into the supplier's options.</summary>
        public void GetStateControls()
        {
            GetStateControlsImpl();
        }

        protected override void OnLoad(EventArgs e)
        {
            DataManager = CreateDataManager();
            base.OnLoad(e);
        }

        protected virtual void SetDefaultStateImpl()
        {
        }

        protected virtual void SetReadOnly(bool argReadOnly)
        {
        }

        protected virtual void GetStateControlsImpl()
        {
        }

        protected abstract bool GetModifiedImpl();

        protected abstract DXP.IOptionsFormDataManager CreateDataManager();
    }
}
