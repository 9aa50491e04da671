using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ZalroRix.Shared.Core;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Maps to EDoc.Nodes
	/// </summary>
	[Serializable]
	[global::System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[global::System.Runtime.Serialization.DataContract]
	[global::System.Xml.Serialization.XmlType("EDocNode")]
	public class EDocNode : esEDocNode
	{
		private EDocDocumentCollection _EDocDocumentCollectionByNodeId;

        #region Load Methods
        /// <summary>
        /// Loads every node of the current mandator, whatever its type or parent.
        /// </summary>
        public static EDocNodeCollection Load()
        {
            // Get all root folder nodes from DownloadedEDocs.mdf
            EDocNodeCollection collection = new EDocNodeCollection(KindOfDB.UserData);

            // Set where-condition
            collection.Query.Where(collection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            // Load nodes into collection
            collection.LoadAll();

            return collection;
        }

        /// <summary>
        /// Returns null, not an empty collection, when no node matches. The descending sort lists
        /// subfolders (3) first, then own roots (2), then download nodes (1).
        /// </summary>
        public static EDocNodeCollection Load(TypeOfNode typeOfNode)
        {
            // Get all nodes with a node type greater than or equal to the given type from DownloadedEDocs.mdf
            EDocNodeCollection collection = new EDocNodeCollection(KindOfDB.UserData);

            // Set where-condition
            collection.Query.Where(collection.Query.NodeType.GreaterThanOrEqual((Int16)typeOfNode));
            collection.Query.OrderBy(collection.Query.NodeType.Descending);
            collection.Query.Where(collection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            
            // Load nodes into collection
            if (collection.Query.Load())
                return collection;

            return null;
        }

        /// <summary>
        /// Selects only NodeId because the rows matter only as an existence check. The comparison
        /// is the database's equality on Name.
        /// </summary>
        public static bool NodeNameExistsUnderParentId(Guid parentId, string nodeName)
        {
            EDocNodeCollection collection = new EDocNodeCollection(KindOfDB.UserData);
            collection.Query.Select(collection.Query.NodeId);

            // Set where-condition
            collection.Query.Where(collection.Query.Name.Equal(nodeName));
            collection.Query.Where(collection.Query.ParentId.Equal(parentId));
            collection.Query.Where(collection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            // Load nodes into collection
            if (collection.Query.Load() && collection != null && collection.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Create (if not exists) a folder node for XML, PDF, ZUGFR or sub folder node of DownloadedEdocs for download target
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="nodeName">Name (max. 512 char) of node folder</param>
        public static EDocNode CreateSubFolderNode(Guid parentId, string nodeName)
        {
            EDocNode entity = new EDocNode(KindOfDB.UserData, DbOpenMode.ReadWrite);

            // limit DB size
            if (nodeName.Length > 512)
                nodeName = nodeName.Substring(0, 512);

            // Check if node still exists
            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);

            // Only own-structure subfolders are matched, so a download folder with the same name
            // under the same parent is not reused.
            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(nodeName));
            nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(parentId));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.SubFolderOwnStructure));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // Nodefolder already exists; return existing folder
                entity = nodeCollection[0];
            }
            else
            {
                // Create new node
                entity.AddNew();
                entity.ParentId = parentId;
                entity.Name = Utilities.GetSafeString(nodeName);
                entity.NodeType = (Int16?)EDocNode.TypeOfNode.SubFolderOwnStructure;
                entity.Save();
            }

            return entity;
        }

        /// <summary>
        /// Creates the root node folder for nodes of downloaded EDocs
        /// </summary>
        public static EDocNode CreateNodeRootDownloadNode()
        {
            // Find & create root node of type "DownloadedEDocs"
            string nodeName = "RootDownloadedEDocs";

            EDocNode entity = new EDocNode(KindOfDB.UserData);

            //select NodeId, ParentId, Name, ValnerelClearingNo, NodeType, RessourceId from Nodes where Name = 'RootDownloadedEDocs' and NodeType = 1
            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);
            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(nodeName));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.RootDownloadedEDocs));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // Nodefolder already exists; return existing folder
                entity = nodeCollection[0];
            }
            else
            {
                // Create new node
                entity.AddNew();
                entity.Name = nodeName;
                // The resource id, not Name, is the key used for the displayed text.
                entity.RessourceId = "Node_RootDownloaded"; // to be translated in csUserControlEDoc
                entity.NodeType = (Int16?)EDocNode.TypeOfNode.RootDownloadedEDocs;
                entity.Save();
            }

            return entity;
        }

        /// <summary>
        /// Same rule as the download root, for the root of the own folder structure.
        /// </summary>
        public static EDocNode CreateRootFolderNode()
        {
            // find & create root node of type RootFolderOwnStructure
            string nodeName = "RootFolderOwnStructure";

            EDocNode entity = new EDocNode(KindOfDB.UserData, DbOpenMode.ReadWrite);

            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);

            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(nodeName));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.RootFolderOwnStructure));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // Nodefolder already exists; return existing folder
                entity = nodeCollection[0];
            }
            else
            {
                // Create new node
                entity.AddNew();
                entity.Name = nodeName;
                entity.RessourceId = "Node_RootFolder"; // to be translated in csUserControlEDoc
                entity.NodeType = (Int16?)EDocNode.TypeOfNode.RootFolderOwnStructure;
                entity.Save();
            }

            return entity;
        }


		#endregion

        #region Create Node Methods
        /// <summary>
        /// Always creates the folder if it is missing.
        /// </summary>
        public static EDocNode CreateXMLNode(Guid parentBankId)
        {
            return CreateXMLNode(parentBankId, true);
        }

        /// <summary>
        /// With createNodeIfNotExist false this is a pure lookup and returns null when the folder
        /// is missing. Matching also requires RessourceId "Node_XML", so an "xml" node with another
        /// resource id is not returned.
        /// </summary>
        public static EDocNode CreateXMLNode(Guid parentBankId, bool createNodeIfNotExist)
        {
            // find & create the XML node ---> EDoc.Nodes
            string nodeName = "xml";
            string ressourceId = "Node_XML";
            EDocNode entity = new EDocNode(KindOfDB.UserData, DbOpenMode.ReadWrite);

            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
            // select NodeId, ParentId, Name, ValnerelClearingNo, NodeType, RessourceId from Nodes where Name = 'xml' and RessourceId = 'Node_XML' and ParentId = '00000000-0000-0000-0000-000000000000'
            //                              and NodeType = 1
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);

            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(nodeName));
            nodeCollection.Query.Where(nodeCollection.Query.RessourceId.Equal(ressourceId));
            nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(parentBankId));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.RootDownloadedEDocs));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // Nodefolder already exists; return existing folder
                entity = nodeCollection[0];
            }
            else
            {
                if (createNodeIfNotExist)
                {
                    // Create new node
                    entity.AddNew();
                    entity.Name = Utilities.GetSafeString(nodeName);
                    entity.ParentId = parentBankId;
                    entity.RessourceId = ressourceId;
                    entity.NodeType = (Int16?)EDocNode.TypeOfNode.RootDownloadedEDocs; // 1
                    entity.Save();
                }
                else
                    entity = null;
            }

            return entity;
        }

        /// <summary>
        /// Unlike the XML variant, matching ignores RessourceId and always creates the folder when
        /// it is missing.
        /// </summary>
        public static EDocNode CreatePDFNode(Guid parentBankId)
        {
            // find & create the PDF node ---> EDoc.Nodes
            string nodeName = "pdf";
            EDocNode entity = new EDocNode(KindOfDB.UserData);
            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);

            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(nodeName));
            nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(parentBankId));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.RootDownloadedEDocs));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // Nodefolder already exists; return existing folder
                entity = nodeCollection[0];
            }
            else
            {
                // Create new node
                entity.AddNew();
                entity.Name = Utilities.GetSafeString(nodeName);
                entity.ParentId = parentBankId;
                entity.RessourceId = "Node_PDF";
                entity.NodeType = (int)EDocNode.TypeOfNode.RootDownloadedEDocs;
                entity.Save();
            }

            return entity;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new 1. level node (NodeType=RootDownloadedEdocs value 1) for the PaymentRecord's financial institution in DownloadedEdocs.mdf
        /// Creat new node only if node doesn't exist for that financial institution.
        /// </summary>
        /// <param name="valnerelClearingNo">Values will be inserted for column ValnerelClearingNo</param>
        /// <param name="valnerelBankName">Values will be inserted for column Name</param>
        /// <returns></returns>
        public static Guid? CreateFinancialInstitutionsNode(string valnerelClearingNo, string valnerelBankName)
        {
			EDocNode entity = new EDocNode(KindOfDB.UserData);

            // Find existing financial institutes node only with given valnerelClearingNo
            EDocNode parentNodeEntity = CreateNodeRootDownloadNode();
            EDocNodeCollection collection = new EDocNodeCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

            collection.Query.Select(collection.Query.NodeId);
            collection.Query.Where(collection.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
            // Restricts the match to direct children of the download root, which are the bank (1.
            // level) folders.
            collection.Query.Where(collection.Query.ParentId.Equal(parentNodeEntity.NodeId));  // 1. level node
            collection.Query.Where(collection.Query.NodeType.Equal((Int16)TypeOfNode.RootDownloadedEDocs));
            collection.Query.Where(collection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (collection.Query.Load())
            {
                entity = collection[0];
            }
            else
            {
                // Node doesn't exists; create new node
                entity.AddNew();
                entity.Name = Utilities.GetSafeString(valnerelBankName);
                entity.ValnerelClearingNo = valnerelClearingNo;
                entity.ParentId = parentNodeEntity.NodeId;
                entity.NodeType = (int)EDocNode.TypeOfNode.RootDownloadedEDocs;
                entity.Save();
            }

            return entity.NodeId;
        }

        /// <summary>
        /// Create account identifying node based on data from Accounts.mdf table.
        /// </summary>
        /// <param name="parentXmlID">NodeId of XML folder node</param>
        /// <param name="accountName">Insert values for column Name</param>
        /// <param name="accountId">Insert values for column AccountId</param>
        /// <returns>EDocNode entity</returns>
        public static EDocNode CreateAccountNode(Guid parentXmlID, string accountName, Guid? accountId)
        {
            // find given account node
            EDocNode entity = new EDocNode(KindOfDB.UserData, DbOpenMode.ReadWrite);

            // select * from EDoc.Nodes where name = '<namOwner>' and ParentId = <parentXmlId>
            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
                                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						                nodeCollection.Query.AccountId);
            nodeCollection.Query.Where(nodeCollection.Query.Name.Equal(accountName));
            nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(parentXmlID));
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal((Int16)TypeOfNode.RootDownloadedEDocs));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load())
            {
                // At most one account folder may exist per name under an "xml" folder. Several
                // matches throw instead of picking one.
                if (nodeCollection.Count == 1)
                {
                    // Node folder exists; return existing folder
                    entity = nodeCollection[0];
                }
                else if (nodeCollection.Count > 1)
                {
                    // node.Count always should be 1 when node has unique value (ParentID, Name) -> DB table should ensure unique constraint!
                    throw new ArgumentOutOfRangeException("EDocNodeCollection node.Count", "node.Count > 1! Only 1 account-folder per financial institution is allowed!");
                }
            }
            else
            {
				// Create new node
                entity.AddNew();
                entity.ParentId = parentXmlID;
                entity.Name = Utilities.GetSafeString(accountName);
                entity.NodeType = (Int16?)EDocNode.TypeOfNode.RootDownloadedEDocs;
                entity.AccountId = accountId;
                entity.Save();
            }

            return entity;
        }

		/// <summary>
		/// Returns false with an empty LastErrorMessage when the node does not exist, and false
		/// with the exception text on failure, so callers can tell the two apart. Only ParentId
		/// changes; children move along because they reference this node.
		/// </summary>
		public static bool MoveEDocNode(Guid fromNodeId, Guid toNodeId)
		{
            UserContext.Instance.LastErrorMessage = string.Empty;  // to indicate that there is no error
			try
			{
				EDocNode entity = EDocNode.Load(fromNodeId, DbOpenMode.ReadWrite);
				if (entity != null)
				{
					entity.ParentId = toNodeId;
					entity.Save();
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Same error convention as MoveEDocNode. The name passes through GetSafeString before it
		/// is stored.
		/// </summary>
		public static bool RenameEDocNode(Guid nodeId, string newName)
		{
            UserContext.Instance.LastErrorMessage = string.Empty;  // to indicate that there is no error
			try
			{
				EDocNode entity = EDocNode.Load(nodeId, DbOpenMode.ReadWrite);
				if (entity != null)
				{
					entity.Name = Utilities.GetSafeString(newName);
					entity.Save();
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Counts the documents below the bank node with the given clearing number and deletes
		/// nothing. Returns 0 when no such node exists.
		/// </summary>
		private static int GetCountEDocumentsByValnerelClearingNo(string valnerelClearingNo)
		{
			int countEDocuments = 0;

			EDocNode node = GetNodeByValnerelClearingNo(valnerelClearingNo);
			if (node != null)
				DeleteNode(node.NodeId.Value, out countEDocuments, false);
			
			return countEDocuments;
		}

        /// <summary>
        /// Counts without deleting, because DeleteNode is called with deleteNodesAndEDocuments
        /// false. bankClearingNo is not used here.
        /// </summary>
        public static int GetCountEDocumentsByAccountId(KindOfDB kindOfDB, Guid accountId, string valnerelClearingNo, string bankClearingNo)
        {
            int countEDocuments = 0;

            EDocNode node = GetNodeByAccountId(valnerelClearingNo, accountId);
            if (node != null)
                DeleteNode(node.NodeId.Value, out countEDocuments, false);

            // DeleteNode resets countEDocuments to 0, so this second call replaces the account
            // count instead of adding to it. Example: the account folder holds 3 documents and the
            // bank folder holds 5 in all. When the bank has exactly one account the result is 5,
            // otherwise it is 3.
            int accountsOfBank = Account.GetCountAccountsWithSameBc(kindOfDB, accountId);
            if (accountsOfBank == 1)
            {
                EDocNode financialInstitution = GetNodeByValnerelClearingNo(valnerelClearingNo);
                if (financialInstitution != null)
                    DeleteNode(financialInstitution.NodeId.Value, out countEDocuments, false);
            }

            return countEDocuments;
        }

		/// <summary>
		/// Follows the path download root -&gt; bank -&gt; "xml" -&gt; account. Returns null if any
		/// step is missing. The "xml" folder is looked up with createNodeIfNotExist false, so this
		/// lookup never creates folders.
		/// </summary>
		public static EDocNode GetNodeByAccountId(string valnerelClearingNo, Guid accountId)
		{
            // DownloadedEDocs folder must fulfill the criterius:
            // (ParentId is null and Type = RootDownloadedEdocs)
			EDocNode node = null;
			EDocNode financialNode = GetNodeByValnerelClearingNo(valnerelClearingNo);
			if (financialNode != null)
			{
				EDocNode xmlNode = CreateXMLNode(financialNode.NodeId.Value, false);
				if (xmlNode != null)
				{
					EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
					nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
						nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						nodeCollection.Query.AccountId);
					nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(xmlNode.NodeId));
					nodeCollection.Query.Where(nodeCollection.Query.AccountId.Equal(accountId));
					nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

					// Requires exactly one match. Duplicate account folders give null, the same as
					// a missing one.
					if (nodeCollection.Query.Load() && nodeCollection.Count == 1)
						node = nodeCollection[0];
				}
			}

			return node;
		}

		/// <summary>
		/// A null or empty clearing number returns null without a query. A missing root or
		/// duplicate matches also return null.
		/// </summary>
		public static EDocNode GetNodeByValnerelClearingNo(string valnerelClearingNo)
		{
	        // DownloadedEDocs folder must fulfill the criterias:
	        // (ParentId is null and Type = RootDownloadedEdocs)
			EDocNode node = null;

			if (!string.IsNullOrEmpty(valnerelClearingNo))
			{
				EDocNode rootNode = GetRootNode(EDocNode.TypeOfNode.RootDownloadedEDocs);
				if (rootNode != null)
				{
					EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
					nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
						nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
						nodeCollection.Query.AccountId);
					nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(rootNode.NodeId.Value));
					nodeCollection.Query.Where(nodeCollection.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
					nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
					if (nodeCollection.Query.Load() && nodeCollection.Count == 1)
						node = nodeCollection[0];
				}
			}

			return node;
		}

        /// <summary>
        /// A root is a node without ParentId of the given type for the current mandator. None or
        /// several matches give null.
        /// </summary>
        private static EDocNode GetRootNode(EDocNode.TypeOfNode nodeType)
        {
            // (1) root node DownloadedEdocs, (2) root node of own structure
            EDocNode node = null;

            EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
            nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
				                        nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
								        nodeCollection.Query.AccountId);
            // The create methods for both roots never set ParentId, which is why they satisfy this
            // condition.
            nodeCollection.Query.Where(nodeCollection.Query.ParentId.IsNull());   // root node
            nodeCollection.Query.Where(nodeCollection.Query.NodeType.Equal(nodeType));
            nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (nodeCollection.Query.Load() && nodeCollection.Count == 1)
                node = nodeCollection[0];
            
            return node;
        }

		public static EDocNodeCollection GetSubNodes(Guid nodeId)
		{
			EDocNodeCollection nodeCollection = new EDocNodeCollection(KindOfDB.UserData);
			nodeCollection.Query.Select(nodeCollection.Query.NodeId, nodeCollection.Query.ParentId, nodeCollection.Query.Name, 
				nodeCollection.Query.ValnerelClearingNo, nodeCollection.Query.NodeType, nodeCollection.Query.RessourceId, 
				nodeCollection.Query.AccountId);
			nodeCollection.Query.Where(nodeCollection.Query.ParentId.Equal(nodeId));
			nodeCollection.Query.Where(nodeCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

			if (nodeCollection.Query.Load())
				return nodeCollection;

			return null;

		}

		/// <summary>
		/// Delete the given node and deletes all childs and EDocuments of node
		/// </summary>
		/// <param name="nodeId">Node that should be deleted</param>
		public static void DeleteNode(Guid nodeId)
		{
			int countEDocuments = 0;
			DeleteNode(nodeId, out countEDocuments, true);
		}

		/// <summary>
		/// countEDocuments is reset here, so every call reports only the total of this tree.
		/// </summary>
		public static void DeleteNode(Guid nodeId, out int countEDocuments, bool deleteNodesAndEDocuments)
		{
			countEDocuments = 0;
			DeleteNodeRecursively(nodeId, ref countEDocuments, deleteNodesAndEDocuments);
		}

		/// <summary>
		/// Recursive worker shared by deleting and counting. Children are handled before the node
		/// itself, so a parent row is never removed while rows below it still point to it. With
		/// deleteNodesAndEDocuments false nothing is written and only the document total below
		/// nodeId, the node included, is added to countEDocuments.
		/// </summary>
		private static void DeleteNodeRecursively(Guid nodeId, ref int countEDocuments, bool deleteNodesAndEDocuments)
		{
			// delete all subnodes
			EDocNodeCollection nodeCollection = EDocNode.GetSubNodes(nodeId);
			if (nodeCollection != null)
			{
				foreach (EDocNode node in nodeCollection)
					DeleteNodeRecursively(node.NodeId.Value, ref countEDocuments, deleteNodesAndEDocuments);
			}

			// delete eDoc documents of node
			EDocDocumentCollection docCollection = EDocDocument.LoadFromNodeId(nodeId);
			if (docCollection != null)
			{
				// Documents are counted in both modes, so the delete and count variants report the
				// same total.
				countEDocuments += docCollection.Count;

				if (deleteNodesAndEDocuments)
					EDocDocument.DeleteEDocDocument(docCollection);
			}

			// delete node
			if (deleteNodesAndEDocuments)
			{
				EDocNode entity = EDocNode.Load(nodeId, DbOpenMode.ReadWrite);
				entity.MarkAsDeleted();
				entity.Save();
			}
		}

		/// <summary>
		/// Deletes the account folder with its subfolders and documents. Does nothing when the
		/// folder cannot be resolved.
		/// </summary>
		public static void DeleteAccountNode(string valnerelClearingNo, Guid accountId)
		{
			EDocNode account = GetNodeByAccountId(valnerelClearingNo, accountId);
			if (account != null)
				DeleteNode(account.NodeId.Value);
		}

		#endregion

            
		/// <summary>
		/// This property is not part of the concept. It is needed by the EntityFramwork
        /// to avoid an Exception 'ObjectdisposedException'  when using more .Save() for an entity. 
		/// </summary>
        public bool RetryOperations = true;

		#region Constructor, Debug-/Add_New-Methods, Create-/Save-/Delete-Entity-Methods, static Load-Methods

		public EDocNode() : base()
		{
		}

	    /// <summary>
        /// Opens the DB of the given kind using DbOpenMode.ReadOnly and assigns the current mandator.
	    /// </summary>
		public EDocNode(KindOfDB kindOfDB) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, (KindOfDB)kindOfDB, DbOpenMode.ReadOnly);
			this.Initialize();
		}

		/// <summary>
		/// Opens the DB of the given kind with the given open mode and assigns the current mandator.
		/// </summary>
		public EDocNode(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, (KindOfDB)kindOfDB, dbOpenMode);
			this.Initialize();
		}

		/// <summary>
		/// Runs only from the constructors that take a kind of DB. The parameterless constructor
		/// leaves MandatorId unset.
		/// </summary>
		private void Initialize()
		{
			this.MandatorId = UserContext.Instance.CurrentMandatorId;
		}

		/// <summary>
		/// Assigns a new Guid as NodeId of the entity.
		/// </summary>
	    public virtual void AddNew()
	    {
		    this.NodeId = System.Guid.NewGuid();
	    }

		// Debug, handles in a simple way, the "esEntityDebuggerView" part within the esEntity. This allows the debugging of the entity.
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.RootHidden)]
	    protected override global::EntitySpaces.Core.esEntityDebuggerView[] Debug { get { return base.Debug; } }
 

		/// <summary>
		/// Creates a new (empty) instance of the esEntity object.
		/// </summary>
		/// <returns>esEntity</returns>
        public override global::EntitySpaces.Core.esEntity CreateInstance()
        {
            return new EDocNode();
        }

		/// <summary>
		/// Save the entity to the DB. 
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Returns null both when the key is missing and on an exception. Only the exception case
		/// leaves a message in LastErrorMessage.
		/// </summary>
		public static EDocNode Load(Guid nodeId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            EDocNode entity = new EDocNode(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(nodeId))
					return entity;

				return null;
			}
            catch (Exception ex)
            {// Timeout is supported
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
				return null;
            }
		}

		/// <summary>
        /// Deletes an entity/DB record.
		/// </summary>
		public static bool Delete(Guid nodeId)
		{
            UserContext.Instance.LastErrorMessage = "";
            EDocNode entity = new EDocNode(KindOfDB.UserData, DbOpenMode.ReadWrite);
            try
            {
				if (entity.LoadByPrimaryKey(nodeId))
				{
					entity.MarkAsDeleted();
					entity.Save();
					return true;
				}

                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception ex)
            {// Timeout is supported
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
		}


		/// <summary>
		/// Deletes by key without reading the row first. AcceptChanges makes the new entity look
		/// like an unchanged loaded row, so MarkAsDeleted turns it into a delete of NodeId. The
		/// parameterless constructor is used, so no connection string or MandatorId is set here.
		/// </summary>
		public static void DeleteOptimistic(Guid nodeId)
		{
			EDocNode entity = new EDocNode();
			entity.NodeId = nodeId;
			entity.AcceptChanges(); 
			entity.MarkAsDeleted();
			entity.Save();
		}

		/// <summary>
		/// Same as above, with the SQL access type passed through to Save.
		/// </summary>
		public static void DeleteOptimistic(Guid nodeId, esSqlAccessType sqlAccessType)
		{
			EDocNode entity = new EDocNode();
			entity.NodeId = nodeId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save(sqlAccessType);
		}


		#endregion

		/// <summary>
		/// Defines the type for the enumerated property Type
		/// </summary>
		/// <strong>Enum of type int</strong>
		public enum TypeOfNode : int
		{
			Undefined = 0,
			RootDownloadedEDocs = 1,
			RootFolderOwnStructure = 2,
			SubFolderOwnStructure = 3,
		}

		#region Convert Entity to EntityProxy
		/// <summary>
		/// Implicitly converts to EDocNodeProxyStub.
		/// </summary>
		/// <returns></returns>
		public static implicit operator EDocNodeProxyStub(EDocNode entity)
		{
            return new EDocNodeProxyStub(entity);
        }
		#endregion


		#region Override Methods
		/// <summary>
        /// Creates the struct esPrefetchMap for EDocDocumentCollectionByNodeId
		/// </summary>
		public static esPrefetchMap Prefetch_EDocDocumentCollectionByNodeId
		{
			get
			{
                esPrefetchMap map = new esPrefetchMap();
                
                map.PrefetchDelegate = EDocDocumentCollectionByNodeId_Delegate;
		        map.PropertyName = "EDocDocumentCollectionByNodeId";
		        map.MyColumnName = "NodeId";
		        map.ParentColumnName = "NodeId";
		        map.IsMultiPartKey = false;
                
				return map;
			}
		}

		/// <summary>
		/// Used internally for retrieving EDocNode's EDocDocumentCollectionByNodeId using an INNER JOIN.
        /// This forces a join between the EDocNode and EDocDocumentCollectionByNodeId (that is sometimes required
		/// for field comparison).
		/// </summary>
		/// <param name="data"></param>
		private static void EDocDocumentCollectionByNodeId_Delegate(esPrefetchParameters data)
		{
			// Joins documents to nodes on NodeId and passes the node query on as the next level of
			// a prefetch chain.
			EDocNodeQuery nodes = new EDocNodeQuery(data.NextAlias());
			EDocDocumentQuery EDocDocumentCollectionByNodeId = data.You != null ? data.You as EDocDocumentQuery : new EDocDocumentQuery(data.NextAlias());

			if (data.Root == null)
			{
				data.Root = EDocDocumentCollectionByNodeId;
			}

			data.Root.InnerJoin(nodes).On(nodes.NodeId == EDocDocumentCollectionByNodeId.NodeId);

			data.You = nodes;
		}

        /// <summary>
        /// Do not use this method directly. Behind the scenes when a child collection is loaded this method is called.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public EDocDocumentCollection EDocDocumentCollectionByNodeId
        {
            get
            {
                if(_EDocDocumentCollectionByNodeId == null)
                {
                    // The child collection reuses this entity's connection, so it reads the same
                    // database file.
                    _EDocDocumentCollectionByNodeId = new EDocDocumentCollection();
                    ((esEntityCollectionBase)_EDocDocumentCollectionByNodeId).es.Connection.Name = this.es.Connection.Name;
		            ((esEntityCollectionBase)_EDocDocumentCollectionByNodeId).es.Connection.ConnectionString = this.es.Connection.ConnectionString;

                    this.SetPostSave("EDocDocumentCollectionByNodeId", _EDocDocumentCollectionByNodeId);
                
                    // A node without NodeId gets an empty, unqueried collection.
                    if (this.NodeId.HasValue)
				    {		
					    if(!this.es.IsLazyLoadDisabled)
					    {
                    	    _EDocDocumentCollectionByNodeId.Query.Where(_EDocDocumentCollectionByNodeId.Query.NodeId == this.NodeId);
                	        _EDocDocumentCollectionByNodeId.Query.Load();
					    }

                        // Documents added to this collection get this NodeId as their foreign key
                        // when saved.
                        _EDocDocumentCollectionByNodeId.fks.Add(EDocDocumentMetadata.ColumnNames.NodeId, this.NodeId);
				    }
                }
                return _EDocDocumentCollectionByNodeId;
            }
            
            set
            {
                // Only null is accepted, to detach the cached collection and its post-save
                // registration. Any other value throws.
                if (value != null) throw new Exception("'value' Must be null");
                if(_EDocDocumentCollectionByNodeId != null)
                {
                    this.RemovePostSave("EDocDocumentCollectionByNodeId");
                    _EDocDocumentCollectionByNodeId = null;
                }
            }
        }

	    /// <summary>
		/// Do not use this method directly. Behind the scenes when a many-to-one foreign key for this object is loaded 
        /// this method is called to load the related object.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public Mandator UpToMandatorByMandatorId
        {
            get
            {
				// Returns null when lazy loading is disabled, even if MandatorId is set.
				if(this.es.IsLazyLoadDisabled) return null;
			
                if(_UpToMandatorByMandatorId == null && MandatorId != null)
                {
                    _UpToMandatorByMandatorId = new Mandator();
                    _UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;

                    this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
                    _UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                    _UpToMandatorByMandatorId.Query.Load();
                }
                return _UpToMandatorByMandatorId;
            }
			
            set
            {
                this.RemovePreSave("UpToMandatorByMandatorId");

                // Assigning null also clears MandatorId.
                if (value == null)
                {
                    this.MandatorId = null;
                    this._UpToMandatorByMandatorId = null;
                }
                else
                {
                    this.MandatorId = value.MandatorId;
                    this._UpToMandatorByMandatorId = value;
                    this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
				}
				
            }
        }


        /// <summary>
        /// Used internally by esEntity's Load method to create child collections
        /// with a default name when prefetching child collections. Currently
        /// prefetchable child collections are 1:Many (one-to-many) and
        /// Many:Many (a fake one-to-many through a junction table) relationships.
        /// </summary>
        protected override global::EntitySpaces.Core.esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;
            
            if (name == "EDocDocumentCollectionByNodeId")
            {
                coll = this.EDocDocumentCollectionByNodeId;
            }

			
            return coll;
        }

        /// <summary>
        /// Used internally for retrieving AutoPopulatingList's. 
		/// For internal use only.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            
            props.Add(new esPropertyDescriptor(this, "EDocDocumentCollectionByNodeId", typeof(EDocDocumentCollection), new EDocDocument()));

            return props;
        }		

        /// <summary>
        /// Used internally for save/update hierarchies.		
        /// Do not call these methods directly.
        /// </summary>
        protected override void ApplyPreSaveKeys() 
		{
			if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}

		#endregion
	}
}
