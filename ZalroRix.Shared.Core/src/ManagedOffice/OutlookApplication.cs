/*
 * Creates an Outlook Application object through COMWrapper and turns the Outlook explorer's COM
 * callbacks into managed events. ExplorerEventSink implements each callback of UCOMIExplorerEvents
 * by passing a static key object to the inherited RaiseEvent. The two Before callbacks also pass
 * event args to the handlers and then copy the handlers' Cancel flag back into the caller's ref
 * parameter.
 */
using ZalroRix.Shared.Core.ComWrapper;
using System.Runtime.InteropServices;

namespace ZalroRix.Shared.Core.ManagedOffice
{
    public class OutlookApplication
    {
        public static Application Create()
        {
            // CreateInstance is given the Application interface type, and its object result is
            // cast back to that interface. If the object does not implement Application, the cast
            // throws InvalidCastException.
            return (Application)COMWrapper.CreateInstance(typeof(Application));
        }
    }

    // To guarantee that all event interface methods are actually implemented by this class, we use
    // the parent interface and don't use the ClassInterfaceType.AutoDual attribute. This way the
    // compiler will give warnings about missing methods on the COM interface definitions.
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ExplorerEventSink : ComEventSink, UCOMIExplorerEvents
    {
        internal const string InterfaceID = "0006304F-0000-0000-C000-000000000046";

        /// <summary>
        /// Each key is a distinct object whose reference alone tells RaiseEvent which event to
        /// fire. The objects carry no data.
        /// </summary>
        static readonly object ActivatedEvent = new object();
        static readonly object ClosedEvent = new object();
        static readonly object DeactivatedEvent = new object(); 
        static readonly object FolderSwitchEvent = new object();
        static readonly object BeforeFolderSwitchEvent = new object();  
        static readonly object SelectionChangeEvent = new object();  
        static readonly object ViewSwitchEvent = new object(); 
        static readonly object BeforeViewSwitchEvent = new object();

        public void Activated()
        {
            RaiseEvent(ActivatedEvent);
        }

        public void Closed()
        {
            RaiseEvent(ClosedEvent);
        }

        public void Deactivated()
        {
            RaiseEvent(DeactivatedEvent);
        }

        public void FolderSwitch()
        {
            RaiseEvent(FolderSwitchEvent);
        }

        public void BeforeFolderSwitch(object newFolder, ref bool cancel) 
        {
            // The raw folder from COM is wrapped as a MAPIFolder only while the handlers run. The
            // using block disposes the wrapper when they return, so a handler must not keep
            // e.NewFolder for later use.
            using (MAPIFolder newMAPIFolder = 
                    (MAPIFolder)COMWrapper.Wrap(newFolder, typeof(MAPIFolder)))
            {
                BeforeFolderSwitchEventArgs e = new BeforeFolderSwitchEventArgs(newMAPIFolder);
                RaiseEvent(BeforeFolderSwitchEvent, Sender, e);
                // The caller gets whatever value is left in e.Cancel after RaiseEvent returns. A
                // handler can therefore set Cancel to true, and another can reset it to false.
                cancel = e.Cancel;
            }
        }

        public void SelectionChange()
        {
            RaiseEvent(SelectionChangeEvent);
        }

        public void ViewSwitch()
        {
            RaiseEvent(ViewSwitchEvent);
        }

        public void BeforeViewSwitch(string newView, ref bool cancel)
        {
            BeforeViewSwitchEventArgs e = new BeforeViewSwitchEventArgs(newView);
            RaiseEvent(BeforeViewSwitchEvent, Sender, e);
            cancel = e.Cancel;
        }
    }
    public class BeforeFolderSwitchEventArgs : System.ComponentModel.CancelEventArgs
    {
        MAPIFolder _newFolder;

        public BeforeFolderSwitchEventArgs(MAPIFolder newFolder)
        {
            _newFolder = newFolder;
        }

        public MAPIFolder NewFolder
        {
            get
            {
                return _newFolder;
            }
        }
    }

    public class BeforeViewSwitchEventArgs : System.ComponentModel.CancelEventArgs
    {
        string _newView;

        public BeforeViewSwitchEventArgs(string newView)
        {
            _newView = newView;
        }

        public string NewView
        {
            get
            {
                return _newView;
            }
        }
    }
}
