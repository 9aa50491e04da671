using System;
using System.Collections;

namespace ZalroRix.Shared.Core.ManagedOffice
{
    /// <summary>
    /// Outlook's OlItemType: the kind of item Application.CreateItem makes.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7,
    }

    /// <summary>
    /// Outlook's OlDefaultFolders: the folders NameSpace.GetDefaultFolder returns.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16,
    }

    public interface UserProperty : Common, IDisposable
    {
        string Formula { get; set; }
        string Name { get; }
        OlUserPropertyType Type { get; }
        string ValidationFormula { get; set; }
        string ValidationText { get; set; }
        object Value { get; set; }
        void Delete();
    }

    public interface Items : Collection, Common, IDisposable, IEnumerable
    {
        object this[object index] { get; }
        object Add(object type);
        object GetFirst();
        object GetNext();
    }

    public interface Inspector : Common, IDisposable
    {
        string Caption { get; }
        object CurrentItem { get; }
        void Activate();
        void Close(OlInspectorClose SaveMode);
        void Display(object Modal);
    }
}
