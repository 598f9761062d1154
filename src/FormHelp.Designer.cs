namespace camera
{
    partial class FormHelp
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
            this.labelHelp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelHelp
            // 
            this.labelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHelp.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelHelp.Location = new System.Drawing.Point(0, 0);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Padding = new System.Windows.Forms.Padding(12);
            this.labelHelp.Size = new System.Drawing.Size(480, 300);
            this.labelHelp.TabIndex = 0;
            this.labelHelp.Text = "1. 单击右侧预览画面：在该处对焦。\r\n" +
                "2. 双击预览画面：对焦后拍照。\r\n" +
                "3. 点击预览下方的拍照按钮：拍照，照片显示在左侧。\r\n" +
                "4. 焦距、曝光：从列表中选择，手机随即切换。\r\n" +
                "5. 保存图片：把左侧照片保存到 pictures 目录。\r\n" +
                "6. 打开目录：打开 pictures 目录并选中最后保存的图片。\r\n" +
                "7. 按住按钮面板的空白处可拖动面板。";
            // 
            // FormHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 300);
            this.Controls.Add(this.labelHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "使用说明";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelHelp;
    }
}
