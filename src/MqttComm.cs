using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Threading.Tasks;
using System.Web;
using Mqtt;

namespace camera
{
    /// <summary>
    /// The MQTT link to the phone: its status comes up on STATUS_TOPIC and the commands go down on
    /// COMMAND_TOPIC, each payload a query string.
    /// </summary>
    public class MqttComm
    {
        public static readonly string STATUS_TOPIC = "camera/" + DevControl.CONSOLE_KEY + "/status";
        public static readonly string COMMAND_TOPIC = "camera/" + DevControl.CONSOLE_KEY + "/command";

        /// <summary>
        /// The last ONLINE message, for DevControl.start() when it came before.
        /// </summary>
        public static NameValueCollection onlineNvc;
        public static MqttComm instance;

        DevControl devControl;
        MqttClient client = new MqttClient();

        public MqttComm(DevControl devControl)
        {
            this.devControl = devControl;
            client.MessageReceived += receive;
            instance = this;
        }

        public async Task connect()
        {
            await client.ConnectAsync(ConfigurationManager.AppSettings["mqttHost"],
                int.Parse(ConfigurationManager.AppSettings["mqttPort"]), "camera-" + Guid.NewGuid().ToString("N"), 60);
            client.Subscribe(STATUS_TOPIC);
        }

        void receive(string topic, string payload)
        {
            NameValueCollection nvc = HttpUtility.ParseQueryString(payload);
            if (ReceiveType.ONLINE.ToString().Equals(nvc.Get("type")))
            {
                onlineNvc = nvc;
            }
            if (!devControl.IsHandleCreated) return;
            try
            {
                devControl.showPhoneInfo(nvc);
            }
            catch (Exception ex)
            {
                // A message with a bad field is dropped; the next one is shown.
                Console.WriteLine(ex);
            }
        }

        public void publishZoom(int index)
        {
            client.Publish(COMMAND_TOPIC, "type=ZOOM&index=" + index);
        }

        public void publishExposure(int index)
        {
            client.Publish(COMMAND_TOPIC, "type=EXPOSURE&index=" + index);
        }

        public void publishAutoFocus(float x, float y, bool takePhoto)
        {
            client.Publish(COMMAND_TOPIC, "type=AUTO_FOCUS&x=" + x.ToString(CultureInfo.InvariantCulture)
                + "&y=" + y.ToString(CultureInfo.InvariantCulture) + "&take=" + (takePhoto ? "1" : "0")
                + "&id=" + Common.getTimeStamp());
        }

        public void publishTakePhoto()
        {
            client.Publish(COMMAND_TOPIC, "type=TAKE_PHOTO");
        }
    }
}
