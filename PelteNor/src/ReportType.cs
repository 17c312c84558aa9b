namespace RalteVik
{
    /// <summary>
    /// Level of detail for the conversion report
    /// </summary>
    internal enum ReportType
    {
        SingleTier,
        DualTierInfo,
        Complete,
        /// <summary>
        /// None is last, so the default value zero is SingleTier.
        /// </summary>
        None
    }
}
