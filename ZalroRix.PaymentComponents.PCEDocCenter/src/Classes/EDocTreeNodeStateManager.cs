/*
 * Remembers which nodes of the e-document tree are expanded and restores them, storing that state
 * per mandator in the settings section EDocTreeNodeState. Each node is identified by its parent id
 * and save name joined with "%". RestoreTreeNodeState loads the keys from settings only when no
 * cached set exists. UpdateAndSaveTreeNodeStateIfRequired rebuilds the cache from the tree, writes
 * it when the mandator changes or a save is forced, and then clears the cache. CurrentMandatorId
 * starts at -1, so nothing is saved before a first update call has recorded a mandator id.
 */
namespace ZalroRix.PaymentComponents.PCEDocCenter.Classes
{
    using ZalroRix.Shared.DAL.DalUserData;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    internal class EDocTreeNodeStateManager
    {
        private const string KEY_NAME = "ExpandedNodeKeys";
        private const string SECTION_NAME = "EDocTreeNodeState";

        /// <summary>
        /// Collects keys depth first, descending only into nodes that are expanded and tagged with
        /// a TreeNodeInfo that holds an EDocNode; children of collapsed nodes are never recorded.
        /// </summary>
        private void AddExpandedNodeKeys(HashSet<string> expandedNodeKeys, TreeNode currentNode)
        {
            if (((currentNode != null) && currentNode.IsExpanded) && (currentNode.Tag != null))
            {
                TreeNodeInfo tag = currentNode.Tag as TreeNodeInfo;
                if ((tag != null) && (tag.EDocNode != null))
                {
                    EDocNode tagEDocNode = tag.EDocNode;
                    expandedNodeKeys.Add(this.GetKey(tagEDocNode));
                    if ((currentNode.Nodes != null) && (currentNode.Nodes.Count > 0))
                    {
                        foreach (TreeNode node in currentNode.Nodes)
                        {
                            this.AddExpandedNodeKeys(expandedNodeKeys, node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands a node whose key is in the set and then recurses into its children. A node that
        /// is already expanded is skipped together with its subtree, and an empty set expands
        /// nothing.
        /// </summary>
        private void ExpandTreeNode(HashSet<string> expandedNodeKeys, TreeNode treeNode)
        {
            if ((((expandedNodeKeys != null) && expandedNodeKeys.Any<string>()) && (treeNode != null)) && ((treeNode != null) && !treeNode.IsExpanded))
            {
                object tag = treeNode.Tag;
                if (tag != null)
                {
                    TreeNodeInfo nodeInfo = tag as TreeNodeInfo;
                    if ((nodeInfo != null) && (nodeInfo.EDocNode != null))
                    {
                        string key = this.GetKey(nodeInfo.EDocNode);
                        if (expandedNodeKeys.Contains(key))
                        {
                            treeNode.Expand();
                            if ((treeNode.Nodes != null) && (treeNode.Nodes.Count > 0))
                            {
                                foreach (TreeNode node in treeNode.Nodes)
                                {
                                    this.ExpandTreeNode(expandedNodeKeys, node);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: a node with parent id P and save name N gives "P%N". A node without a parent
        /// uses the text of Guid.Empty in place of P, and a null node yields an empty string.
        /// </summary>
        private string GetKey(EDocNode eDocNode)
        {
            if (eDocNode != null)
            {
                string saveEDocNodeName = EDocCenterUtilities.GetSaveEDocNodeName(eDocNode);
                Guid? parentId = eDocNode.ParentId;
                Guid empty = parentId.HasValue ? parentId.GetValueOrDefault() : Guid.Empty;
                return (empty.ToString() + "%" + saveEDocNodeName);
            }
            return string.Empty;
        }

        private HashSet<string> GetExpandedNodeKeys(TreeView treeView)
        {
            HashSet<string> expandedNodeKeys = new HashSet<string>();
            // While no mandator has been recorded yet (id below zero), the result is an empty set.
            if (((this.CurrentMandatorId >= 0) && (treeView != null)) && ((treeView.Nodes != null) && (treeView.Nodes.Count > 0)))
            {
                foreach (TreeNode node in treeView.Nodes)
                {
                    this.AddExpandedNodeKeys(expandedNodeKeys, node);
                }
            }
            return expandedNodeKeys;
        }

        /// <summary>
        /// Reads every value in the section, splits each on '|' and merges all pieces into one set;
        /// the lookup filters by section name only.
        /// </summary>
        private HashSet<string> ReadNodeStatesFromSettings()
        {
            HashSet<string> set = new HashSet<string>();
            Dictionary<string, string> profileStringsBySectionName = SettingsCollection.GetProfileStringsBySectionName("EDocTreeNodeState");
            if ((profileStringsBySectionName != null) && profileStringsBySectionName.Any<KeyValuePair<string, string>>())
            {
                foreach (KeyValuePair<string, string> pair in profileStringsBySectionName)
                {
                    if (!string.IsNullOrWhiteSpace(pair.Value))
                    {
                        char[] separator = new char[] { '|' };
                        string[] nodeKeys = pair.Value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        if ((nodeKeys != null) && nodeKeys.Any<string>())
                        {
                            foreach (string nodeKey in nodeKeys)
                            {
                                set.Add(nodeKey);
                            }
                        }
                    }
                }
            }
            return set;
        }

        public void RestoreTreeNodeState(TreeView treeView)
        {
            if (treeView != null)
            {
                // A null cache means nothing has been loaded since construction or since the last
                // save, so the keys are read from settings again.
                if (this.ExpandedNodeKeys == null)
                {
                    this.ExpandedNodeKeys = this.ReadNodeStatesFromSettings();
                }
                if (((this.ExpandedNodeKeys != null) && (treeView != null)) && ((treeView.Nodes != null) && (treeView.Nodes.Count > 0)))
                {
                    foreach (TreeNode node in treeView.Nodes)
                    {
                        this.ExpandTreeNode(this.ExpandedNodeKeys, node);
                    }
                }
            }
        }

        /// <summary>
        /// The save below still uses the previous mandator id, and the new id is stored only
        /// afterwards. Example: switching from mandator 3 to mandator 5 saves the current tree
        /// state under 3 and then records 5.
        /// </summary>
        public void UpdateAndSaveTreeNodeStateIfRequired(TreeView treeView, int currentMandatorId, bool force = false)
        {
            // Nothing is captured until a restore has filled the cache and an earlier mandator id
            // is known.
            if (((treeView != null) && (currentMandatorId >= 0)) && ((this.CurrentMandatorId >= 0) && (this.ExpandedNodeKeys != null)))
            {
                this.ExpandedNodeKeys = this.GetExpandedNodeKeys(treeView);
                // When no node is expanded, nothing is written and the stored settings are left as
                // they were.
                if ((force || (this.CurrentMandatorId != currentMandatorId)) && ((this.ExpandedNodeKeys != null) && this.ExpandedNodeKeys.Any<string>()))
                {
                    this.TrySaveTreeNodeStatesAsSettings(this.ExpandedNodeKeys);
                    // Clearing the cache makes the next RestoreTreeNodeState reload from settings,
                    // and saving stays blocked until that reload has happened.
                    this.ExpandedNodeKeys = null;
                }
            }
            this.CurrentMandatorId = currentMandatorId;
        }

        private HashSet<string> ExpandedNodeKeys { get; set; }

        private int CurrentMandatorId { get; set; } = -1;

        /// <summary>
        /// Removes earlier entries with the key prefix, then stores the keys as '|'-joined chunks
        /// below 150 characters. Example: with 140 characters buffered, a 9-character key gives
        /// 140+1+9=150, so the buffer is flushed and the key starts a new chunk. A single key of
        /// 150 or more characters is stored alone in a longer chunk.
        /// </summary>
        private void TrySaveTreeNodeStatesAsSettings(HashSet<string> expandedNodeKeys)
        {
            if (expandedNodeKeys != null)
            {
                SettingsCollection.DeleteByMandatorIdAndSectionNameAndKeyPrefix(this.CurrentMandatorId, "EDocTreeNodeState", "ExpandedNodeKeys");
                if (expandedNodeKeys.Any<string>())
                {
                    List<string> valuesList = new List<string>();
                    StringBuilder builder = new StringBuilder();
                    foreach (string str in expandedNodeKeys)
                    {
                        if (((builder.Length + 1) + str.Length) >= 150)
                        {
                            if (builder.Length > 0)
                            {
                                valuesList.Add(builder.ToString());
                                builder.Clear();
                            }
                        }
                        if (builder.Length > 0)
                        {
                            builder.Append("|");
                        }
                        builder.Append(str);
                    }
                    if (builder.Length > 0)
                    {
                        valuesList.Add(builder.ToString());
                        builder.Clear();
                    }
                    SettingsCollection.TryAddAndSave(this.CurrentMandatorId, "EDocTreeNodeState", "ExpandedNodeKeys", valuesList);
                }
            }
        }
    }
}
