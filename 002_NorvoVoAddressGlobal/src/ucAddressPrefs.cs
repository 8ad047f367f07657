/*
 * A settings panel with a checkbox for automatic address-label updates and two radio buttons for
 * choosing business or home address. It holds no logic, so the hosting code reads and sets the
 * public controls directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorvoVo.AddressGlobal
{
    public class ucAddressPrefs : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public ucAddressPrefs()
        {
            InitializeComponent();
        }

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
            this.ckbUpdateAddressLabelAutomatically = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbBusinessAddress = new System.Windows.Forms.RadioButton();
            this.rbHomeAddress = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.ckbUpdateAddressLabelAutomatically.AutoSize = true;
            this.ckbUpdateAddressLabelAutomatically.Location = new System.Drawing.Point(12, 10);
            this.ckbUpdateAddressLabelAutomatically.Name = "ckbUpdateAddressLabelAutomatically";
            this.ckbUpdateAddressLabelAutomatically.Size = new System.Drawing.Size(199, 17);
            this.ckbUpdateAddressLabelAutomatically.TabIndex = 0;
            this.ckbUpdateAddressLabelAutomatically.Text = "Update address label automatically";
            this.ckbUpdateAddressLabelAutomatically.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.rbHomeAddress);
            this.groupBox1.Controls.Add(this.rbBusinessAddress);
            this.groupBox1.Location = new System.Drawing.Point(12, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 58);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Use address for:";
            this.rbBusinessAddress.AutoSize = true;
            this.rbBusinessAddress.Location = new System.Drawing.Point(48, 22);
            this.rbBusinessAddress.Name = "rbBusinessAddress";
            this.rbBusinessAddress.Size = new System.Drawing.Size(108, 17);
            this.rbBusinessAddress.TabIndex = 0;
            this.rbBusinessAddress.TabStop = true;
            this.rbBusinessAddress.Text = "Business address";
            this.rbBusinessAddress.UseVisualStyleBackColor = true;
            this.rbHomeAddress.AutoSize = true;
            this.rbHomeAddress.Location = new System.Drawing.Point(193, 22);
            this.rbHomeAddress.Name = "rbHomeAddress";
            this.rbHomeAddress.Size = new System.Drawing.Size(94, 17);
            this.rbHomeAddress.TabIndex = 1;
            this.rbHomeAddress.TabStop = true;
            this.rbHomeAddress.Text = "Home address";
            this.rbHomeAddress.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ckbUpdateAddressLabelAutomatically);
            this.Name = "ucAddressPrefs";
            this.Size = new System.Drawing.Size(396, 123);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Windows Form Designer generated code
        #endregion
        public System.Windows.Forms.CheckBox ckbUpdateAddressLabelAutomatically;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Both radio buttons sit in the same group box, so checking one clears the other.
        /// </summary>
        public System.Windows.Forms.RadioButton rbBusinessAddress;
        public System.Windows.Forms.RadioButton rbHomeAddress;
    }
}
