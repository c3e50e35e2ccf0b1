namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Structure for PmFlexRayController parameter list entry (name, value)
    /// </summary>
    public struct ParameterListEntry
    {
        /// <summary>
        /// Name of the parameter
        /// </summary>
        public string Name;

        /// <summary>
        /// Value of the parameter
        /// </summary>
        public string Value;
    }
}
