// Stand-in for Revit's API (Autodesk.Revit.ApplicationServices and the document events): Revit does not
// run on this machine. The host stand-in makes a document active (or not, as when a program opens it
// through the API) and raises DocumentOpened through RaiseDocumentOpened, with the Application as sender,
// as Revit does.
namespace Autodesk.Revit.ApplicationServices
{
    using System;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Events;

    public class Application
    {
        public Application()
        {
            Create = new Autodesk.Revit.Creation.Application();
        }

        public Autodesk.Revit.Creation.Application Create { get; private set; }

        /// <summary>
        /// The document that the host has opened and made active.
        /// </summary>
        public Document ActiveDocument { get; set; }
    }

    public class ControlledApplication
    {
        private readonly Application m_application;

        public ControlledApplication(Application application)
        {
            m_application = application;
        }

        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved;
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs;

        /// <summary>
        /// Makes the document active where asked and tells the add-ins that it was opened.
        /// </summary>
        public void RaiseDocumentOpened(Document document, bool activate = true)
        {
            if (activate)
            {
                m_application.ActiveDocument = document;
            }
            EventHandler<DocumentOpenedEventArgs> handler = DocumentOpened;
            if (handler != null)
            {
                handler(m_application, new DocumentOpenedEventArgs(document));
            }
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    using System;

    public class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    public class DocumentClosedEventArgs : EventArgs
    {
    }

    public class DocumentSavedEventArgs : EventArgs
    {
    }

    public class DocumentSavedAsEventArgs : EventArgs
    {
    }
}
