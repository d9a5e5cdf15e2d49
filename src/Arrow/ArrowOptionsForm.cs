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
            var item = comboBoxRegions.SelectedItem as Region;
            if (item != null)
                preferences.Region = item.Code;

            this.preferences.Save();
        }

        protected override bool GetModifiedImpl()
        {
            var region = (this.comboBoxRegions.SelectedItem as Region) ?? ArrowPreferences.DefaultRegion;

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
            this.labelAPIKey = new LabelControl();
            this.labelAPIKeyDesc = new LabelControl();
            this.comboBoxRegions = new ComboBoxEdit();
            this.labelCountry = new LabelControl();
            this.label1 = new LabelControl();
            this.textBoxUserName = new TextEdit();
            this.textBoxPassword = new TextEdit();

            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRegions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAPIKey
            // 
            this.labelAPIKey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAPIKey.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAPIKey.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelAPIKey.Location = new System.Drawing.Point(24, 58);
            this.labelAPIKey.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelAPIKey.Name = "labelAPIKey";
            this.labelAPIKey.Size = new System.Drawing.Size(52, 13);
            this.labelAPIKey.TabIndex = 3;
            this.labelAPIKey.Text = "User Name";


            // 
            // labelAPIKeyDesc
            // 
            this.labelAPIKeyDesc.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAPIKeyDesc.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelAPIKeyDesc.Location = new System.Drawing.Point(24, 32);
            this.labelAPIKeyDesc.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelAPIKeyDesc.Name = "labelAPIKeyDesc";
            this.labelAPIKeyDesc.Size = new System.Drawing.Size(224, 13);
            this.labelAPIKeyDesc.TabIndex = 6;
            this.labelAPIKeyDesc.Text = "Enter your MyArrow user name and password.";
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
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Appearance.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(24, 84);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Password";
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
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.comboBoxRegions);
            this.Controls.Add(this.labelAPIKeyDesc);
            this.Controls.Add(this.labelAPIKey);
            this.Name = "ArrowOptionsForm";
            this.Text = "ArrowOptionsForm";
            this.Controls.SetChildIndex(this.labelAPIKey, 0);
            this.Controls.SetChildIndex(this.labelAPIKeyDesc, 0);
            this.Controls.SetChildIndex(this.comboBoxRegions, 0);
            this.Controls.SetChildIndex(this.labelCountry, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.textBoxUserName, 0);
            this.Controls.SetChildIndex(this.textBoxPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRegions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

       

        private LabelControl labelAPIKey;
        private LabelControl labelAPIKeyDesc;
        private ComboBoxEdit comboBoxRegions;
        private LabelControl labelCountry;
        private LabelControl label1;
        private TextEdit textBoxUserName;
        private TextEdit textBoxPassword;
    }
}
