namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// The progress of getting a service definition.
    /// </summary>
    public class GetServiceDefinitionProgress
    {
        /// <summary>
        /// Gets or sets the percentage done.
        /// </summary>
        public int Percentage { get; set; }

        /// <summary>
        /// Gets or sets the text describing the step.
        /// </summary>
        public string Text { get; set; }
    }
}
