/*
 * Keeps delegates grouped under integer keys, one Entry per key, in a linked list that FindEntry
 * searches from the front. AddHandler and the indexer setter append a new Entry only when
 * FindEntry finds none, so a key never appears twice. Otherwise they combine into the existing
 * Value or overwrite it. RemoveHandler and Dispose only take delegates out, and Dispose also
 * empties the list.
 */
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.GUI.Controls.GMarkupLabel
{
    public class GEventStorage : IDisposable
    {
        private LinkedList<Entry> m_List;

        public GEventStorage()
        {
            m_List = new LinkedList<Entry>();
        }

        /// <summary>
        /// Combine with a null Value yields just the new delegate, so a key whose handlers were all
        /// removed is reused, not duplicated.
        /// </summary>
        public void AddHandler(int key, Delegate value)
        {
            Entry storageEntry = FindEntry(key);
            if (storageEntry != null)
            {
                storageEntry.Value = Delegate.Combine(storageEntry.Value, value);
                return;
            }
            storageEntry = new Entry(key, value);
            m_List.AddLast(storageEntry);
        }

        /// <summary>
        /// An absent key is ignored. Removing the last delegate leaves the Entry in the list with a
        /// null Value, which the getter then returns.
        /// </summary>
        public void RemoveHandler(int key, Delegate value)
        {
            Entry storageEntry = FindEntry(key);
            if (storageEntry != null)
            {
                storageEntry.Value = Delegate.Remove(storageEntry.Value, value);
            }
        }

        /// <summary>
        /// The getter gives null both for an unknown key and for a key whose delegates were all
        /// removed. The setter replaces the whole chain, and null is accepted.
        /// </summary>
        public Delegate this[int key]
        {
            get
            {
                Entry storageEntry = FindEntry(key);
                if (storageEntry != null)
                {
                    return storageEntry.Value;
                }
                return null;
            }
            set
            {
                Entry storageEntry = FindEntry(key);
                if (storageEntry != null)
                {
                    storageEntry.Value = value;
                    return;
                }
                storageEntry = new Entry(key, value);
                m_List.AddLast(storageEntry);
            }
        }

        /// <summary>
        /// Strips each delegate from every chain, nulls each Value, then clears the list. m_List
        /// itself stays, so keys can be added again afterwards.
        /// </summary>
        public void Dispose()
        {
            foreach (Entry entry in m_List)
            {
                if (entry.Value != null)
                {
                    Delegate[] invocationList = entry.Value.GetInvocationList();
                    foreach (Delegate delegateValue in invocationList)
                    {
                        entry.Value = Delegate.Remove(entry.Value, delegateValue);
                    }
                }

                entry.Value = null;
            }
            m_List.Clear();
        }

        private Entry FindEntry(int key)
        {
            foreach (Entry entry in m_List)
            {
                if (entry.Key == key)
                {
                    return entry;
                }
            }
            return null; // no entry found
        }

        private class Entry
        {
            public int Key;
            public Delegate Value;

            public Entry(int key, Delegate value)
            {
                Key = key;
                Value = value;
            }
        }
    }
}
