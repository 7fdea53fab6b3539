namespace BIMS_SceneControls.RuleParamControls
{
    partial class RuleParamCTL_HARFS
    {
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
            this.label3 = new System.Windows.Forms.Label();
            this.txBox_smileParam = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "微笑置信度:";
            // 
            // txBox_smileParam
            // 
            this.txBox_smileParam.Location = new System.Drawing.Point(74, 9);
            this.txBox_smileParam.Name = "txBox_smileParam";
            this.txBox_smileParam.Size = new System.Drawing.Size(87, 21);
            this.txBox_smileParam.TabIndex = 16;
            this.txBox_smileParam.Text = "40";
            // 
            // RuleParamCTL_HARFS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txBox_smileParam);
            this.Name = "RuleParamCTL_HARFS";
            this.Size = new System.Drawing.Size(168, 126);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txBox_smileParam;
    }
}
