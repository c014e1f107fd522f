namespace TextMaster.Properties
{
    /// <summary>
    /// Images the forms use. The original images are not in the repository; each is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        /// <summary>Browse-button image (16x16, blank placeholder).</summary>
        internal static System.Drawing.Bitmap filesys_16_hot
        {
            get { return new System.Drawing.Bitmap(16, 16); }
        }
    }
}
