/*
 * Options page for editing the stored user name, password and region for the supplier. The
 * constructor loads the shared ArrowPreferences instance and copies its values into the editors.
 * GetModifiedImpl compares the editors against that instance, and GetStateControlsImpl writes the
 * editors back into it and saves. Because ArrowSupplier passes this same instance to the search
 * handler, saved changes reach later searches. The region combo box holds Region objects from
 * GetAvailableRegions, and only their Code is stored.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SDKSupplier.Arrow.Clases;
using SupplierPreferences;

namespace SDKSupplier.Arrow
{
    public class ArrowOptionsForm : SupplierOptionsForm
    {
        private readonly DXP.IClient client;
        private readonly ArrowPreferences preferences;


        /// <summary>
        /// Preferences are reloaded here so the editors show the stored values, not whatever the
        /// shared instance held in memory. FillRegions runs last and selects the first region
        /// whatever the stored region code is.
        /// </summary>
        public ArrowOptionsForm(ArrowPreferences preferences, DXP.IClient client)
        {
            this.InitializeComponent();
            this.client = client;
            this.preferences = preferences;
            if (this.preferences != null)
                this.preferences.Load();

            this.textBoxUserName.Text = this.preferences.UserName;
            this.textBoxPassword.Text = this.preferences.Password;
            this.FillRegions();
        }


        protected override void SetDefaultStateImpl()
        {
            base.SetDefaultStateImpl();
            this.textBoxUserName.Text = string.Empty;
            this.textBoxPassword.Text = string.Empty;
            this.comboBoxRegions.Properties.Items.Clear();
        }

        protected override void SetReadOnly(bool argReadOnly)
        {
            base.SetReadOnly(argReadOnly);
            this.textBoxUserName.ReadOnly = argReadOnly;
            this.textBoxPassword.ReadOnly = argReadOnly;
            this.comboBoxRegions.Enabled = !argReadOnly;
        }

        protected override void GetStateControlsImpl()
        {
            base.GetStateControlsImpl();
            this.preferences.UserName = textBoxUserName.Text;
            this.preferences.Password = textBoxPassword.Text;
            // Only a Region item overwrites the stored code; with no selection the previous code
            // is kept.
            var item = comboBoxRegions.SelectedItem as Region;
            if (item != null)
                preferences.Region = item.Code;

            this.preferences.Save();
        }

        protected override bool GetModifiedImpl()
        {
            // With no selection the default region is used for the comparison, so the form counts
            // as unchanged only if the stored code is the default one.
            var region = (this.comboBoxRegions.SelectedItem as Region) ?? ArrowPreferences.DefaultRegion;

            // Null stored strings are compared as empty, so a never-saved user name matches an
            // empty text box.
            return !(this.textBoxUserName.Text.Equals(preferences.UserName ?? string.Empty)
                     && this.textBoxPassword.Text.Equals(preferences.Password ?? string.Empty)
                     && this.preferences.Region.Equals(region.Code));
        }

        protected override DXP.IOptionsFormDataManager CreateDataManager()
        {
            return new OptionsFormDataManagerSuppliersArrow(this.preferences, this.client);
        }

        private void FillRegions()
        {
            this.comboBoxRegions.Properties.Items.Clear();
            var list = this.preferences.GetAvailableRegions();
            comboBoxRegions.Properties.Items.AddRange(list);
            // GetAvailableRegions returns exactly one item, so index 0 is the default region.
            this.comboBoxRegions.SelectedIndex = 0;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelUserName = new LabelControl();
            this.labelDescription = new LabelControl();
            this.comboBoxRegions = new ComboBoxEdit();
            this.labelCountry = new LabelControl();
            this.labelPassword = new LabelControl();
            this.textBoxUserName = new TextEdit();
            this.textBoxPassword = new TextEdit();

            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRegions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelUserName
            // 
            this.labelUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUserName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelUserName.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelUserName.Location = new System.Drawing.Point(24, 58);
            this.labelUserName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(52, 13);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "User Name";


            // 
            // labelDescription
            // 
            this.labelDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelDescription.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelDescription.Location = new System.Drawing.Point(24, 32);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(224, 13);
            this.labelDescription.TabIndex = 6;
            this.labelDescription.Text = "Enter your MyArrow user name and password.";
            // 
            // comboBoxRegions
            // 
            this.comboBoxRegions.Location = new System.Drawing.Point(92, 128);
            this.comboBoxRegions.Name = "comboBoxRegions";
            this.comboBoxRegions.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxRegions.Properties.Appearance.Options.UseFont = true;
            this.comboBoxRegions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxRegions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxRegions.Size = new System.Drawing.Size(257, 20);
            this.comboBoxRegions.TabIndex = 8;
            // 
            // labelCountry
            // 
            this.labelCountry.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCountry.Location = new System.Drawing.Point(24, 107);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(325, 13);
            this.labelCountry.TabIndex = 9;
            this.labelCountry.Text = "Please select a country (or region) to get products available to you.";
            // 
            // labelPassword
            // 
            this.labelPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPassword.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPassword.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelPassword.Location = new System.Drawing.Point(24, 84);
            this.labelPassword.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(46, 13);
            this.labelPassword.TabIndex = 12;
            this.labelPassword.Text = "Password";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(93, 55);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(256, 20);
            this.textBoxUserName.TabIndex = 14;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(93, 81);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Properties.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(256, 20);
            this.textBoxPassword.TabIndex = 15;
            // 
            // ArrowOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Caption = "Arrow Options";
            this.ClientSize = new System.Drawing.Size(400, 233);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.comboBoxRegions);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelUserName);
            this.Name = "ArrowOptionsForm";
            this.Text = "ArrowOptionsForm";
            this.Controls.SetChildIndex(this.labelUserName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.comboBoxRegions, 0);
            this.Controls.SetChildIndex(this.labelCountry, 0);
            this.Controls.SetChildIndex(this.labelPassword, 0);
            this.Controls.SetChildIndex(this.textBoxUserName, 0);
            this.Controls.SetChildIndex(this.textBoxPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRegions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

       

        private LabelControl labelUserName;
        private LabelControl labelDescription;
        private ComboBoxEdit comboBoxRegions;
        private LabelControl labelCountry;
        private LabelControl labelPassword;
        private TextEdit textBoxUserName;
        private TextEdit textBoxPassword;
    }
}
