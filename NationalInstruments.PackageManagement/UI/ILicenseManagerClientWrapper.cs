namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Wraps the LicenseManagerClient
    /// </summary>
    public interface ILicenseManagerClientWrapper
    {
        /// <summary>
        /// Starts the License Manager Wizard.
        /// </summary>
        void StartLicensingWizard();
    }
}
