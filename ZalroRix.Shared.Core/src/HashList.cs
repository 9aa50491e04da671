using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Verwaltet eine sortierbare Liste und stellt einen Key-Zugriff zur Verfügung.
	/// </summary>
	/// <typeparam name="TKey">Der Key</typeparam>
	/// <typeparam name="TEntry">Der Entry</typeparam>
	public class HashList<TKey, TEntry>
		where TKey : class
		where TEntry : class
	{
		/// <summary>
		///  Hash to get Key via a Keystring
		/// </summary>
		Hashtable keyHash = new Hashtable();

		/// <summary>
		/// Sortable list
		/// </summary>
		List<TEntry> list = new List<TEntry>();

		#region Properties

		/// <summary>
		/// Anzahl der Elemente.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// Liste
		/// </summary>
		public List<TEntry> List
		{
			get { return this.list; }
		}

		#endregion

		#region Public Mehtods

		/// <summary>
		/// Adds an entry with a role key
		/// </summary>
		/// <param name="key">Kogic key</param>
		/// <param name="listEntry">Entry to add to list</param>
		public void Add(TKey key, TEntry listEntry)
		{
			this.list.Add(listEntry);
			// The list entry is added before the key, so a duplicate or null key throws after the
			// list already grew, leaving the two out of step.
			this.keyHash.Add(key, listEntry);
		}

		/// <summary>
		/// Get Entry
		/// </summary>
		/// <param name="key">Logic key</param>
		/// <returns>entry</returns>
		public TEntry Get(TKey key)
		{
			// Missing keys return null rather than throwing.
			return (TEntry)this.keyHash[key];
		}

		/// <summary>
		/// Prüft, ob der anhand des Schlüssels ermittelte Wert existiert.
		/// </summary>
		/// <param name="key">Domains Schlüssel</param>
		/// <returns>True, wenn der Wert nicht null ist</returns>
		public bool Contains(TKey key)
		{
			// Relies on Get returning null for unknown keys; an entry stored as null also reads as
			// absent.
			if (this.Get(key) != null)
			{
				return true;
			}

			return false;
		}

		public void Sort()
		{
			// Uses the default comparer, so TEntry must implement IComparable or this throws; the
			// key table is unaffected by the new order.
			this.list.Sort();
		}

		#endregion
	}
}
