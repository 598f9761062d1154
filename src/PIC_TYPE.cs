namespace camera
{
    /// <summary>
    /// The kind of a frame on the image socket: a photo, or a live preview frame.
    /// </summary>
    public enum PIC_TYPE
    {
        PHOTO = 0,
        PREVIEW_FULL = 1
    }
}
