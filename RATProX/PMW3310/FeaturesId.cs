namespace RATProX.PMW3310
{
    /// <summary>
    /// The report ids of the PMW3310's settings on the mouse.
    /// </summary>
    public enum FeaturesId : byte
    {
        ROTAX = SensorSettings.FEATURE_ID_ROTAX,
        LIFT_DETECTION = SensorSettings.FEATURE_ID_LIFT_DETECTION
    }
}
