// Stand-in for Revit's API (Autodesk.Revit.Exceptions): Revit does not run on this machine; this is the
// exception that the stand-in Transaction throws when it is started or committed out of order.
namespace Autodesk.Revit.Exceptions
{
    public class InvalidOperationException : System.InvalidOperationException
    {
        public InvalidOperationException(string message)
            : base(message)
        {
        }
    }
}
