/*
 * Lists the store actions a protocol request can select; NotSet is the default.
 */
namespace NationalInstruments.PackageManagement.UI.Shared
{
  public enum ProtocolController
  {
    NotSet,
    DisplayStoreItem,
    InstallStoreMajorVersion,
    SearchStoreItem,
  }
}
