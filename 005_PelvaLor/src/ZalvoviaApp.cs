namespace PelvaLor
{
    /// <summary>
    /// These numbers are the int app argument COM callers pass to Initialize, so renumbering breaks
    /// those callers. None has no product ID and no name.
    /// </summary>
    enum ZalvoviaApp
    {
        /// <summary>
        /// Not a Zalvovia system.
        /// </summary>
        None = 0,
        /// <summary>
        /// Contract Management
        /// </summary>
        Contract = 1,
        /// <summary>
        /// Equipment Hire
        /// </summary>
        Equipment = 2,
        /// <summary>
        /// Hospitality
        /// </summary>
        Hospitality = 3,
        /// <summary>
        /// Property Management
        /// </summary>
        Property = 4,
        /// <summary>
        /// Relations
        /// </summary>
        Relations = 5,
        /// <summary>
        /// Self Storage
        /// </summary>
        Storage = 6,
        /// <summary>
        /// Vehicle Hire
        /// </summary>
        Vehicle = 7
    }
}
