/*
 * Declares Outlook-style constants and the managed interfaces that reach items, folders, the
 * namespace, recipients, properties, links and sync objects. The enums carry explicit numbers that
 * the interface members take and return, for example OlSensitivity on Item.Sensitivity and
 * OlObjectClass on Link.Type. So it is their values, not their order, that carry meaning. Item is
 * the shared base and MailItem adds Reply and Forward. NameSpace hands out MAPIFolder objects,
 * whose Items and Folders lead on to the rest. UCOMIExplorerEvents is a COM dispatch interface,
 * bound to its source by GUID and dispatch IDs rather than by member names.
 */
using System;
using System.Runtime.InteropServices; 
using System.IO;
using System.Security.Cryptography;
using System.Net.Http;

namespace ZalroRix.Shared.Core.ManagedOffice
{
    /// <summary>
    /// The values are not contiguous: 2 and 3 have no name, and casting such an int gives an
    /// unnamed value rather than an exception.
    /// </summary>
    public enum OlAttachmentType
    {
      olByReference = 4,
      olByValue = 1,
      olEmbeddeditem = 5,
      olOLE = 6,
    }

    /// <summary>
    /// Item.BodyFormat reads and writes this type; olFormatUnspecified is 0, so a
    /// default-initialised field reads as unspecified.
    /// </summary>
    public enum OlBodyFormat
    {
      olFormatHTML = 2,
      olFormatPlain = 1,
      olFormatRichText = 3,
      olFormatUnspecified = 0,
    }

    public enum OlDisplayType
    {
      olAgent = 3,
      olDistList = 1,
      olForum = 2,
      olOrganization = 4,
      olPrivateDistList = 5,
      olRemoteUser = 6,
      olUser = 0,
    }

    public enum OlDownloadState
    {
      olFullItem = 1,
      olHeaderOnly = 0,
    }

    /// <summary>
    /// Numbering starts at 1, so default(OlEditorType) is 0, a value no member names.
    /// </summary>
    public enum OlEditorType
    {
      olEditorHTML = 2,
      olEditorRTF = 3,
      olEditorText = 1,
      olEditorWord = 4,
    }

    public enum OlFolderDisplayMode
    {
      olFolderDisplayFolderOnly = 1,
      olFolderDisplayNoNavigation = 2,
      olFolderDisplayNormal = 0,
    }

    /// <summary>
    /// Item.Close takes one of these; because olSave is 0, a zero or default argument selects
    /// olSave rather than olDiscard.
    /// </summary>
    public enum OlInspectorClose
    {
      olDiscard = 1,
      olPromptForSave = 2,
      olSave = 0,
    }

    /// <summary>
    /// Members are listed alphabetically, not by value, and the values have wide gaps (olView is 80
    /// while olRecurrencePattern is 28). A new member must therefore take its own explicit number
    /// rather than follow the line above it. Link.Type returns this type.
    /// </summary>
    public enum OlObjectClass
    {
      olAction = 32,
      olActions = 33,
      olAddressEntries = 21,
      olAddressEntry = 8,
      olAddressList = 7,
      olAddressLists = 20,
      olApplication = 0,
      olAppointment = 26,
      olAttachment = 5,
      olAttachments = 18,
      olConflict = 102,
      olConflicts = 103,
      olContact = 40,
      olDistributionList = 69,
      olDocument = 41,
      olException = 30,
      olExceptions = 29,
      olExplorer = 34,
      olExplorers = 60,
      olFolder = 2,
      olFolders = 15,
      olFormDescription = 37,
      olInspector = 35,
      olInspectors = 61,
      olItemProperties = 98,
      olItemProperty = 99,
      olItems = 16,
      olJournal = 42,
      olLink = 75,
      olLinks = 76,
      olMail = 43,
      olMeetingCancellation = 54,
      olMeetingRequest = 53,
      olMeetingResponseNegative = 55,
      olMeetingResponsePositive = 56,
      olMeetingResponseTentative = 57,
      olNamespace = 1,
      olNote = 44,
      olOutlookBarGroup = 66,
      olOutlookBarGroups = 65,
      olOutlookBarPane = 63,
      olOutlookBarShortcut = 68,
      olOutlookBarShortcuts = 67,
      olOutlookBarStorage = 64,
      olPages = 36,
      olPanes = 62,
      olPost = 45,
      olPropertyPages = 71,
      olPropertyPageSite = 70,
      olRecipient = 4,
      olRecipients = 17,
      olRecurrencePattern = 28,
      olReminder = 101,
      olReminders = 100,
      olRemote = 47,
      olReport = 46,
      olResults = 78,
      olSearch = 77,
      olSelection = 74,
      olSyncObject = 72,
      olSyncObjects = 73,
      olTask = 48,
      olTaskRequest = 49,
      olTaskRequestAccept = 51,
      olTaskRequestDecline = 52,
      olTaskRequestUpdate = 50,
      olUserProperties = 38,
      olUserProperty = 39,
      olView = 80,
      olViews = 79,
    }

    public enum OlRemoteStatus
    {
      olMarkedForCopy = 3,
      olMarkedForDelete = 4,
      olMarkedForDownload = 2,
      olRemoteStatusNone = 0,
      olUnMarked = 1,
    }

    public enum OlResponseStatus
    {
      olResponseAccepted = 3,
      olResponseDeclined = 4,
      olResponseNone = 0,
      olResponseNotResponded = 5,
      olResponseOrganized = 1,
      olResponseTentative = 2,
    }

    public enum OlSensitivity
    {
      olConfidential = 3,
      olNormal = 0,
      olPersonal = 1,
      olPrivate = 2,
    }

    public enum OlStoreType
    {
      olStoreANSI = 3,
      olStoreDefault = 1,
      olStoreUnicode = 2,
    }

    /// <summary>
    /// Recipient.TrackingStatus uses this type; olTrackingRead is 6 and sits after the recall
    /// values 4 and 5, so numeric comparisons do not follow the listing order.
    /// </summary>
    public enum OlTrackingStatus
    {
      olTrackingDelivered = 1,
      olTrackingNone = 0,
      olTrackingNotDelivered = 2,
      olTrackingNotRead = 3,
      olTrackingRead = 6,
      olTrackingRecallFailure = 4,
      olTrackingRecallSuccess = 5,
      olTrackingReplied = 7,
    }

    /// <summary>
    /// The numbers skip 2, 4, 8 to 10, 13 and 15 to 17. The Add methods of ItemProperties and
    /// UserProperties take one of these as the property type, and ItemProperty.Type reports it.
    /// </summary>
    public enum OlUserPropertyType
    {
      olCombination = 19,
      olCurrency = 14,
      olDateTime = 5,
      olDuration = 7,
      olFormula = 18,
      olKeywords = 11,
      olNumber = 3,
      olOutlookInternal = 0,
      olPercent = 12,
      olText = 1,
      olYesNo = 6,
    }

    public enum OlWindowState
    {
      olMaximized = 0,
      olMinimized = 1,
      olNormalWindow = 2,
    }

    /// <summary>
    /// To is write-only here, so recipients can be set but not read back through this interface.
    /// Copy, Move and several parameters are typed object, which leaves the cast to the caller.
    /// </summary>
    public interface Item : Common, IDisposable
    {
        Attachments Attachments { get; }
        string To { set; }
        string BillingInformation { get; set; }
        string Body { get; set; }
        string Categories { get; set; }
        string Companies { get; set; }
        string ConversationIndex { get; }
        string ConversationTopic { get; }
        DateTime CreationTime { get; }
        string EntryID { get; }
        DateTime LastModificationTime { get; }
        object MAPIOBJECT { get; }
        string MessageClass { get; set; }
        string Mileage { get; set; }
        bool NoAging { get; set; }
        int OutlookInternalVersion { get; }
        string OutlookVersion { get; }
        bool Saved { get; }
        OlSensitivity Sensitivity { get; set; }
        int Size { get; }
        string Subject { get; set; }
        bool UnRead { get; set; }
        UserProperties UserProperties { get; }
        void Close(OlInspectorClose SaveMode);
        object Copy();
        void Delete();
        void Display(object Modal);
        object Move(MAPIFolder DestFldr);
        void PrintOut();
        void Save();
        void SaveAs(string Path, object Type);
        DateTime ExpiryTime { get; set; }
        string HTMLBody { get; set; }
        DateTime ReceivedTime { get; }
        string SenderName { get; }
        DateTime SentOn { get; }
        void ClearConversationIndex();
        void Post();
        Links Links { get; }
        ItemProperties ItemProperties { get; }
        OlBodyFormat BodyFormat { get; set; }
        OlDownloadState DownloadState { get; }
        void ShowCategoriesDialog();
        int InternetCodepage { get; set; }
        /// <summary>
        /// Despite its name this is a property of type OlRemoteStatus, not a method.
        /// </summary>
        OlRemoteStatus MarkForDownload { get; set; }
        bool SetACLs();
        bool IsConflict { get; }
        bool AutoResolvedWinner { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
    }

    /// <summary>
    /// This collection and UserProperties both expose an Add with the same four parameters;
    /// ItemProperty.IsUserProperty marks which entries are user properties.
    /// </summary>
    public interface ItemProperties : Collection, Common, IDisposable
    {
        ItemProperty this[object Index] { get; }
        ItemProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat);
    }

    public interface ItemProperty : Common, IDisposable
    {
        string Formula { get; set; }
        string Name { get; }
        OlUserPropertyType Type { get; }
        string ValidationFormula { get; }
        string ValidationText { get; }
        object Value { get; set; }
        void Delete();
        bool IsUserProperty { get; }
    }

    /// <summary>
    /// Item is typed object; Type gives its OlObjectClass value, which a caller can check before
    /// casting to a more specific interface.
    /// </summary>
    public interface Link : Common, IDisposable
    {
        string Name { get; }
        OlObjectClass Type { get; }
        object Item { get; }
    }

    /// <summary>
    /// Add takes the target as object and returns the new Link; Remove and the indexer both take an
    /// object index.
    /// </summary>
    public interface Links : Collection, Common, IDisposable
    {
        Link this[object Index] { get; }
        Link Add(object Item);
        void Remove(object Index);
    }

    public interface MAPIFolder : Common, IDisposable
    {
        Folders Folders { get; }
        void Display();
        string FullFolderPath { get; }
        Items Items { get; }
    }

    public interface MailItem : Item, Common, IDisposable
    {
        MailItem Forward();
        MailItem Reply();
    }

    /// <summary>
    /// GetFolderFromID and GetItemFromID each take an entry ID plus a store ID typed object;
    /// GetItemFromID returns object, so its result needs a cast.
    /// </summary>
    public interface NameSpace : Common, IDisposable
    {
        Folders Folders { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders type);
        MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore);
        object GetItemFromID(string EntryIDItem, object EntryIDStore);
        MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType);
        void Logoff();
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
        MAPIFolder PickFolder();
        void RefreshRemoteHeaders();
        SyncObjects SyncObjects { get; }
        void AddStore(object Store);
        void RemoveStore(MAPIFolder Folder);
        bool Offline { get; }
        void Dial(object ContactItem);
        object MAPIOBJECT { get; }
        void AddStoreEx(object Store, OlStoreType Type);
    }

    /// <summary>
    /// Calls arrive through IDispatch by the DispId on each member, so the IDs and the GUID must
    /// stay as they are, while member names do not take part in the binding.
    /// </summary>
    [ComImport, Guid("0006304F-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface UCOMIExplorerEvents
    {
        [DispId(0xf001)]
        void Activated();
        [DispId(0xf008)]
        void Closed();
        [DispId(0xf006)]
        void Deactivated();
        [DispId(0xf002)]
        void FolderSwitch();
        [DispId(0xf007)]
        void SelectionChange();
        [DispId(0xf004)]
        void ViewSwitch();
        /// <summary>
        /// newFolder is marshalled as an IDispatch pointer, and cancel is passed by reference so a
        /// handler can write a value back to the event source.
        /// </summary>
        [DispId(0xf003)]
        void BeforeFolderSwitch([MarshalAs(UnmanagedType.IDispatch)] object newFolder, ref bool cancel);
        /// <summary>
        /// UnmanagedType.Struct marshals the string as a VARIANT; cancel is passed by reference as
        /// in BeforeFolderSwitch.
        /// </summary>
        [DispId(0xf005)]
        void BeforeViewSwitch([MarshalAs(UnmanagedType.Struct)] string newView, ref bool cancel);
    }

    public interface UserProperties : Collection, Common, IDisposable
    {
        UserProperty this[object index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat);
    }

    /// <summary>
    /// Type is a plain int here, unlike DisplayType, MeetingResponseStatus and TrackingStatus,
    /// which use the enums above.
    /// </summary>
    public interface Recipient : Common, IDisposable
    {
        string Address { get; }
        AddressEntry AddressEntry { get; set; }
        string AutoResponse { get; set; }
        OlDisplayType DisplayType { get; }
        string EntryID { get; }
        int Index { get; }
        OlResponseStatus MeetingResponseStatus { get; }
        string Name { get; }
        bool Resolved { get; }
        OlTrackingStatus TrackingStatus { get; set; }
        DateTime TrackingStatusTime { get; set; }
        int Type { get; set; }
        void Delete();
        string FreeBusy(DateTime Start, int MinPerChar, object CompleteFormat);
        bool Resolve();
    }

    public interface SyncObject : Common, IDisposable
    {
        string Name { get; }
        void Start();
        void Stop();
    }

    public interface SyncObjects : Collection, Common, IDisposable
    {
        SyncObject this[object Index] { get; }
        SyncObject AppFolders { get; }
    }
}
