using System.Windows.Forms;
namespace XenAdmin.SettingsPanels
{
    partial class HAEditPage
    {
        private System.ComponentModel.IContainer components;
        private CheckBox HAEnabledCheckBox;
        private GroupBox groupBox1;
        private CheckBox AllowOvercommittingCheckBox;
        private NumericUpDown ToleratedFailures;
        private Label label1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HAEditPage));
            this.HAEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AllowOvercommittingCheckBox = new System.Windows.Forms.CheckBox();
            this.ToleratedFailures = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToleratedFailures)).BeginInit();
            this.SuspendLayout();
            // 
            // HAEnabledCheckBox
            // 
            resources.ApplyResources(this.HAEnabledCheckBox, "HAEnabledCheckBox");
            this.HAEnabledCheckBox.Checked = true;
            this.HAEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HAEnabledCheckBox.Name = "HAEnabledCheckBox";
            this.HAEnabledCheckBox.UseVisualStyleBackColor = true;
            this.HAEnabledCheckBox.CheckedChanged += new System.EventHandler(this.HAEnabledCheckBox_CheckedChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.AllowOvercommittingCheckBox);
            this.groupBox1.Controls.Add(this.ToleratedFailures);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // AllowOvercommittingCheckBox
            // 
            resources.ApplyResources(this.AllowOvercommittingCheckBox, "AllowOvercommittingCheckBox");
            this.AllowOvercommittingCheckBox.Name = "AllowOvercommittingCheckBox";
            this.AllowOvercommittingCheckBox.UseVisualStyleBackColor = true;
            // 
            // ToleratedFailures
            // 
            resources.ApplyResources(this.ToleratedFailures, "ToleratedFailures");
            this.ToleratedFailures.Name = "ToleratedFailures";
            this.ToleratedFailures.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // HAEditPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.HAEnabledCheckBox);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.Name = "HAEditPage";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToleratedFailures)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
