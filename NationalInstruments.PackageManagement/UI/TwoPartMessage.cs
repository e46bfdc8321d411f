namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// A message in two parts, such as a version and its release notes.
    /// </summary>
    public class TwoPartMessage
    {
        /// <summary>
        /// Neither part is checked, so either one may be null.
        /// </summary>
        public TwoPartMessage(string firstPart, string secondPart)
        {
            FirstPart = firstPart;
            SecondPart = secondPart;
        }

        public string FirstPart { get; }
        public string SecondPart { get; }
    }
}
