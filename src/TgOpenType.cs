/*
 * Opening kinds; NewOpeningType gives templates and name prefixes to windows, doors and
 * window-doors.
 */
namespace TangentImport
{
    public enum TgOpenType : int
    {
        eUname = 0,
        eDoor = 1,
        eDoorDouble = 2,
        eWindow = 3,
        eOutWindow = 4,
        eWindoor = 5,
        eHole = 6,
    }
}
