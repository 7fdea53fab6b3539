namespace BIMS_SceneControls
{
    partial class SVControler_ViewBase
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_videoDisplay = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer_videoDisplay
            // 
            this.timer_videoDisplay.Interval = 40;
            this.timer_videoDisplay.Tick += new System.EventHandler(this.timer_videoDisplay_Tick);
            // 
            // SVControler_ViewBase
            // 
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer_videoDisplay;
    }
}
