namespace BIMS_SceneControls.RuleParamControls
{
    partial class RuleParamCTL_ItemsPlaced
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
            this.txtBox_EmployeeIdParam = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBox_EmployeeNameParam = new System.Windows.Forms.TextBox();
            this.btnAddRuleEmployeeInfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "员工工号:";
            // 
            // txtBox_EmployeeIdParam
            // 
            this.txtBox_EmployeeIdParam.Enabled = false;
            this.txtBox_EmployeeIdParam.Location = new System.Drawing.Point(74, 35);
            this.txtBox_EmployeeIdParam.Name = "txtBox_EmployeeIdParam";
            this.txtBox_EmployeeIdParam.Size = new System.Drawing.Size(87, 21);
            this.txtBox_EmployeeIdParam.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "员工姓名:";
            // 
            // txtBox_EmployeeNameParam
            // 
            this.txtBox_EmployeeNameParam.Enabled = false;
            this.txtBox_EmployeeNameParam.Location = new System.Drawing.Point(74, 61);
            this.txtBox_EmployeeNameParam.Name = "txtBox_EmployeeNameParam";
            this.txtBox_EmployeeNameParam.Size = new System.Drawing.Size(87, 21);
            this.txtBox_EmployeeNameParam.TabIndex = 18;
            // 
            // btnAddRuleEmployeeInfo
            // 
            this.btnAddRuleEmployeeInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddRuleEmployeeInfo.Location = new System.Drawing.Point(3, 5);
            this.btnAddRuleEmployeeInfo.Name = "btnAddRuleEmployeeInfo";
            this.btnAddRuleEmployeeInfo.Size = new System.Drawing.Size(73, 24);
            this.btnAddRuleEmployeeInfo.TabIndex = 19;
            this.btnAddRuleEmployeeInfo.Text = "添加员工";
            this.btnAddRuleEmployeeInfo.UseVisualStyleBackColor = true;
            this.btnAddRuleEmployeeInfo.Click += new System.EventHandler(this.btnAddRuleEmployeeInfo_Click);
            // 
            // RuleParamCTL_ItemsPlaced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.btnAddRuleEmployeeInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBox_EmployeeNameParam);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBox_EmployeeIdParam);
            this.Name = "RuleParamCTL_ItemsPlaced";
            this.Size = new System.Drawing.Size(168, 126);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBox_EmployeeIdParam;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBox_EmployeeNameParam;
        private System.Windows.Forms.Button btnAddRuleEmployeeInfo;
    }
}
