/*
 * Shows a device's live preview and full photos, reports link delay and device status, and turns
 * user actions (zoom, exposure, focus clicks, the shoot button) into MqttComm publish calls.
 * start() first applies any online parameters MqttComm has cached, then sizes the picture boxes
 * and starts a CameraSocket that is handed this control. The public entry points callFillImage,
 * showPhoneInfo and setLabelSts use Invoke, so their work on controls always runs on the UI
 * thread. The static size fields filled by online() are shared by all instances and read by
 * resetImageWH. requestTime (set by clicks) and imageTime (set when a photo arrives) drive the
 * success message and the once-a-second age display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Web;
using System.Net.NetworkInformation;

namespace camera
{
    public partial class DevControl : UserControl
    {

        /// <summary>
        /// These stay -1 until online() parses the device's reported sizes; resetImageWH divides
        /// one by the other to get the photo box's width.
        /// </summary>
        public static int PIC_WIDTH = -1;
        public static int PIC_HEIGHT = -1;
        public static int PREVIEW_WIDTH = -1;
        public static int PREVIEW_HEIGHT = -1;
        /// <summary>
        /// Set only when a message has lanMode exactly "true"; otherwise it keeps its earlier
        /// value, null at first.
        /// </summary>
        public static string lanIp = null;
        public static String CONSOLE_KEY = "YOUR_CONSOLE_KEY";

        private delegate void ReceiveMqttMessage(NameValueCollection nvc);
        /// <summary>
        /// Last decoded frame; once assigned to a picture box, that box's next replacement disposes
        /// it.
        /// </summary>
        private Bitmap receiveImage = null;
        /// <summary>
        /// Set by a click on the preview or on the shoot button; fillImageAction measures photo
        /// arrival time from it.
        /// </summary>
        public DateTime requestTime;
        /// <summary>
        /// DateTime.MinValue until the first photo arrives, which keeps timer1_Tick from showing
        /// anything.
        /// </summary>
        public DateTime imageTime;
        /// <summary>
        /// These delegate types let background callers hand work to the UI thread through Invoke.
        /// </summary>
        private delegate void fillImageDelegate(MemoryStream ms, double total, double upper, double down, PIC_TYPE pic_type);
        private delegate void setLabelStsDelegate(Label label, Color color, string text);
        private Color controlColor = Color.FromKnownColor(KnownColor.White);
        private Color SelectedColor = Color.FromKnownColor(KnownColor.Tomato);
        /// <summary>
        /// Click position on the preview as a fraction of the box size (0 to 1); a frame gets a
        /// focus square only when both are non-zero, so a click on the very top or left edge draws
        /// none.
        /// </summary>
        private float afXPercent = 0, afYPercent = 0;
        CameraSocket cameraSocket;
        /// <summary>
        /// Keeps a second connect() from starting while one is still awaiting.
        /// </summary>
        bool connecting = false;
        int picCount;
        int seq;
        /// <summary>
        /// Screen coordinates of the last press or drag step, shared by the photo and the button
        /// panel.
        /// </summary>
        Point mouseDownPoint;
        private bool isMove = false;
        /// <summary>
        /// True only while the left button is held down on the button panel.
        /// </summary>
        private bool isMoveTool = false;
        private ToolTip toolTip = new ToolTip();
        string picName;
        public DevControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Cached online parameters are applied before resetImageWH so the size fields are known
        /// when the photo box is sized.
        /// </summary>
        public void start()
        {
            if (MqttComm.onlineNvc != null)
            {
                this.online(MqttComm.onlineNvc);
            }
            // With the designer's 360x480 box the portrait test already matches, so this returns
            // at once; it resizes only if the box was landscape.
            resetImageWH(false);
            panelButtons.BringToFront();
            cameraSocket = new CameraSocket(this);
            cameraSocket.start();
        }

        public void stop()
        {
            // Does nothing if start() never ran.
            if (cameraSocket != null) cameraSocket.stop();
        }
        /// <summary>
        /// Returns early when the video box already has the asked orientation, so repeated frames
        /// of the same shape cost nothing. Otherwise the box becomes 480x360 or 360x480, and the
        /// photo box takes the full control height with a width from the picture ratio: PIC_WIDTH
        /// 3000 and PIC_HEIGHT 4000 in portrait give 0.75, so a height of 861 yields width 645.
        /// </summary>
        void resetImageWH(bool landscape)
        {
            if (landscape == (this.pictureBoxVideo.Width > this.pictureBoxVideo.Height))
            {
                return;
            }
            pictureBoxVideo.Width = landscape ? 480 : 360;
            pictureBoxVideo.Height = landscape ? 360 : 480;

            pictureBoxPhoto.Left = 0;
            pictureBoxPhoto.Top = 0;
            pictureBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
            pictureBoxPhoto.Height = this.Height;
            float wh = landscape ? (float)PIC_HEIGHT / PIC_WIDTH : (float)PIC_WIDTH / PIC_HEIGHT;
            pictureBoxPhoto.Width = (int)(pictureBoxPhoto.Height * wh);
            // Set back to Zoom so the picture scales into the newly sized box.
            pictureBoxPhoto.SizeMode = PictureBoxSizeMode.Zoom;
        }
        /// <summary>
        /// The finally clears the flag even when the connect throws, so a later call can try again.
        /// </summary>
        public async void connect()
        {
            if (connecting) return;
            connecting = true;

            try
            {
                await MqttComm.instance.connect();
            }
            finally
            {
                connecting = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread through callFillImage. Full preview frames go to the video box,
        /// with a focus square when a point was clicked; any other type goes to the photo box and
        /// updates the result and size labels. Any failure is printed and the frame is dropped.
        /// </summary>
        void fillImageAction(MemoryStream ms, double total, double upper, double down, PIC_TYPE pic_type)
        {
            try
            {
                long imageSize = ms.Length;
                // A Bitmap made by Image.FromStream keeps reading from ms while it lives, so the
                // stream has to stay open while the picture is shown.
                receiveImage = (Bitmap)Image.FromStream(ms);
                if (pic_type == PIC_TYPE.PREVIEW_FULL)
                {
                    bool landscape = receiveImage.Width > receiveImage.Height;
                    resetImageWH(landscape);

                    if (afXPercent != 0 && afYPercent != 0)
                    {
                        using (Graphics g = Graphics.FromImage(receiveImage))
                        using (Pen blue = new Pen(Color.Blue, 1))
                        using (Pen red = new Pen(Color.Red, 1))
                        {
                            // Inside this branch pic_type is PREVIEW_FULL, so radius is 35: on a
                            // 360x480 frame with fractions 0.5 and 0.25 the square is 70x70 at
                            // (145, 85). Math.Max clamps only the corner, not the size.
                            int radius = pic_type == PIC_TYPE.PHOTO ? 250 : 35;
                            g.DrawRectangle(blue, Math.Max(receiveImage.Width * afXPercent - radius, 0), Math.Max(receiveImage.Height * afYPercent - radius, 0), radius * 2, radius * 2);
                        }
                    }

                }
                // The frame it replaces is disposed as it leaves its box.
                if (pic_type == PIC_TYPE.PREVIEW_FULL)
                {
                    // A using over a null Image is allowed, so the first frame needs no special
                    // case.
                    using (pictureBoxVideo.Image) pictureBoxVideo.Image = receiveImage;
                }
                else
                {
                    using (pictureBoxPhoto.Image) pictureBoxPhoto.Image = receiveImage;
                    imageTime = DateTime.Now;
                    // Measured from requestTime, which a click on the preview or the shoot button sets.
                    labelWarn.Text = " 拍照成功(" + imageTime.Subtract(requestTime).TotalSeconds.ToString("f1") + "s)";
                    // Integer division: 250000 bytes shows as 244KB.
                    labelImageInfo.Text = receiveImage.Width.ToString() + "x" + receiveImage.Height.ToString() + "," + (imageSize / 1024) + "KB";
                }
                picCount++;
                // The total thresholds are the sums, 0.35 and 0.7, so a total of 0.5 shows as
                // 0.5(中) in orange.
                double[] uploadLimits = { 0.3, 0.6 }, downLimits = { 0.05, 0.10 };
                setSpeedLabel(labelTotal, total, uploadLimits[0] + downLimits[0], uploadLimits[1] + downLimits[1]);
                setSpeedLabel(labelUpload, upper, uploadLimits[0], uploadLimits[1]);
                setSpeedLabel(labelDown, down, downLimits[0], downLimits[1]);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Strict less-than: a value equal to level1 falls in the middle band and one equal to
        /// level2 in the worst band.
        /// </summary>
        private void setSpeedLabel(Label label, double val, double level1, double level2)
        {
            label.Text = val.ToString("f1") + "(" + ((val < level1) ? "优" : ((val < level2) ? "中" : "差")) + ")";
            label.ForeColor = val < level1 ? Color.Green : ((val < level2) ? Color.DarkOrange : Color.Red);
        }

        /// <summary>
        /// Invoke runs the update on the UI thread and waits until it has finished.
        /// </summary>
        public void setLabelSts(Label label, Color color, string text)
        {
            this.Invoke(new setLabelStsDelegate(setLabelStsAction), new object[3] { label, color, text });
        }

        void setLabelStsAction(Label label, Color color, string text)
        {
            label.Text = text;
            label.ForeColor = color;
        }

        public void showPhoneInfo(NameValueCollection nvc)
        {
            this.Invoke(new ReceiveMqttMessage(receiveMqttMessage), new object[1] { nvc });
        }

        /// <summary>
        /// The four size keys are parsed outside the try, so a missing or non-numeric one throws to
        /// the caller. Each WIDTH field takes the device's H value and each HEIGHT field its W
        /// value.
        /// </summary>
        public void online(NameValueCollection nvc)
        {
            DevControl.PIC_WIDTH = int.Parse(nvc.Get("imgH"));
            DevControl.PIC_HEIGHT = int.Parse(nvc.Get("imgW"));
            DevControl.PREVIEW_WIDTH = int.Parse(nvc.Get("preH"));
            DevControl.PREVIEW_HEIGHT = int.Parse(nvc.Get("preW"));

            try
            {
                String zooms = nvc.Get("zooms");
                if (zooms != null)
                {
                    string[] zArr = zooms.Split(',');
                    int current = int.Parse(nvc.Get("current"));

                    // The handler is detached while the list is refilled, so setting SelectedIndex
                    // does not publish the same zoom back to the device.
                    comboBoxZoom.SelectedIndexChanged -= comboBoxZoom_SelectedIndexChanged;
                    comboBoxZoom.Items.Clear();
                    comboBoxZoom.Items.AddRange(zArr);
                    comboBoxZoom.SelectedIndex = current;
                    comboBoxZoom.SelectedIndexChanged += comboBoxZoom_SelectedIndexChanged;
                }

                String exposures = nvc.Get("exposures");
                if (exposures != null)
                {
                    string[] eArr = exposures.Split(',');
                    int current = int.Parse(nvc.Get("exposureCurrent"));

                    // Same detach-and-refill as the zoom list, so the device's exposure index is
                    // not sent back.
                    comboBoxExposure.SelectedIndexChanged -= comboBoxExposure_SelectedIndexChanged;
                    comboBoxExposure.Items.Clear();
                    comboBoxExposure.Items.AddRange(eArr);

                    comboBoxExposure.SelectedIndex = current;
                    comboBoxExposure.SelectedIndexChanged += comboBoxExposure_SelectedIndexChanged;
                }
                String lanMode = nvc.Get("lanMode");

                if (lanMode != null && lanMode.Equals("true"))
                {
                    lanIp = nvc.Get("lanIp");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Picks the branch by comparing the type string with ReceiveType names. An id that fails
        /// to parse stays 0, which leaves the elapsed-seconds suffix off the focus messages.
        /// </summary>
        void receiveMqttMessage(NameValueCollection nvc)
        {
            String type = nvc.Get("type");
            string idStr = nvc.Get("id");
            long id = 0;
            if (idStr != null)
            {
                try
                {
                    id = long.Parse(idStr);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            if (type.Equals(ReceiveType.DEV_STS.ToString()))
            {
                labelBattery.Text = nvc.Get("battery");
                // Battery under 40 is shown in red; a non-numeric value throws out of this
                // handler.
                if (int.Parse(labelBattery.Text) < 40)
                {
                    labelBattery.ForeColor = Color.Red;
                }
                else
                {
                    labelBattery.ForeColor = Color.Black;
                }
                if (nvc.Get("cameraOpened").Equals("1"))
                {
                    labelCameraOpened.Text = "是";
                    labelCameraOpened.ForeColor = Color.Black;
                }
                else
                {
                    labelCameraOpened.Text = "否";
                    labelCameraOpened.ForeColor = Color.Red;
                }
                // Newer zoom and exposure lists from a status message replace the old ones the
                // same way online() does.
                String zooms = nvc.Get("zooms");
                if (zooms != null)
                {
                    string[] zArr = zooms.Split(',');
                    int current = int.Parse(nvc.Get("current"));

                    comboBoxZoom.SelectedIndexChanged -= comboBoxZoom_SelectedIndexChanged;
                    comboBoxZoom.Items.Clear();
                    comboBoxZoom.Items.AddRange(zArr);
                    comboBoxZoom.SelectedIndex = current;
                    comboBoxZoom.SelectedIndexChanged += comboBoxZoom_SelectedIndexChanged;
                }

                String exposures = nvc.Get("exposures");
                if (exposures != null)
                {
                    string[] eArr = exposures.Split(',');
                    int current = int.Parse(nvc.Get("exposureCurrent"));

                    comboBoxExposure.SelectedIndexChanged -= comboBoxExposure_SelectedIndexChanged;
                    comboBoxExposure.Items.Clear();
                    comboBoxExposure.Items.AddRange(eArr);

                    comboBoxExposure.SelectedIndex = current;
                    comboBoxExposure.SelectedIndexChanged += comboBoxExposure_SelectedIndexChanged;
                }
            }
            else if (type.Equals(ReceiveType.OFFLINE.ToString()))
            {
                Console.WriteLine("设备下线了");
                setLabelSts(labelCommSts, Color.Red, "设备离线");
            }
            else if (type.Equals(ReceiveType.ONLINE.ToString()))
            {
                this.online(nvc);
                setLabelSts(labelCommSts, Color.Green, "已连接");
            }
            else if (type.Equals(ReceiveType.AUTO_FOCUS_FAIL.ToString()))
            {
                string text = "定焦失败，请调整镜头、焦距、焦点";
                // The gap is divided by 1000 and shown with one decimal, so a difference of 1530
                // appends (1.5s).
                if (id != 0) text += "(" + ((Common.getTimeStamp() - id) / 1000.0).ToString("f1") + "s)";
                labelWarn.Text = text;
                labelWarn.ForeColor = Color.Red;
                // Set after the text so the AutoSize width is current; it keeps the label 30 px
                // from the right edge, e.g. width 1300 and label 200 give Left 1070.
                labelWarn.Left = this.Width - labelWarn.Width - 30;
            }
            else if (type.Equals(ReceiveType.AUTO_FOCUS_SUCCESS.ToString()))
            {
                string text = "定焦成功";
                if (id != 0) text += "(" + ((Common.getTimeStamp() - id) / 1000.0).ToString("f1") + "s)";
                labelWarn.Text = text;
                labelWarn.ForeColor = Color.Green;
                labelWarn.Left = this.Width - labelWarn.Width - 30;
            }
            else if (type.Equals(ReceiveType.TAKE_LIMITED.ToString()))
            {
                labelWarn.Text = nvc.Get("time") + " 未激活设备，限制拍照";
                labelWarn.ForeColor = Color.Red;
                labelWarn.Left = this.Width - labelWarn.Width - 30;
            }
        }
        public void callFillImage(MemoryStream ms, double total, double upper, double down, PIC_TYPE pic_type)
        {
            this.Invoke(new fillImageDelegate(fillImageAction), new object[5] { ms, total, upper, down, pic_type });
        }

        /// <summary>
        /// Records the screen point and marks a drag of the photo as started.
        /// </summary>
        void pictureBoxPhoto_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPoint.X = Cursor.Position.X;
                mouseDownPoint.Y = Cursor.Position.Y;
                isMove = true;
                pictureBoxPhoto.Focus();
            }
        }

        /// <summary>
        /// Screen coordinates are used so moving the panel does not shift the reference point under
        /// the cursor.
        /// </summary>
        private void panelButtons_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPoint.X = Cursor.Position.X;
                mouseDownPoint.Y = Cursor.Position.Y;
                isMoveTool = true;

            }
        }

        private void panelButtons_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMoveTool = false;
            }
        }

        /// <summary>
        /// Each step moves the panel by the change since the last step and then resets the origin:
        /// a press at (100,100) and a move to (110,95) shift it by +10, -5.
        /// </summary>
        private void panelButtons_MouseMove(object sender, MouseEventArgs e)
        {
            panelButtons.Focus();
            if (isMoveTool)
            {

                int offsetX = Cursor.Position.X - mouseDownPoint.X;
                int offsetY = Cursor.Position.Y - mouseDownPoint.Y;
                int x = panelButtons.Location.X + offsetX;
                int y = panelButtons.Location.Y + offsetY;

                panelButtons.Location = new Point(x, y);
                mouseDownPoint.X = Cursor.Position.X;
                mouseDownPoint.Y = Cursor.Position.Y;
            }
        }

        /// <summary>
        /// Ticks every 1000 ms and shows the age of the last photo as hh:mm:ss, red once it is over
        /// 5 seconds (00:00:07 is red); whole days are not shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (imageTime.Equals(DateTime.MinValue)) return;

            TimeSpan spent = DateTime.Now - imageTime;
            TimeSpan warn = new TimeSpan(0, 0, 5);

            labelImageTime.Text = string.Format(@"{0:hh\:mm\:ss}", spent);
            labelImageTime.ForeColor = spent.CompareTo(warn) > 0 ? Color.Red : Color.Black;
        }

        public void comboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            MqttComm.instance.publishZoom(comboBoxZoom.SelectedIndex);
        }

        /// <summary>
        /// The pictures folder is created even when there is no photo to save. Names have
        /// one-second resolution, so two saves in the same second write the same file, and
        /// File.Create overwrites it.
        /// </summary>
        private void buttonSavePicture_Click(object sender, EventArgs e)
        {
            try
            {
                String currDirName = Directory.GetCurrentDirectory(); //当前的目录
                string pictureFolder = currDirName + "\\pictures";
                if (!Directory.Exists(pictureFolder))
                {
                    Directory.CreateDirectory(pictureFolder);
                }
                if (pictureBoxPhoto.Image == null) return;

                DateTime now = DateTime.Now;
                picName = now.ToString("yyyyMMdd_HHmmss") + ".jpg";
                string file = pictureFolder + "\\" + picName;
                // Written through a FileStream: Mono hands a file name to the native GDI+, which
                // takes the backslashes as part of the name.
                using (FileStream stream = File.Create(file)) pictureBoxPhoto.Image.Save(stream, ImageFormat.Jpeg);
                labelSaveInfo.Text = "已保存:" + file;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        private void linkLabelHelp_Click(object sender, EventArgs e)
        {
            FormHelp formHelp = new FormHelp();
            formHelp.ShowDialog();
        }

        /// <summary>
        /// WinForms raises Click before DoubleClick, so a focus request with false is published
        /// before this one with true.
        /// </summary>
        private void pictureBoxVideo_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs me = (MouseEventArgs)e;
            afXPercent = (float)me.X / pictureBoxVideo.Width;
            afYPercent = (float)me.Y / pictureBoxVideo.Height;

            MqttComm.instance.publishAutoFocus(afXPercent, afYPercent, true);
        }

        /// <summary>
        /// Lays everything out from the right edge: at width 1300 the delay panel sits at Left 858,
        /// and the video box at Left 935, Top 39 (2 + 32 + 5).
        /// </summary>
        private void DevControl_Resize(object sender, EventArgs e)
        {
            panelPicTS.Top = 2;
            panelPicTS.Left = this.Width - panelPicTS.Width - 5;

            pictureBoxVideo.Left = this.Width - pictureBoxVideo.Width - 5;
            pictureBoxVideo.Top = panelPicTS.Top + panelPicTS.Height + 5;

            panelButtons.Left = this.Width - panelButtons.Width;
            panelButtons.Top = this.Height - panelButtons.Height;

            labelWarn.Top = pictureBoxVideo.Top + pictureBoxVideo.Height + 80;

            pictureBoxTakePhoto.Top = pictureBoxVideo.Top + pictureBoxVideo.Height + 5;
            pictureBoxTakePhoto.Left = pictureBoxVideo.Left + pictureBoxVideo.Width / 2;
        }

        /// <summary>
        /// With a saved file, Explorer opens with that file selected; otherwise the folder itself
        /// is opened.
        /// </summary>
        private void buttonOpenDir_Click(object sender, EventArgs e)
        {
            String currDirName = Directory.GetCurrentDirectory(); //当前的目录
            string pictureFolder = currDirName + "\\pictures";
            if (!Directory.Exists(pictureFolder))
            {
                Directory.CreateDirectory(pictureFolder);
            }
            if (picName != null)
            {
                System.Diagnostics.Process.Start("Explorer", "/select,\"" + pictureFolder + "\\" + picName + "\"");
            }
            else
            {
                System.Diagnostics.Process.Start(pictureFolder);  //打开指定路径
            }
        }

        private void pictureBoxVideo_SizeChanged(object sender, EventArgs e)
        {
            // When resetImageWH swaps the box orientation, the layout around it is recomputed.
            DevControl_Resize(null, null);
        }

        private void pictureBoxVideo_Click(object sender, EventArgs e)
        {
            MouseEventArgs me = (MouseEventArgs)e;
            afXPercent = (float)me.X / pictureBoxVideo.Width;
            afYPercent = (float)me.Y / pictureBoxVideo.Height;
            MqttComm.instance.publishAutoFocus(afXPercent, afYPercent, false);
            // Starts the clock that fillImageAction reads when the next photo arrives.
            requestTime = DateTime.Now;
        }

        private void pictureBoxTakePhoto_Click(object sender, EventArgs e)
        {
            MqttComm.instance.publishTakePhoto();
            requestTime = DateTime.Now;
            // Placeholder until a photo or a warning message replaces it.
            labelWarn.Text = "...";
        }

        private void comboBoxExposure_SelectedIndexChanged(object sender, EventArgs e)
        {
            MqttComm.instance.publishExposure(comboBoxExposure.SelectedIndex);
        }

        /// <summary>
        /// Shows the usage hint at the pointer's position in the box's client coordinates, and sets
        /// the tooltip delays again on each entry.
        /// </summary>
        private void pictureBoxVideo_MouseEnter(object sender, EventArgs e)
        {

            Control ctrl = (Control)sender;
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;

            Point p = Control.MousePosition;
            int x = ctrl.PointToClient(p).X; // PointToClient计算指定客户端区域中指定坐标所表示的点。
            int y = ctrl.PointToClient(p).Y; // PointToClient的参数也为Point类型。

            toolTip.Show(
               "单击对焦，双击对焦加拍照",
               ctrl, x, y);
        }

        private void pictureBoxVideo_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            toolTip.Hide(ctrl);
        }
    }
}
