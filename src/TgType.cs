/*
 * Defines element kinds with explicit integer codes.
 */
#region Namespaces
using System.Xml.Serialization;
#endregion

namespace TangentImport {
  public enum TgType {
    /// <summary>
    /// Zero, so an unset TgType defaults here.
    /// </summary>
    eUname = 0,
    eWall = 1,
    eColumn = 2,
    eOpening = 3,
  }
}
