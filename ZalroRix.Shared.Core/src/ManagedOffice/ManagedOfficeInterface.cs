/*
 * Declares managed interfaces for a COM mail-client object model. Every interface except
 * ExplorerEvents extends Common, so each object exposes Application, Session, Parent and Class and
 * is IDisposable. Collections add Count, Remove and enumeration on top of that. Navigation starts
 * at Application, which reaches explorers, the active inspector and namespaces, and goes on
 * through Explorer.CurrentFolder and Folders to MAPIFolder objects. Explorer joins its methods
 * with the ExplorerEvents events.
 */
using System;
using System.Collections;
using ZalroRix.Shared.Core.ComWrapper;

namespace ZalroRix.Shared.Core.ManagedOffice
{
	public interface Common : IDisposable
	{
		Application Application { get; }

		NameSpace Session { get; }

		object Parent { get; }

		OlObjectClass Class { get; }
	}

	public interface Collection : Common, IDisposable, IEnumerable
	{
		int Count { get; }

		void Remove(int index);
	}

	public interface Attachments : Collection, Common, IDisposable, IEnumerable
	{
		/// <summary>
		/// Parameters typed as object let callers pass optional COM arguments.
		/// </summary>
		Attachment Add(object source, object type, object position, object displayName);

		UserProperty Find(string Name, object Custom);
	}

	public interface Attachment : Common, IDisposable
	{
		string DisplayName { get; set; }

		string FileName { get; }

		int Index { get; }

		object MAPIOBJECT { get; }

		string PathName { get; }

		int Position { get; set; }

		OlAttachmentType Type { get; }

		void Delete();

		void SaveAsFile(string Path);
	}

	public interface AddressEntry : Common, IDisposable
	{
		string Address { get; set; }

		OlDisplayType DisplayType { get; }

		string ID { get; }

		AddressEntry Manager { get; }

		object MAPIOBJECT { get; set; }

		string Name { get; set; }

		string Type { get; set; }

		void Delete();

		void Details(object HWnd);

		string GetFreeBusy(DateTime Start, int MinPerChar, object CompleteFormat);

		void Update(object MakePermanent, object Refresh);

		void UpdateFreeBusy();
	}

	public interface Explorers : Collection, Common, IDisposable, IEnumerable
	{
		Explorer this[int index] { get; }

		Explorer Add(MAPIFolder folder, OlFolderDisplayMode mode);
	}

	public delegate void BeforeFolderSwitchEventHandler(object sender, BeforeFolderSwitchEventArgs e);

	public delegate void BeforeViewSwitchEventHandler(object sender, BeforeViewSwitchEventArgs e);

	/// <summary>
	/// The attribute names ExplorerEventSink and a COM interface ID for these events. Because
	/// Explorer inherits this interface, handlers attach directly to an Explorer.
	/// </summary>
	[ComEvents(typeof(ExplorerEventSink), "0006304F-0000-0000-C000-000000000046")]
	public interface ExplorerEvents
	{
		event EventHandler Activated;

		event EventHandler Closed;

		event EventHandler Deactivated;

		event EventHandler FolderSwitch;

		event EventHandler SelectionChange;

		event EventHandler ViewSwitch;

		/// <summary>
		/// Only the two Before events use their own delegates, so their handlers receive event-args
		/// objects.
		/// </summary>
		event BeforeFolderSwitchEventHandler BeforeFolderSwitch;

		event BeforeViewSwitchEventHandler BeforeViewSwitch;
	}

	public interface Explorer : Common, IDisposable, ExplorerEvents
	{
		string Caption { get; }

		MAPIFolder CurrentFolder { get; }

		void Close();

		void Display();

		void Activate();
	}

	public interface Folders : Collection, Common, IDisposable, IEnumerable
	{
		MAPIFolder this[object index] { get; }

		MAPIFolder GetFirst();
	}

	/// <summary>
	/// The ComProgId attribute gives the ProgId for this root object.
	/// </summary>
	[ComProgId("Outlook.Application")]
	public interface Application : Common, IDisposable
	{
		string Name { get; }

		Explorer ActiveExplorer();

		Explorers Explorers { get; }

		string Version { get; }

		Inspector ActiveInspector();

		/// <summary>
		/// Returns object, so the caller casts the item to its concrete interface.
		/// </summary>
		object CreateItem(OlItemType ItemType);

		object CreateItemFromTemplate(string TemplatePath, object InFolder);

		object CreateObject(string ObjectName);

		NameSpace GetNamespace(string Type);

		void Quit();
	}
}
