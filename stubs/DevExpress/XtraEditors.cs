// Stand-in for DevExpress XtraEditors, which no package registry here serves: the few editors, properties and
// appearance members that the options page uses, in DevExpress's namespaces, on Windows Forms controls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        /// <summary>
        /// UseFont is stored but never read in this stub, so a font set on the appearance takes
        /// effect at once. In DevExpress, an appearance's font is used only while Options.UseFont
        /// is true.
        /// </summary>
        public bool UseFont { get; set; }
    }

    /// <summary>An editor's font and colour, set straight on its control.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
            Options = new AppearanceOptions();
        }

        public AppearanceOptions Options { get; private set; }

        public Font Font { get { return owner.Font; } set { owner.Font = value; } }

        public Color ForeColor { get { return owner.ForeColor; } set { owner.ForeColor = value; } }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }

    /// <summary>The items of a combo box editor, kept in its Windows Forms combo box.</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox owner;

        public ComboBoxItemCollection(ComboBox owner)
        {
            this.owner = owner;
        }

        public void Clear()
        {
            owner.Items.Clear();
        }

        public void AddRange(ICollection items)
        {
            foreach (var item in items)
                owner.Items.Add(item);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's properties, each set on the editor's control.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        protected RepositoryItem(Control owner)
        {
            Owner = owner;
            Appearance = new AppearanceObject(owner);
        }

        protected Control Owner { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public void BeginInit()
        {
            Owner.SuspendLayout();
        }

        public void EndInit()
        {
            Owner.ResumeLayout();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit(TextBox owner) : base(owner)
        {
        }

        public char PasswordChar { get { return ((TextBox)Owner).PasswordChar; } set { ((TextBox)Owner).PasswordChar = value; } }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public RepositoryItemComboBox(ComboBox owner) : base(owner)
        {
            Items = new ComboBoxItemCollection(owner);
            // Buttons is a plain list in this stub, so adding an EditorButton draws nothing and
            // the Windows combo box shows its own arrow. In DevExpress, the editor shows the
            // buttons held in this collection.
            Buttons = new List<EditorButton>();
        }

        public ComboBoxItemCollection Items { get; private set; }

        public List<EditorButton> Buttons { get; private set; }

        /// <summary>DisableTextEditor: the value is only picked from the list.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return ((ComboBox)Owner).DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { ((ComboBox)Owner).DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }
}
