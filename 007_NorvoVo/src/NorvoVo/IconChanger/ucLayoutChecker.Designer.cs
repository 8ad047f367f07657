namespace NorvoVo.IconChanger
{
    partial class ucLayoutChecker
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labCmpSource ;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label lblOpportunity;
        private System.Windows.Forms.Label lblGroup;
       
        public System.Windows.Forms.CheckBox ckbGroup;
        public System.Windows.Forms.CheckBox ckbCompany;
        public System.Windows.Forms.CheckBox ckbOpportunity;
        public System.Windows.Forms.CheckBox ckbContact;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.labCmpSource = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.lblOpportunity = new System.Windows.Forms.Label();
            this.ckbGroup = new System.Windows.Forms.CheckBox();
            this.ckbCompany = new System.Windows.Forms.CheckBox();
            this.ckbOpportunity = new System.Windows.Forms.CheckBox();
            this.ckbContact = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labCmpSource
            // 
            this.labCmpSource.AutoSize = true;
            this.labCmpSource.Font = new System.Drawing.Font(((string)(GetString(1296))), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCmpSource.Location = new System.Drawing.Point(11, 11);
            this.labCmpSource.Name = ((string)(GetString(1340)));
            this.labCmpSource.Size = new System.Drawing.Size(62, 15);
            this.labCmpSource.TabIndex = 2;
            this.labCmpSource.Text = ((string)(GetString(1356)));
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Font = new System.Drawing.Font(((string)(GetString(1296))), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroup.Location = new System.Drawing.Point(11, 54);
            this.lblGroup.Name = ((string)(GetString(1396)));
            this.lblGroup.Size = new System.Drawing.Size(53, 15);
            this.lblGroup.TabIndex = 2;
            this.lblGroup.Text = ((string)(GetString(1412)));
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Font = new System.Drawing.Font(((string)(GetString(1296))), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContact.Location = new System.Drawing.Point(11, 97);
            this.lblContact.Name = ((string)(GetString(1452)));
            this.lblContact.Size = new System.Drawing.Size(79, 15);
            this.lblContact.TabIndex = 2;
            this.lblContact.Text = ((string)(GetString(1468)));
            // 
            // lblOpportunity
            // 
            this.lblOpportunity.AutoSize = true;
            this.lblOpportunity.Font = new System.Drawing.Font(((string)(GetString(1296))), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpportunity.Location = new System.Drawing.Point(11, 141);
            this.lblOpportunity.Name = ((string)(GetString(1522)));
            this.lblOpportunity.Size = new System.Drawing.Size(80, 15);
            this.lblOpportunity.TabIndex = 2;
            this.lblOpportunity.Text = ((string)(GetString(1538)));
            // 
            // ckbGroup
            // 
            this.ckbGroup.AutoSize = true;
            this.ckbGroup.Location = new System.Drawing.Point(14, 72);
            this.ckbGroup.Name = ((string)(GetString(1376)));
            this.ckbGroup.Size = new System.Drawing.Size(253, 17);
            this.ckbGroup.TabIndex = 1;
            this.ckbGroup.Text = ((string)(GetString(1190)));
            this.ckbGroup.UseVisualStyleBackColor = true;
            // 
            // ckbCompany
            // 
            this.ckbCompany.AutoSize = true;
            this.ckbCompany.Location = new System.Drawing.Point(14, 115);
            this.ckbCompany.Name = ((string)(GetString(1428)));
            this.ckbCompany.Size = new System.Drawing.Size(253, 17);
            this.ckbCompany.TabIndex = 2;
            this.ckbCompany.Text = ((string)(GetString(1190)));
            this.ckbCompany.UseVisualStyleBackColor = true;
            // 
            // ckbOpportunity
            // 
            this.ckbOpportunity.AutoSize = true;
            this.ckbOpportunity.Location = new System.Drawing.Point(14, 159);
            this.ckbOpportunity.Name = ((string)(GetString(1490)));
            this.ckbOpportunity.Size = new System.Drawing.Size(253, 17);
            this.ckbOpportunity.TabIndex = 3;
            this.ckbOpportunity.Text = ((string)(GetString(1190)));
            this.ckbOpportunity.UseVisualStyleBackColor = true;
            // 
            // ckbContact
            // 
            this.ckbContact.AutoSize = true;
            this.ckbContact.Location = new System.Drawing.Point(14, 29);
            this.ckbContact.Name = ((string)(GetString(1166)));
            this.ckbContact.Size = new System.Drawing.Size(253, 17);
            this.ckbContact.TabIndex = 0;
            this.ckbContact.Text = ((string)(GetString(1190)));
            this.ckbContact.UseVisualStyleBackColor = true;
            // 
            // ucLayoutChecker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblOpportunity);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.labCmpSource);
            this.Controls.Add(this.ckbOpportunity);
            this.Controls.Add(this.ckbCompany);
            this.Controls.Add(this.ckbGroup);
            this.Controls.Add(this.ckbContact);
            this.Name = ((string)(GetString(1564)));
            this.Size = new System.Drawing.Size(477, 208);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
