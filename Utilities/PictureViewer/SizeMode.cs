namespace PictureViewer {

    /// <summary>
    /// The picturebox display method.
    /// </summary>
    public enum SizeMode {

        /// <summary>
        /// fit to PictureBox width/height, black borders are added to preserve ratio.
        /// </summary>
        Scrollable,

        /// <summary>
        /// image is stretched proportional to picturebox's width/height, gives best image quality.
        /// </summary>
        RatioStretch
    }
}
