namespace DataExport
{
    partial class frmTxtSymbol
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbComma = new System.Windows.Forms.RadioButton();
            this.rbTab = new System.Windows.Forms.RadioButton();
            this.rbSemicolon = new System.Windows.Forms.RadioButton();
            this.rbVertical = new System.Windows.Forms.RadioButton();
            this.rbOther = new System.Windows.Forms.RadioButton();
            this.txtOther = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbComma);
            this.groupBox1.Controls.Add(this.rbTab);
            this.groupBox1.Controls.Add(this.rbSemicolon);
            this.groupBox1.Controls.Add(this.rbVertical);
            this.groupBox1.Controls.Add(this.rbOther);
            this.groupBox1.Controls.Add(this.txtOther);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(226, 150);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "分隔符";
            // 
            // rbComma
            // 
            this.rbComma.AutoSize = true;
            this.rbComma.Checked = true;
            this.rbComma.Location = new System.Drawing.Point(15, 22);
            this.rbComma.Name = "rbComma";
            this.rbComma.Size = new System.Drawing.Size(71, 16);
            this.rbComma.TabIndex = 0;
            this.rbComma.TabStop = true;
            this.rbComma.Text = "逗号 ( , )";
            this.rbComma.UseVisualStyleBackColor = true;
            // 
            // rbTab
            // 
            this.rbTab.AutoSize = true;
            this.rbTab.Location = new System.Drawing.Point(15, 46);
            this.rbTab.Name = "rbTab";
            this.rbTab.Size = new System.Drawing.Size(59, 16);
            this.rbTab.TabIndex = 1;
            this.rbTab.Text = "制表符";
            this.rbTab.UseVisualStyleBackColor = true;
            // 
            // rbSemicolon
            // 
            this.rbSemicolon.AutoSize = true;
            this.rbSemicolon.Location = new System.Drawing.Point(15, 70);
            this.rbSemicolon.Name = "rbSemicolon";
            this.rbSemicolon.Size = new System.Drawing.Size(71, 16);
            this.rbSemicolon.TabIndex = 2;
            this.rbSemicolon.Text = "分号 ( ; )";
            this.rbSemicolon.UseVisualStyleBackColor = true;
            // 
            // rbVertical
            // 
            this.rbVertical.AutoSize = true;
            this.rbVertical.Location = new System.Drawing.Point(15, 94);
            this.rbVertical.Name = "rbVertical";
            this.rbVertical.Size = new System.Drawing.Size(71, 16);
            this.rbVertical.TabIndex = 3;
            this.rbVertical.Text = "竖线 ( | )";
            this.rbVertical.UseVisualStyleBackColor = true;
            // 
            // rbOther
            // 
            this.rbOther.AutoSize = true;
            this.rbOther.Location = new System.Drawing.Point(15, 118);
            this.rbOther.Name = "rbOther";
            this.rbOther.Size = new System.Drawing.Size(47, 16);
            this.rbOther.TabIndex = 4;
            this.rbOther.Text = "其他";
            this.rbOther.UseVisualStyleBackColor = true;
            this.rbOther.CheckedChanged += new System.EventHandler(this.rbOther_CheckedChanged);
            // 
            // txtOther
            // 
            this.txtOther.Enabled = false;
            this.txtOther.Location = new System.Drawing.Point(75, 116);
            this.txtOther.MaxLength = 1;
            this.txtOther.Name = "txtOther";
            this.txtOther.Size = new System.Drawing.Size(40, 21);
            this.txtOther.TabIndex = 5;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(82, 172);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "确定";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(163, 172);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "取消";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // frmTxtSymbol
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(250, 207);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTxtSymbol";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "文本分隔符";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbComma;
        private System.Windows.Forms.RadioButton rbTab;
        private System.Windows.Forms.RadioButton rbSemicolon;
        private System.Windows.Forms.RadioButton rbVertical;
        private System.Windows.Forms.RadioButton rbOther;
        private System.Windows.Forms.TextBox txtOther;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
    }
}
