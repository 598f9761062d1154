namespace camera
{
    partial class DevControl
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevControl));
            this.labelImageInfo = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelCommSts = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.comboBoxExposure = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonOpenDir = new System.Windows.Forms.Button();
            this.linkLabelHelp = new System.Windows.Forms.LinkLabel();
            this.labelSaveInfo = new System.Windows.Forms.Label();
            this.comboBoxZoom = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSavePicture = new System.Windows.Forms.Button();
            this.labelCameraOpened = new System.Windows.Forms.Label();
            this.labelBattery = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelVoltage = new System.Windows.Forms.Label();
            this.labelWarn = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelImageTime = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelUpload = new System.Windows.Forms.Label();
            this.labelDown = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panelPicTS = new System.Windows.Forms.Panel();
            this.pictureBoxTakePhoto = new System.Windows.Forms.PictureBox();
            this.pictureBoxVideo = new camera.MyPictureBox();
            this.pictureBoxPhoto = new camera.MyPictureBox();
            this.panelButtons.SuspendLayout();
            this.panelPicTS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTakePhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // labelImageInfo
            // 
            this.labelImageInfo.AutoSize = true;
            this.labelImageInfo.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImageInfo.Location = new System.Drawing.Point(282, 77);
            this.labelImageInfo.Name = "labelImageInfo";
            this.labelImageInfo.Size = new System.Drawing.Size(15, 15);
            this.labelImageInfo.TabIndex = 35;
            this.labelImageInfo.Text = "-";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(246, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 34;
            this.label4.Text = "图像：";
            // 
            // labelCommSts
            // 
            this.labelCommSts.AutoSize = true;
            this.labelCommSts.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCommSts.Location = new System.Drawing.Point(284, 16);
            this.labelCommSts.Name = "labelCommSts";
            this.labelCommSts.Size = new System.Drawing.Size(15, 14);
            this.labelCommSts.TabIndex = 33;
            this.labelCommSts.Text = "-";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(248, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 32;
            this.label2.Text = "状态：";
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.White;
            this.panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelButtons.Controls.Add(this.comboBoxExposure);
            this.panelButtons.Controls.Add(this.label8);
            this.panelButtons.Controls.Add(this.buttonOpenDir);
            this.panelButtons.Controls.Add(this.linkLabelHelp);
            this.panelButtons.Controls.Add(this.label4);
            this.panelButtons.Controls.Add(this.labelSaveInfo);
            this.panelButtons.Controls.Add(this.comboBoxZoom);
            this.panelButtons.Controls.Add(this.label2);
            this.panelButtons.Controls.Add(this.label1);
            this.panelButtons.Controls.Add(this.buttonSavePicture);
            this.panelButtons.Controls.Add(this.labelCommSts);
            this.panelButtons.Controls.Add(this.labelImageInfo);
            this.panelButtons.Controls.Add(this.labelCameraOpened);
            this.panelButtons.Controls.Add(this.labelBattery);
            this.panelButtons.Controls.Add(this.label7);
            this.panelButtons.Controls.Add(this.labelVoltage);
            this.panelButtons.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.panelButtons.Location = new System.Drawing.Point(849, 632);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(437, 159);
            this.panelButtons.TabIndex = 36;
            this.panelButtons.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelButtons_MouseDown);
            this.panelButtons.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelButtons_MouseMove);
            this.panelButtons.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelButtons_MouseUp);
            // 
            // comboBoxExposure
            // 
            this.comboBoxExposure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExposure.FormattingEnabled = true;
            this.comboBoxExposure.Location = new System.Drawing.Point(61, 37);
            this.comboBoxExposure.Name = "comboBoxExposure";
            this.comboBoxExposure.Size = new System.Drawing.Size(55, 20);
            this.comboBoxExposure.TabIndex = 52;
            this.comboBoxExposure.SelectedIndexChanged += new System.EventHandler(this.comboBoxExposure_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 51;
            this.label8.Text = "曝光：";
            // 
            // buttonOpenDir
            // 
            this.buttonOpenDir.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOpenDir.Location = new System.Drawing.Point(88, 64);
            this.buttonOpenDir.Name = "buttonOpenDir";
            this.buttonOpenDir.Size = new System.Drawing.Size(67, 37);
            this.buttonOpenDir.TabIndex = 50;
            this.buttonOpenDir.Text = "打开目录";
            this.buttonOpenDir.UseVisualStyleBackColor = true;
            this.buttonOpenDir.Click += new System.EventHandler(this.buttonOpenDir_Click);
            // 
            // linkLabelHelp
            // 
            this.linkLabelHelp.AutoSize = true;
            this.linkLabelHelp.Location = new System.Drawing.Point(359, 104);
            this.linkLabelHelp.Name = "linkLabelHelp";
            this.linkLabelHelp.Size = new System.Drawing.Size(53, 12);
            this.linkLabelHelp.TabIndex = 42;
            this.linkLabelHelp.TabStop = true;
            this.linkLabelHelp.Text = "使用说明";
            this.linkLabelHelp.Click += new System.EventHandler(this.linkLabelHelp_Click);
            // 
            // labelSaveInfo
            // 
            this.labelSaveInfo.AutoSize = true;
            this.labelSaveInfo.Location = new System.Drawing.Point(17, 107);
            this.labelSaveInfo.MaximumSize = new System.Drawing.Size(415, 0);
            this.labelSaveInfo.Name = "labelSaveInfo";
            this.labelSaveInfo.Size = new System.Drawing.Size(11, 12);
            this.labelSaveInfo.TabIndex = 49;
            this.labelSaveInfo.Text = ".";
            // 
            // comboBoxZoom
            // 
            this.comboBoxZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZoom.FormattingEnabled = true;
            this.comboBoxZoom.Location = new System.Drawing.Point(61, 12);
            this.comboBoxZoom.Name = "comboBoxZoom";
            this.comboBoxZoom.Size = new System.Drawing.Size(55, 20);
            this.comboBoxZoom.TabIndex = 41;
            this.comboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxZoom_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 40;
            this.label1.Text = "焦距：";
            // 
            // buttonSavePicture
            // 
            this.buttonSavePicture.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonSavePicture.Location = new System.Drawing.Point(15, 64);
            this.buttonSavePicture.Name = "buttonSavePicture";
            this.buttonSavePicture.Size = new System.Drawing.Size(67, 37);
            this.buttonSavePicture.TabIndex = 32;
            this.buttonSavePicture.Text = "保存图片";
            this.buttonSavePicture.UseVisualStyleBackColor = true;
            this.buttonSavePicture.Click += new System.EventHandler(this.buttonSavePicture_Click);
            // 
            // labelCameraOpened
            // 
            this.labelCameraOpened.AutoSize = true;
            this.labelCameraOpened.Location = new System.Drawing.Point(410, 16);
            this.labelCameraOpened.Name = "labelCameraOpened";
            this.labelCameraOpened.Size = new System.Drawing.Size(11, 12);
            this.labelCameraOpened.TabIndex = 38;
            this.labelCameraOpened.Text = "-";
            // 
            // labelBattery
            // 
            this.labelBattery.AutoSize = true;
            this.labelBattery.Location = new System.Drawing.Point(291, 47);
            this.labelBattery.Name = "labelBattery";
            this.labelBattery.Size = new System.Drawing.Size(11, 12);
            this.labelBattery.TabIndex = 34;
            this.labelBattery.Text = "-";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(347, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 37;
            this.label7.Text = "相机打开：";
            // 
            // labelVoltage
            // 
            this.labelVoltage.AutoSize = true;
            this.labelVoltage.Location = new System.Drawing.Point(246, 47);
            this.labelVoltage.Name = "labelVoltage";
            this.labelVoltage.Size = new System.Drawing.Size(47, 12);
            this.labelVoltage.TabIndex = 26;
            this.labelVoltage.Text = "电量%：";
            // 
            // labelWarn
            // 
            this.labelWarn.AutoSize = true;
            this.labelWarn.Font = new System.Drawing.Font("宋体", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelWarn.ForeColor = System.Drawing.Color.Red;
            this.labelWarn.Location = new System.Drawing.Point(1240, 504);
            this.labelWarn.Name = "labelWarn";
            this.labelWarn.Size = new System.Drawing.Size(28, 30);
            this.labelWarn.TabIndex = 39;
            this.labelWarn.Text = "-";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelImageTime
            // 
            this.labelImageTime.AutoSize = true;
            this.labelImageTime.BackColor = System.Drawing.Color.Transparent;
            this.labelImageTime.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImageTime.Location = new System.Drawing.Point(215, 452);
            this.labelImageTime.Name = "labelImageTime";
            this.labelImageTime.Size = new System.Drawing.Size(17, 18);
            this.labelImageTime.TabIndex = 29;
            this.labelImageTime.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(118, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 40;
            this.label3.Text = "采集(上行)：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(249, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 41;
            this.label5.Text = "观看(下行)延迟：";
            // 
            // labelUpload
            // 
            this.labelUpload.AutoSize = true;
            this.labelUpload.Location = new System.Drawing.Point(199, 9);
            this.labelUpload.Name = "labelUpload";
            this.labelUpload.Size = new System.Drawing.Size(11, 12);
            this.labelUpload.TabIndex = 42;
            this.labelUpload.Text = "-";
            // 
            // labelDown
            // 
            this.labelDown.AutoSize = true;
            this.labelDown.Location = new System.Drawing.Point(356, 9);
            this.labelDown.Name = "labelDown";
            this.labelDown.Size = new System.Drawing.Size(11, 12);
            this.labelDown.TabIndex = 43;
            this.labelDown.Text = "-";
            // 
            // labelTotal
            // 
            this.labelTotal.AutoSize = true;
            this.labelTotal.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTotal.Location = new System.Drawing.Point(71, 9);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(12, 12);
            this.labelTotal.TabIndex = 45;
            this.labelTotal.Text = "-";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 44;
            this.label9.Text = "总延迟：";
            // 
            // panelPicTS
            // 
            this.panelPicTS.Controls.Add(this.label3);
            this.panelPicTS.Controls.Add(this.labelTotal);
            this.panelPicTS.Controls.Add(this.label5);
            this.panelPicTS.Controls.Add(this.label9);
            this.panelPicTS.Controls.Add(this.labelUpload);
            this.panelPicTS.Controls.Add(this.labelDown);
            this.panelPicTS.Location = new System.Drawing.Point(849, 3);
            this.panelPicTS.Name = "panelPicTS";
            this.panelPicTS.Size = new System.Drawing.Size(437, 32);
            this.panelPicTS.TabIndex = 46;
            // 
            // pictureBoxTakePhoto
            // 
            this.pictureBoxTakePhoto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTakePhoto.BackgroundImage")));
            this.pictureBoxTakePhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTakePhoto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxTakePhoto.Location = new System.Drawing.Point(1120, 552);
            this.pictureBoxTakePhoto.Name = "pictureBoxTakePhoto";
            this.pictureBoxTakePhoto.Size = new System.Drawing.Size(64, 61);
            this.pictureBoxTakePhoto.TabIndex = 47;
            this.pictureBoxTakePhoto.TabStop = false;
            this.pictureBoxTakePhoto.Click += new System.EventHandler(this.pictureBoxTakePhoto_Click);
            // 
            // pictureBoxVideo
            // 
            this.pictureBoxVideo.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxVideo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxVideo.Location = new System.Drawing.Point(926, 54);
            this.pictureBoxVideo.Name = "pictureBoxVideo";
            this.pictureBoxVideo.Size = new System.Drawing.Size(360, 480);
            this.pictureBoxVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxVideo.TabIndex = 34;
            this.pictureBoxVideo.TabStop = false;
            this.pictureBoxVideo.SizeChanged += new System.EventHandler(this.pictureBoxVideo_SizeChanged);
            this.pictureBoxVideo.Click += new System.EventHandler(this.pictureBoxVideo_Click);
            this.pictureBoxVideo.DoubleClick += new System.EventHandler(this.pictureBoxVideo_DoubleClick);
            this.pictureBoxVideo.MouseEnter += new System.EventHandler(this.pictureBoxVideo_MouseEnter);
            this.pictureBoxVideo.MouseLeave += new System.EventHandler(this.pictureBoxVideo_MouseLeave);
            // 
            // pictureBoxPhoto
            // 
            this.pictureBoxPhoto.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPhoto.Location = new System.Drawing.Point(18, 13);
            this.pictureBoxPhoto.Name = "pictureBoxPhoto";
            this.pictureBoxPhoto.Size = new System.Drawing.Size(450, 600);
            this.pictureBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPhoto.TabIndex = 1;
            this.pictureBoxPhoto.TabStop = false;
            // 
            // DevControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pictureBoxTakePhoto);
            this.Controls.Add(this.panelPicTS);
            this.Controls.Add(this.labelImageTime);
            this.Controls.Add(this.labelWarn);
            this.Controls.Add(this.pictureBoxVideo);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.pictureBoxPhoto);
            this.Name = "DevControl";
            this.Size = new System.Drawing.Size(1300, 861);
            this.Resize += new System.EventHandler(this.DevControl_Resize);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelPicTS.ResumeLayout(false);
            this.panelPicTS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTakePhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public MyPictureBox pictureBoxPhoto;
        private System.Windows.Forms.Label labelImageInfo;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label labelCommSts;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label labelVoltage;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label labelBattery;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelCameraOpened;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonSavePicture;
        private System.Windows.Forms.Label labelSaveInfo;
        public MyPictureBox pictureBoxVideo;
        private System.Windows.Forms.LinkLabel linkLabelHelp;
        public System.Windows.Forms.Label labelImageTime;
        private System.Windows.Forms.Button buttonOpenDir;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelUpload;
        private System.Windows.Forms.Label labelDown;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panelPicTS;
        private System.Windows.Forms.PictureBox pictureBoxTakePhoto;
        public System.Windows.Forms.ComboBox comboBoxZoom;
        public System.Windows.Forms.ComboBox comboBoxExposure;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label labelWarn;
    }
}
