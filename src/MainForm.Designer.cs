namespace camera
{
    partial class MainForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.devControl = new camera.DevControl();
            this.SuspendLayout();
            // 
            // devControl
            // 
            this.devControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.devControl.Location = new System.Drawing.Point(0, 0);
            this.devControl.Name = "devControl";
            this.devControl.Size = new System.Drawing.Size(1300, 861);
            this.devControl.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1300, 861);
            this.Controls.Add(this.devControl);
            this.Name = "MainForm";
            this.Text = "相机";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        public DevControl devControl;
    }
}
