/*
 * Drives the whole program end to end. App is one fixture shared by every test of DevControlTests:
 * it listens for the image socket, plays the phone over MQTT with a retained ONLINE, runs MainForm
 * on its own STA thread and keeps the accepted image stream. Tests publish status payloads, write
 * frames (a JSON FrameHeader line, then the JPEG bytes) and read what the phone receives from the
 * commands queue. Control access goes through ui(), which marshals to the form's thread, and
 * waiting goes through until(). Because the fixture is shared, each test starts from whatever
 * state the previous one left.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using camera;
using Mqtt;
using Newtonsoft.Json;
using Xunit;

namespace tests
{
    /// <summary>
    /// The program as it starts: MainForm on its own UI thread, against the real broker, with the
    /// test as the phone (MQTT) and as its image socket (TCP).
    /// </summary>
    public class App : IDisposable
    {
        public MainForm form;
        public MqttClient phone = new MqttClient();
        /// <summary>
        /// Filled on the MQTT receive thread by the phone's handler and drained by command() on the
        /// test thread, so it has to be a thread-safe collection.
        /// </summary>
        public BlockingCollection<NameValueCollection> commands = new BlockingCollection<NameValueCollection>();
        public TcpListener server;
        public Stream images;
        // Read once: under Mono, AppSettings reads nothing once System.Web has been used.
        public string host = ConfigurationManager.AppSettings["imageHost"];

        public App()
        {
            // Listening starts before the form exists, because the program's image socket connects
            // to this host and port when it starts and otherwise retries only after a second.
            server = new TcpListener(IPAddress.Parse(host), int.Parse(ConfigurationManager.AppSettings["imagePort"]));
            server.Start();
            phone.MessageReceived += (topic, payload) => commands.Add(HttpUtility.ParseQueryString(payload));
            phone.ConnectAsync(ConfigurationManager.AppSettings["mqttHost"], int.Parse(ConfigurationManager.AppSettings["mqttPort"]), "test-phone", 60).Wait();
            phone.Subscribe(MqttComm.COMMAND_TOPIC);
            // Retained, so that it is there when the program subscribes.
            phone.Publish(MqttComm.STATUS_TOPIC, online(), true);

            // Application.Run blocks its thread for the life of the window, so the form gets a
            // thread of its own: STA as Windows Forms needs, and background so it cannot keep the
            // test process alive.
            Thread thread = new Thread(() =>
            {
                form = new MainForm();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Blocks until the program opens its image socket; every frame() call writes to this
            // one stream.
            images = server.AcceptTcpClient().GetStream();
        }

        public string online()
        {
            // current=1 selects 2x and exposureCurrent=2 selects 1 from -1,0,1; lanIp is the
            // listener's host, so LAN mode points the image socket back here.
            return "type=ONLINE&imgW=400&imgH=300&preW=640&preH=480&zooms=1x,2x,4x&current=1"
                + "&exposures=-1,0,1&exposureCurrent=2&lanMode=true&lanIp=" + host;
        }

        public object ui(Func<object> f)
        {
            // Control.Invoke runs f on the form's UI thread and hands its result back.
            return form.Invoke(f);
        }

        public T control<T>(string name) where T : Control
        {
            return (T)form.devControl.Controls.Find(name, true)[0];
        }

        public void call(object target, string handler, EventArgs e)
        {
            // Looked up by name, private handlers included, and called with a null sender on the
            // UI thread.
            MethodInfo m = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            ui(() => m.Invoke(target, new object[] { null, e }));
        }

        public void until(Func<bool> condition)
        {
            // Polls on the UI thread every 50 ms; once ten seconds have passed, the next failed
            // check fails the test.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!(bool)ui(() => condition()))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public void status(string payload)
        {
            phone.Publish(MqttComm.STATUS_TOPIC, payload);
        }

        public NameValueCollection command()
        {
            // Waits up to ten seconds for the next command.
            Assert.True(commands.TryTake(out NameValueCollection nvc, 10000), "no command");
            return nvc;
        }

        public void frame(PIC_TYPE type, int width, int height, long upperMs, long downMs)
        {
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
            }
            // Backdates the header so the program measures the wanted delays: with upperMs 450 and
            // downMs 2000, sendTime is now minus 2000 and captureTime 450 earlier, giving an
            // upload of 0.45 s and a download of at least 2.0 s.
            long send = Common.getTimeStamp() - downMs;
            FrameHeader header = new FrameHeader { type = type, captureTime = send - upperMs, sendTime = send, length = (int)jpeg.Length };
            byte[] line = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(header) + "\n");
            images.Write(line, 0, line.Length);
            jpeg.WriteTo(images);
        }

        public void Dispose()
        {
            ui(() =>
            {
                form.Close();
                return null;
            });
            // Closing the window stops the image socket.
            images.ReadTimeout = 5000;
            // Read returns 0 once the program has closed its end of the image socket; the
            // five-second ReadTimeout turns a socket left open into an exception instead of a
            // hang.
            Assert.Equal(0, images.Read(new byte[1], 0, 1));
            phone.Disconnect();
            server.Stop();
        }
    }

    public class DevControlTests : IClassFixture<App>
    {
        App app;
        DevControl dev;

        /// <summary>
        /// Each test starts once the window shows the connection as up, and with no commands left
        /// over from earlier tests.
        /// </summary>
        public DevControlTests(App app)
        {
            this.app = app;
            dev = app.form.devControl;
            app.until(() => dev.labelCommSts.Text == "已连接");
            while (app.commands.TryTake(out _)) { }
        }

        [Fact]
        public void startConnectsAndShowsOnline()
        {
            // Republishes the full ONLINE so the checks below do not depend on what earlier tests
            // left.
            app.status(app.online());
            app.until(() => "2x".Equals(dev.comboBoxZoom.SelectedItem) && "1".Equals(dev.comboBoxExposure.SelectedItem));
            Assert.Equal(Color.Green, app.ui(() => dev.labelCommSts.ForeColor));
            Assert.Equal("400", MqttComm.onlineNvc.Get("imgW"));
            // imgW 400 and imgH 300 end up as PIC_HEIGHT 400 and PIC_WIDTH 300.
            Assert.Equal(300, DevControl.PIC_WIDTH);
            Assert.Equal(400, DevControl.PIC_HEIGHT);
            Assert.Equal(app.host, DevControl.lanIp);
        }

        [Fact]
        public void devStsShowsBatteryCameraAndLists()
        {
            Label battery = app.control<Label>("labelBattery"), opened = app.control<Label>("labelCameraOpened");
            // Battery 39 shows red and cameraOpened 0 shows 否 in red; current=2 and
            // exposureCurrent=0 select 4x and -1.
            app.status("type=DEV_STS&battery=39&cameraOpened=0&zooms=1x,2x,4x&current=2&exposures=-1,0,1&exposureCurrent=0");
            app.until(() => battery.Text == "39");
            Assert.Equal(Color.Red, app.ui(() => battery.ForeColor));
            Assert.Equal("否", app.ui(() => opened.Text));
            Assert.Equal(Color.Red, app.ui(() => opened.ForeColor));
            Assert.Equal("4x", app.ui(() => dev.comboBoxZoom.SelectedItem));
            Assert.Equal("-1", app.ui(() => dev.comboBoxExposure.SelectedItem));

            // Without zooms and exposures the lists stay as they were; battery 40 shows black.
            app.status("type=DEV_STS&battery=40&cameraOpened=1");
            app.until(() => battery.Text == "40");
            Assert.Equal(Color.Black, app.ui(() => battery.ForeColor));
            Assert.Equal("是", app.ui(() => opened.Text));
            // Showing the phone's own choice sends nothing back.
            Assert.Empty(app.commands);
        }

        [Fact]
        public void badMessagesAreDroppedAndTheNextIsShown()
        {
            // Published in order: one without a type, one whose battery is not a number, then a
            // valid TAKE_LIMITED; the third showing proves the first two were dropped without
            // stopping later messages.
            app.status("battery=50");
            app.status("type=DEV_STS&battery=abc&cameraOpened=1");
            app.status("type=TAKE_LIMITED&time=12:00:00");
            app.until(() => dev.labelWarn.Text == "12:00:00 未激活设备，限制拍照");
            Assert.Equal(Color.Red, app.ui(() => dev.labelWarn.ForeColor));
        }

        [Fact]
        public void offlineShowsDeviceOffline()
        {
            app.status("type=OFFLINE");
            app.until(() => dev.labelCommSts.Text == "设备离线");
            Assert.Equal(Color.Red, app.ui(() => dev.labelCommSts.ForeColor));
            // An ONLINE with only the sizes is enough to bring 已连接 back.
            app.status("type=ONLINE&imgW=400&imgH=300&preW=640&preH=480");
            app.until(() => dev.labelCommSts.Text == "已连接");
        }

        [Fact]
        public void autoFocusResultsShowSecondsSinceTheRequest()
        {
            // An id 1500 ms in the past gives between 1.5 and 1.9 seconds, depending on delivery
            // time.
            app.status("type=AUTO_FOCUS_SUCCESS&id=" + (Common.getTimeStamp() - 1500));
            app.until(() => dev.labelWarn.Text.StartsWith("定焦成功"));
            Assert.Matches(@"^定焦成功\(1\.[5-9]s\)$", (string)app.ui(() => dev.labelWarn.Text));
            Assert.Equal(Color.Green, app.ui(() => dev.labelWarn.ForeColor));

            app.status("type=AUTO_FOCUS_FAIL");
            app.until(() => dev.labelWarn.Text == "定焦失败，请调整镜头、焦距、焦点");
            Assert.Equal(Color.Red, app.ui(() => dev.labelWarn.ForeColor));
        }

        [Fact]
        public void previewFramesShowLatencyAndTurnTheBox()
        {
            Label total = app.control<Label>("labelTotal"), upload = app.control<Label>("labelUpload"), down = app.control<Label>("labelDown");
            // A 640x480 frame with 450 ms up and 2000 ms down: the box becomes 480x360, upload
            // reads 0.5 in orange, and down and total fall in the poor range.
            app.frame(PIC_TYPE.PREVIEW_FULL, 640, 480, 450, 2000);
            app.until(() => dev.pictureBoxVideo.Image != null && dev.pictureBoxVideo.Image.Width == 640);
            Assert.Equal(new Size(480, 360), app.ui(() => dev.pictureBoxVideo.Size));
            Assert.Equal("0.5(中)", app.ui(() => upload.Text));
            Assert.Equal(Color.DarkOrange, app.ui(() => upload.ForeColor));
            Assert.Equal(Color.Red, app.ui(() => down.ForeColor));
            Assert.EndsWith("(差)", (string)app.ui(() => total.Text));
            Image first = (Image)app.ui(() => dev.pictureBoxVideo.Image);

            // A portrait 480x640 frame with 100 ms up turns the box to 360x480 and upload to 0.1
            // in green.
            app.frame(PIC_TYPE.PREVIEW_FULL, 480, 640, 100, 0);
            app.until(() => dev.pictureBoxVideo.Image.Width == 480);
            // The frame it replaced is disposed.
            Assert.Throws<ArgumentException>(() => first.Width);
            Assert.Equal(new Size(360, 480), app.ui(() => dev.pictureBoxVideo.Size));
            Assert.Equal("0.1(优)", app.ui(() => upload.Text));
            Assert.Equal(Color.Green, app.ui(() => upload.ForeColor));
        }

        [Fact]
        public void speedLevelsChangeAtTheirLimits()
        {
            Label label = new Label();
            // Limits 0.3 and 0.6: below the first is green 优, from the first on orange 中, from the
            // second on red 差; one decimal is shown, so 0.29 reads 0.3.
            MethodInfo set = typeof(DevControl).GetMethod("setSpeedLabel", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var c in new[] { Tuple.Create(0.29, "0.3(优)", Color.Green), Tuple.Create(0.3, "0.3(中)", Color.DarkOrange), Tuple.Create(0.6, "0.6(差)", Color.Red) })
            {
                set.Invoke(dev, new object[] { label, c.Item1, 0.3, 0.6 });
                Assert.Equal(c.Item2, label.Text);
                Assert.Equal(c.Item3, label.ForeColor);
            }
        }

        [Fact]
        public void photoFramesShowOnTheLeftWithTheirAge()
        {
            app.frame(PIC_TYPE.PHOTO, 300, 400, 100, 0);
            app.until(() => dev.pictureBoxPhoto.Image != null && dev.pictureBoxPhoto.Image.Width == 300);
            Assert.StartsWith(" 拍照成功(", (string)app.ui(() => dev.labelWarn.Text));
            // Width x height, then the JPEG length in whole kilobytes.
            Assert.Matches(@"^300x400,\d+KB$", (string)app.ui(() => app.control<Label>("labelImageInfo").Text));
            app.until(() => dev.labelImageTime.Text.StartsWith("00:00:0") && dev.labelImageTime.ForeColor == Color.Black);

            // Set from the test thread; the label must turn red with no new frame once the photo
            // is six seconds old.
            dev.imageTime = DateTime.Now.AddSeconds(-6);
            app.until(() => dev.labelImageTime.ForeColor == Color.Red);
        }

        [Fact]
        public void clickFocusesAndDoubleClickShoots()
        {
            Size box = (Size)app.ui(() => dev.pictureBoxVideo.Size);
            // A click at the box centre sends 0.5 and 0.5 as fractions of the box size, take 0,
            // and the current timestamp as id.
            app.call(dev, "pictureBoxVideo_Click", new MouseEventArgs(MouseButtons.Left, 1, box.Width / 2, box.Height / 2, 0));
            NameValueCollection focus = app.command();
            Assert.Equal("AUTO_FOCUS", focus.Get("type"));
            Assert.Equal("0.5", focus.Get("x"));
            Assert.Equal("0.5", focus.Get("y"));
            Assert.Equal("0", focus.Get("take"));
            Assert.InRange(Common.getTimeStamp() - long.Parse(focus.Get("id")), 0, 5000);

            // The marker is drawn on the next preview frame, around the focus point.
            app.frame(PIC_TYPE.PREVIEW_FULL, 480, 640, 0, 0);
            // In the 480x640 frame the focus point is pixel 240,320; the blue marker is expected
            // 35 pixels to its left.
            app.until(() => dev.pictureBoxVideo.Image != null && ((Bitmap)dev.pictureBoxVideo.Image).GetPixel(240 - 35, 320).ToArgb() == Color.Blue.ToArgb());

            // A double click at a quarter of the box sends x 0.25 with take 1, so the phone shoots
            // after focusing.
            app.call(dev, "pictureBoxVideo_DoubleClick", new MouseEventArgs(MouseButtons.Left, 2, box.Width / 4, box.Height / 4, 0));
            NameValueCollection shoot = app.command();
            Assert.Equal("0.25", shoot.Get("x"));
            Assert.Equal("1", shoot.Get("take"));
        }

        [Fact]
        public void shootButtonTakesAPhoto()
        {
            app.call(dev, "pictureBoxTakePhoto_Click", EventArgs.Empty);
            Assert.Equal("TAKE_PHOTO", app.command().Get("type"));
            // The warning label shows three dots once the command is sent.
            Assert.Equal("...", app.ui(() => dev.labelWarn.Text));
        }

        [Fact]
        public void zoomAndExposureChoicesGoToThePhone()
        {
            // A selection made from code goes to the phone as its index, unlike one made from a
            // status message.
            app.ui(() => dev.comboBoxZoom.SelectedIndex = 0);
            NameValueCollection zoom = app.command();
            Assert.Equal("ZOOM", zoom.Get("type"));
            Assert.Equal("0", zoom.Get("index"));
            app.ui(() => dev.comboBoxExposure.SelectedIndex = 1);
            NameValueCollection exposure = app.command();
            Assert.Equal("EXPOSURE", exposure.Get("type"));
            Assert.Equal("1", exposure.Get("index"));
        }

        [Fact]
        public void savePictureWritesTheJpegAndOpenDirSelectsIt()
        {
            string pictures = Path.Combine(Directory.GetCurrentDirectory(), "pictures");
            // A new DevControl has no photo, so saving only puts a dot in its save label.
            DevControl empty = (DevControl)app.ui(() => new DevControl());
            app.call(empty, "buttonSavePicture_Click", EventArgs.Empty);
            Assert.Equal(".", empty.Controls.Find("labelSaveInfo", true)[0].Text);

            app.frame(PIC_TYPE.PHOTO, 200, 100, 0, 0);
            app.until(() => dev.pictureBoxPhoto.Image != null && dev.pictureBoxPhoto.Image.Width == 200);
            app.call(dev, "buttonSavePicture_Click", EventArgs.Empty);
            string saved = (string)app.ui(() => app.control<Label>("labelSaveInfo").Text);
            // Named by date and time to the second under pictures in the working directory; the
            // label's path uses backslashes.
            Assert.Matches(@"^已保存:.*pictures\\\d{8}_\d{6}\.jpg$", saved);
            string file = Path.Combine(pictures, saved.Substring(saved.LastIndexOf('\\') + 1));
            // Read into memory first, so the Image does not hold the saved file open.
            using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
            {
                Assert.Equal(new Size(200, 100), image.Size);
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
            }

            // An Explorer on PATH that writes down what it was asked to select.
            string bin = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
            string selected = Path.Combine(bin, "selected");
            Directory.CreateDirectory(bin);
            // A shell script named Explorer that writes its first argument into the selected file.
            File.WriteAllText(Path.Combine(bin, "Explorer"), "#!/bin/sh\nprintf '%s' \"$1\" > " + selected + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "Explorer")).WaitForExit();
            // Put first on PATH so this Explorer is found first; the change lasts for the rest of
            // the test process.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            app.call(dev, "buttonOpenDir_Click", EventArgs.Empty);
            app.until(() => File.Exists(selected) && File.ReadAllText(selected).Length > 0);
            // The argument is /select, followed by the saved path.
            Assert.Equal("/select," + saved.Substring("已保存:".Length), File.ReadAllText(selected));
        }

        [Fact]
        public void helpOpensTheDialog()
        {
            // Queued with BeginInvoke, so the test thread goes on to poll for the dialog instead
            // of waiting for the handler to return.
            app.form.BeginInvoke(new Action(() => app.call(dev, "linkLabelHelp_Click", EventArgs.Empty)));
            app.until(() => Application.OpenForms.OfType<FormHelp>().Any(f => f.Visible));
            app.ui(() =>
            {
                FormHelp help = Application.OpenForms.OfType<FormHelp>().First();
                Assert.Equal("使用说明", help.Text);
                help.Close();
                return null;
            });
        }

        [Fact]
        public void draggingMovesTheButtonPanel()
        {
            Panel panel = app.control<Panel>("panelButtons");
            Point start = (Point)app.ui(() => panel.Location);
            // The event args stay at 5,5 throughout, so any movement comes from Cursor.Position.
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            app.ui(() => Cursor.Position = new Point(100, 100));
            app.call(dev, "panelButtons_MouseDown", left);
            // Moving the cursor from 100,100 to 70,120 must move the panel by -30 and +20.
            app.ui(() => Cursor.Position = new Point(70, 120));
            app.call(dev, "panelButtons_MouseMove", left);
            app.call(dev, "panelButtons_MouseUp", left);
            // After MouseUp, a further move must leave the panel where it is.
            app.ui(() => Cursor.Position = new Point(10, 10));
            app.call(dev, "panelButtons_MouseMove", left);
            Assert.Equal(new Point(start.X - 30, start.Y + 20), app.ui(() => panel.Location));
        }
    }
}
