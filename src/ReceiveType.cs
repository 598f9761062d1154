namespace camera
{
    /// <summary>
    /// The type field of the messages that the phone publishes on its status topic.
    /// </summary>
    public enum ReceiveType
    {
        DEV_STS,
        OFFLINE,
        ONLINE,
        AUTO_FOCUS_FAIL,
        AUTO_FOCUS_SUCCESS,
        TAKE_LIMITED
    }
}
