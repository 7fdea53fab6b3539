namespace BIMS_SceneControls
{
    partial class ManyScenceViewForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //关闭窗口时注销各方格的视角控制
                for (int i = 1; i <= 4; i++) StopViewScan(i);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel_Viewmanager = new System.Windows.Forms.TableLayoutPanel();
            this.svControler_ViewHARFS_1 = new BIMS_SceneControls.SVControler_ViewHARFS();
            this.svControler_ViewHARFS_2 = new BIMS_SceneControls.SVControler_ViewHARFS();
            this.svControler_ViewHARFS_3 = new BIMS_SceneControls.SVControler_ViewHARFS();
            this.svControler_ViewHARFS_4 = new BIMS_SceneControls.SVControler_ViewHARFS();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemOpenView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemViewClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel_Viewmanager.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Viewmanager
            // 
            this.tableLayoutPanel_Viewmanager.ColumnCount = 2;
            this.tableLayoutPanel_Viewmanager.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Viewmanager.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Viewmanager.Controls.Add(this.svControler_ViewHARFS_1, 0, 0);
            this.tableLayoutPanel_Viewmanager.Controls.Add(this.svControler_ViewHARFS_2, 1, 0);
            this.tableLayoutPanel_Viewmanager.Controls.Add(this.svControler_ViewHARFS_3, 0, 1);
            this.tableLayoutPanel_Viewmanager.Controls.Add(this.svControler_ViewHARFS_4, 1, 1);
            this.tableLayoutPanel_Viewmanager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Viewmanager.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Viewmanager.Name = "tableLayoutPanel_Viewmanager";
            this.tableLayoutPanel_Viewmanager.RowCount = 2;
            this.tableLayoutPanel_Viewmanager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Viewmanager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Viewmanager.Size = new System.Drawing.Size(1269, 769);
            this.tableLayoutPanel_Viewmanager.TabIndex = 0;
            // 
            // svControler_ViewHARFS_1
            // 
            this.svControler_ViewHARFS_1.BackColor = System.Drawing.Color.Black;
            this.svControler_ViewHARFS_1.bAlarmViewEnable = false;
            this.svControler_ViewHARFS_1.bAnalyzeViewEnable = true;
            this.svControler_ViewHARFS_1.bEnabledFullScreen = true;
            this.svControler_ViewHARFS_1.bEnabledShortcutKey = true;
            this.svControler_ViewHARFS_1.bRuleViewEnable = true;
            this.svControler_ViewHARFS_1.bSVConfigViewEnable = false;
            this.svControler_ViewHARFS_1.bViewEnable = false;
            this.svControler_ViewHARFS_1.ContextMenuStrip = this.contextMenu;
            this.svControler_ViewHARFS_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svControler_ViewHARFS_1.ForeColor = System.Drawing.Color.White;
            this.svControler_ViewHARFS_1.Location = new System.Drawing.Point(3, 3);
            this.svControler_ViewHARFS_1.mVideoInterval = 40;
            this.svControler_ViewHARFS_1.Name = "svControler_ViewHARFS_1";
            this.svControler_ViewHARFS_1.SetEmployee = null;
            this.svControler_ViewHARFS_1.SetHARFSAssessment = null;
            this.svControler_ViewHARFS_1.SetManualModeCallback = null;
            this.svControler_ViewHARFS_1.SetSmileScore = null;
            this.svControler_ViewHARFS_1.Size = new System.Drawing.Size(628, 378);
            this.svControler_ViewHARFS_1.StopViewCallback = null;
            this.svControler_ViewHARFS_1.TabIndex = 0;
            this.svControler_ViewHARFS_1.Text = "视角1";
            this.svControler_ViewHARFS_1.VideoCaptureCallback = null;
            this.svControler_ViewHARFS_1.VideoContinuousCaptureCallback = null;
            this.svControler_ViewHARFS_1.VideoRecordCallback = null;
            // 
            // svControler_ViewHARFS_2
            // 
            this.svControler_ViewHARFS_2.BackColor = System.Drawing.Color.Black;
            this.svControler_ViewHARFS_2.bAlarmViewEnable = false;
            this.svControler_ViewHARFS_2.bAnalyzeViewEnable = true;
            this.svControler_ViewHARFS_2.bEnabledFullScreen = true;
            this.svControler_ViewHARFS_2.bEnabledShortcutKey = true;
            this.svControler_ViewHARFS_2.bRuleViewEnable = true;
            this.svControler_ViewHARFS_2.bSVConfigViewEnable = false;
            this.svControler_ViewHARFS_2.bViewEnable = false;
            this.svControler_ViewHARFS_2.ContextMenuStrip = this.contextMenu;
            this.svControler_ViewHARFS_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svControler_ViewHARFS_2.ForeColor = System.Drawing.Color.White;
            this.svControler_ViewHARFS_2.Location = new System.Drawing.Point(637, 3);
            this.svControler_ViewHARFS_2.mVideoInterval = 40;
            this.svControler_ViewHARFS_2.Name = "svControler_ViewHARFS_2";
            this.svControler_ViewHARFS_2.SetEmployee = null;
            this.svControler_ViewHARFS_2.SetHARFSAssessment = null;
            this.svControler_ViewHARFS_2.SetManualModeCallback = null;
            this.svControler_ViewHARFS_2.SetSmileScore = null;
            this.svControler_ViewHARFS_2.Size = new System.Drawing.Size(629, 378);
            this.svControler_ViewHARFS_2.StopViewCallback = null;
            this.svControler_ViewHARFS_2.TabIndex = 1;
            this.svControler_ViewHARFS_2.Text = "视角2";
            this.svControler_ViewHARFS_2.VideoCaptureCallback = null;
            this.svControler_ViewHARFS_2.VideoContinuousCaptureCallback = null;
            this.svControler_ViewHARFS_2.VideoRecordCallback = null;
            // 
            // svControler_ViewHARFS_3
            // 
            this.svControler_ViewHARFS_3.BackColor = System.Drawing.Color.Black;
            this.svControler_ViewHARFS_3.bAlarmViewEnable = false;
            this.svControler_ViewHARFS_3.bAnalyzeViewEnable = true;
            this.svControler_ViewHARFS_3.bEnabledFullScreen = true;
            this.svControler_ViewHARFS_3.bEnabledShortcutKey = true;
            this.svControler_ViewHARFS_3.bRuleViewEnable = true;
            this.svControler_ViewHARFS_3.bSVConfigViewEnable = false;
            this.svControler_ViewHARFS_3.bViewEnable = false;
            this.svControler_ViewHARFS_3.ContextMenuStrip = this.contextMenu;
            this.svControler_ViewHARFS_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svControler_ViewHARFS_3.ForeColor = System.Drawing.Color.White;
            this.svControler_ViewHARFS_3.Location = new System.Drawing.Point(3, 387);
            this.svControler_ViewHARFS_3.mVideoInterval = 40;
            this.svControler_ViewHARFS_3.Name = "svControler_ViewHARFS_3";
            this.svControler_ViewHARFS_3.SetEmployee = null;
            this.svControler_ViewHARFS_3.SetHARFSAssessment = null;
            this.svControler_ViewHARFS_3.SetManualModeCallback = null;
            this.svControler_ViewHARFS_3.SetSmileScore = null;
            this.svControler_ViewHARFS_3.Size = new System.Drawing.Size(628, 379);
            this.svControler_ViewHARFS_3.StopViewCallback = null;
            this.svControler_ViewHARFS_3.TabIndex = 2;
            this.svControler_ViewHARFS_3.Text = "视角3";
            this.svControler_ViewHARFS_3.VideoCaptureCallback = null;
            this.svControler_ViewHARFS_3.VideoContinuousCaptureCallback = null;
            this.svControler_ViewHARFS_3.VideoRecordCallback = null;
            // 
            // svControler_ViewHARFS_4
            // 
            this.svControler_ViewHARFS_4.BackColor = System.Drawing.Color.Black;
            this.svControler_ViewHARFS_4.bAlarmViewEnable = false;
            this.svControler_ViewHARFS_4.bAnalyzeViewEnable = true;
            this.svControler_ViewHARFS_4.bEnabledFullScreen = true;
            this.svControler_ViewHARFS_4.bEnabledShortcutKey = true;
            this.svControler_ViewHARFS_4.bRuleViewEnable = true;
            this.svControler_ViewHARFS_4.bSVConfigViewEnable = false;
            this.svControler_ViewHARFS_4.bViewEnable = false;
            this.svControler_ViewHARFS_4.ContextMenuStrip = this.contextMenu;
            this.svControler_ViewHARFS_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svControler_ViewHARFS_4.ForeColor = System.Drawing.Color.White;
            this.svControler_ViewHARFS_4.Location = new System.Drawing.Point(637, 387);
            this.svControler_ViewHARFS_4.mVideoInterval = 40;
            this.svControler_ViewHARFS_4.Name = "svControler_ViewHARFS_4";
            this.svControler_ViewHARFS_4.SetEmployee = null;
            this.svControler_ViewHARFS_4.SetHARFSAssessment = null;
            this.svControler_ViewHARFS_4.SetManualModeCallback = null;
            this.svControler_ViewHARFS_4.SetSmileScore = null;
            this.svControler_ViewHARFS_4.Size = new System.Drawing.Size(629, 379);
            this.svControler_ViewHARFS_4.StopViewCallback = null;
            this.svControler_ViewHARFS_4.TabIndex = 3;
            this.svControler_ViewHARFS_4.Text = "视角4";
            this.svControler_ViewHARFS_4.VideoCaptureCallback = null;
            this.svControler_ViewHARFS_4.VideoContinuousCaptureCallback = null;
            this.svControler_ViewHARFS_4.VideoRecordCallback = null;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOpenView,
            this.ToolStripMenuItemViewClose});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(125, 48);
            // 
            // ToolStripMenuItemOpenView
            // 
            this.ToolStripMenuItemOpenView.Name = "ToolStripMenuItemOpenView";
            this.ToolStripMenuItemOpenView.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemOpenView.Text = "视角预览";
            this.ToolStripMenuItemOpenView.Click += new System.EventHandler(this.ToolStripMenuItemOpenView_Click);
            // 
            // ToolStripMenuItemViewClose
            // 
            this.ToolStripMenuItemViewClose.Name = "ToolStripMenuItemViewClose";
            this.ToolStripMenuItemViewClose.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemViewClose.Text = "关闭预览";
            this.ToolStripMenuItemViewClose.Click += new System.EventHandler(this.ToolStripMenuItemViewClose_Click);
            // 
            // ManyScenceViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1269, 769);
            this.Controls.Add(this.tableLayoutPanel_Viewmanager);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ManyScenceViewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "多视角同步预览";
            this.tableLayoutPanel_Viewmanager.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Viewmanager;
        private SVControler_ViewHARFS svControler_ViewHARFS_1;
        private SVControler_ViewHARFS svControler_ViewHARFS_2;
        private SVControler_ViewHARFS svControler_ViewHARFS_3;
        private SVControler_ViewHARFS svControler_ViewHARFS_4;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenView;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemViewClose;
    }
}
