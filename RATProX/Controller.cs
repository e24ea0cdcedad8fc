namespace RATProX
{
    public static class Controller
    {
        /// <summary>
        /// The mouse buttons a feature can be given to.
        /// </summary>
        public enum ButtonId : byte
        {
            UnSelected,
            DpiCycleButton,
            PrecisionAimButton
        }

        public static void MessageBox(string title, string text)
        {
            new Zalvazo.Branding.Mainstream.MessageBox { Title = title, Text = text }.Show();
        }
    }
}
