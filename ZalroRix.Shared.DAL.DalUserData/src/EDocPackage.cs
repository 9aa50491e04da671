/*
 * Represents one delivered e-document package in the eUC_EDOC database: the file's bytes and name,
 * a clearing number, a delivery type and an import or download time, tied to a mandator. Static
 * helpers create and save a package in one step, load or delete one by key, or delete all packages
 * of a mandator and then call EDocFile.CollectGarbage. Load, Delete, DeleteEDocPackage and
 * DeleteAll log errors and leave the message in UserContext.Instance.LastErrorMessage instead of
 * throwing. The documents and the mandator are exposed lazily and registered with the save
 * pipeline, so related rows are saved after or before this one.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;

    [Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("EDocPackage")]
	public class EDocPackage : esEDocPackage
    {
        #region Declaration
        /// <summary>
        /// Values are stored in the DeliveryType column as short. The second group of names are
        /// aliases sharing the first group's values, so Download and Production both equal
        /// Produktion (1) and cannot be told apart once stored.
        /// </summary>
        public enum TypeOfDelivery
        {
            Undefined = 0,
            Produktion = 1,
            Rekonstruktion = 2,
            Test = 3,
            // The names the e-document center (PCEDocCenter) uses: PostFinance's delivery flag p/r/t, and a bank download.
            Production = Produktion, RealTest = Rekonstruktion, EmitterTest = Test, Download = Produktion
        }

        public enum TypeOfPackage
        {
            Undefined = 0,
            Kontoauszug = 1,
            Kreditormeldung = 2,
            Debitormeldung = 3,
            Depotmeldung = 4
        }

        /// <summary>
        /// Cache behind EDocDocumentCollectionByPackageId; null until the first read, and reset to
        /// null when null is assigned to that property.
        /// </summary>
        private EDocDocumentCollection _EDocDocumentCollectionByPackageId;
        /// <summary>
        /// When true, Save goes through DalDBManager's retry helper; Save clears it for the
        /// duration of that call, so any Save reached while it is false goes straight to base.Save.
        /// </summary>
        public bool RetryOperations = true;
        #endregion
        #region Create, Delete
        /// <summary>
        /// Creates and immediately saves a new package in the eUC_EDOC database opened read-write;
        /// MandatorId comes from the current user context through the constructor. Exceptions from
        /// Save are not caught here.
        /// </summary>
        public static EDocPackage Create(byte[] fileContent, string fileName, string valnerelClearingNo, TypeOfDelivery deliveryType, bool isImport, DateTime? creationDate = null)
        {
            EDocPackage ePackage = new EDocPackage(KindOfDB.eUC_EDOC, DbOpenMode.ReadWrite);
            ePackage.AddNew();
            ePackage.ValnerelClearingNo = valnerelClearingNo;
            ePackage.FileName = fileName;
            ePackage.FileContent = fileContent;
            ePackage.DateTimeCreation = creationDate;
            // Stored as its short value, e.g. TypeOfDelivery.Download is written as 1, the same as
            // Produktion.
            ePackage.DeliveryType = (short)deliveryType;
            // isImport decides which of the two timestamps gets the local current time; the other
            // one is not assigned.
            if (isImport)
            {
                ePackage.DateTimeImport = DateTime.Now;
            }
            else
            {
                ePackage.DateTimeDownload = DateTime.Now;
            }
            ePackage.Save();

            return ePackage;
        }

        /// <summary>
        /// Same steps as the overload above, plus Description. creationDate has no default here, so
        /// a call that passes description must also pass creationDate, possibly null.
        /// </summary>
        public static EDocPackage Create(byte[] fileContent, string fileName, string valnerelClearingNo, TypeOfDelivery deliveryType, bool isImport, DateTime? creationDate, string description)
        {
            EDocPackage ePackage = new EDocPackage(KindOfDB.eUC_EDOC, DbOpenMode.ReadWrite);
            ePackage.AddNew();
            ePackage.ValnerelClearingNo = valnerelClearingNo;
            ePackage.FileName = fileName;
            ePackage.FileContent = fileContent;
            ePackage.DateTimeCreation = creationDate;
            ePackage.DeliveryType = (short)deliveryType;
            ePackage.Description = description;
            if (isImport)
            {
                ePackage.DateTimeImport = DateTime.Now;
            }
            else
            {
                ePackage.DateTimeDownload = DateTime.Now;
            }
            ePackage.Save();

            return ePackage;
        }

        /// <summary>
        /// Loads the packages of the given mandator, deletes them in one collection save, then
        /// returns EDocFile.CollectGarbage's result for that mandator. If Load returns false, it
        /// returns false without collecting garbage. Any exception is logged, stored in
        /// LastErrorMessage and also yields false; LastErrorMessage is not cleared beforehand.
        /// </summary>
        public static bool DeleteAll(int mandatorId)
        {
            try
            {
                EDocPackageCollection allPackages = new EDocPackageCollection(KindOfDB.eUC_EDOC, DbOpenMode.ReadWrite);
                allPackages.Query.Where(allPackages.Query.MandatorId.Equal(mandatorId));
                if (allPackages.Query.Load())
                {
                    allPackages.MarkAllAsDeleted();
                    allPackages.Save();
                    return EDocFile.CollectGarbage(mandatorId);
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
        /// Goes through Load, which catches its own exceptions and returns null, so a load failure
        /// ends up here as a missing package and its message is replaced by Strings.String1. Only
        /// exceptions from MarkAsDeleted or Save reach the catch below.
        /// </summary>
        public static bool DeleteEDocPackage(Guid packageId)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                EDocPackage ePackage = Load(packageId, DbOpenMode.ReadWrite);
                if (ePackage != null)
                {
                    ePackage.MarkAsDeleted();
                    ePackage.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;

                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);

                return false;
            }
        }
        #endregion
        #region GetDeliveryType, GetDeliveryTypeText
        /// <summary>
        /// Turns a stored number into the enum, and null gives Undefined. Enum.Parse accepts any
        /// numeric string, so an unnamed number such as 7 becomes (TypeOfDelivery)7 rather than
        /// Undefined; GetDeliveryTypeText then shows it with the undefined text.
        /// </summary>
        public static TypeOfDelivery GetDeliveryType(int? deliveryTypeInt)
        {
            TypeOfDelivery deliveryType = TypeOfDelivery.Undefined;
            if (deliveryTypeInt != null)
            {
                try
                {
                    deliveryType = (TypeOfDelivery)Enum.Parse(typeof(TypeOfDelivery), deliveryTypeInt.ToString());
                }
                catch (Exception ex)
                {
                    deliveryType = TypeOfDelivery.Undefined;
                    Trace.Write(ex.Message + "\n", "Error");
                }
            }
            return deliveryType;
        }

        public static string GetDeliveryTypeText(int? deliveryTypeInt)
        {
            return GetDeliveryTypeText(GetDeliveryType(deliveryTypeInt));
        }

        /// <summary>
        /// Switches on the numeric value, so the alias names land in the same cases, e.g. RealTest
        /// gives the reconstruction text. Any value without its own case, including unnamed
        /// numbers, returns Strings.FormatUndefined.
        /// </summary>
        public static string GetDeliveryTypeText(TypeOfDelivery deliveryType)
        {
            string deliveryTypeText = string.Empty;
            switch (deliveryType)
            {
                case TypeOfDelivery.Produktion:
                    deliveryTypeText = Strings.DeliveryTypeProduction;
                    break;
                case TypeOfDelivery.Rekonstruktion:
                    deliveryTypeText = Strings.DeliveryTyeReconstruction;
                    break;
                case TypeOfDelivery.Test:
                    deliveryTypeText = Strings.DeliveryTypeTest;
                    break;
                case TypeOfDelivery.Undefined:
                default:
                    deliveryTypeText = Strings.FormatUndefined;
                    break;
            }
            return deliveryTypeText;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Sets neither a connection nor MandatorId; CreateInstance and DeleteOptimistic build
        /// their instances with it.
        /// </summary>
        public EDocPackage()
		{

		}

		public EDocPackage(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
            Initialize();
        }

        public EDocPackage(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }
        /// <summary>
        /// Only the constructors taking KindOfDB call this, so a package built with them starts
        /// with the current user's mandator.
        /// </summary>
        private void Initialize()
        {
            this.MandatorId = UserContext.Instance.CurrentMandatorId;
        }
        public virtual void AddNew()
        {
            this.PackageId = System.Guid.NewGuid();
        }
        #endregion
        #region Debug
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		#endregion
        #region Save, Load, Delete
        public override esEntity CreateInstance()
		{
			return new EDocPackage();
		}

        /// <summary>
        /// The flag is restored in finally, so a failed save does not leave later saves bypassing
        /// the retry helper.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Loads an EDocPackage by its primary key.
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="dbOpenMode"></param>
        /// <returns>EDocPackage</returns>
        public static EDocPackage Load(Guid packageId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            // Cleared first so that, when null is returned, an empty message means the key was not
            // found and a non-empty one means the load threw.
            UserContext.Instance.LastErrorMessage = "";
            EDocPackage ePackage = new EDocPackage(KindOfDB.eUC_EDOC, dbOpenMode);
            try
            {
                if (ePackage.LoadByPrimaryKey(packageId))
                {
                    return ePackage;
                }
                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }

        }

        /// <summary>
        /// Loads and deletes an EDocPackage by its primary key.
        /// </summary>
        /// <param name="packageId"></param>
        /// <returns>bool</returns>
        public static bool Delete(Guid packageId)
        {
            // Unlike DeleteEDocPackage, the key is loaded directly here, so a load exception keeps
            // its own message in LastErrorMessage instead of Strings.String1.
            UserContext.Instance.LastErrorMessage = "";
            EDocPackage ePackage = new EDocPackage(KindOfDB.eUC_EDOC, DbOpenMode.ReadWrite);
            try
            {
                if (ePackage.LoadByPrimaryKey(packageId))
                {
                    ePackage.MarkAsDeleted();
                    ePackage.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;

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
        /// Delete an EDocPackage without loading all properties first. 
        /// </summary>
        /// <param name="packageId"></param>
        public static void DeleteOptimistic(Guid packageId)
        {
            // Only the key is set and nothing else is loaded; the parameterless constructor sets
            // no connection through DalDBManager. Neither DeleteOptimistic overload catches
            // exceptions.
            EDocPackage ePackage = new EDocPackage() { PackageId = packageId };
            // AcceptChanges muss vor Save ausgeführt werden, da MarkAsDeleted die Row in den
            // Added State versetzt !
            ePackage.AcceptChanges();
            ePackage.MarkAsDeleted();
            ePackage.Save();
        }

        /// <summary>
        /// Delete an EDocPackage without loading all properties first. 
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="sqlAccessType"></param>
        public static void DeleteOptimistic(Guid packageId, esSqlAccessType sqlAccessType)
        {
            EDocPackage ePackage = new EDocPackage() { PackageId = packageId };
            // AcceptChanges muss vor Save ausgeführt werden, da MarkAsDeleted die Row in den
            // Added State versetzt !
            ePackage.AcceptChanges();
            ePackage.MarkAsDeleted();
            // Passing sqlAccessType calls a Save overload that this class does not override, so
            // the RetryOperations handling is not used here.
            ePackage.Save(sqlAccessType);
        }
        #endregion
        #region Casting Operators


        public static implicit operator EDocPackageProxyStub(EDocPackage entity)
        {
            return new EDocPackageProxyStub(entity);
        }

        #endregion
        #region Prefetch_EDocDocumentCollectionByPackageId
        /// <summary>
        /// Describes how to prefetch documents for a set of packages: child rows match on their
        /// PackageId against the parent's PackageId, a single-column key.
        /// </summary>
        public static esPrefetchMap Prefetch_EDocDocumentCollectionByPackageId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();

                map.PrefetchDelegate = EDocDocumentCollectionByPackageId_Delegate;
                map.PropertyName = "EDocDocumentCollectionByPackageId";
                map.MyColumnName = "PackageId";
                map.ParentColumnName = "PackageId";
                map.IsMultiPartKey = false;

                return map;
            }
        }

        /// <summary>
        /// Adds one join level to a prefetch chain. On the first call data.You is null, so a new
        /// document query becomes data.Root; the package query is then inner-joined on PackageId
        /// and stored in data.You so a further level can join onto it.
        /// </summary>
        static private void EDocDocumentCollectionByPackageId_Delegate(esPrefetchParameters data)
        {
            EDocPackageQuery parent = new EDocPackageQuery(data.NextAlias());
            EDocDocumentQuery me = data.You != null ? data.You as EDocDocumentQuery : new EDocDocumentQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.PackageId == me.PackageId);

            data.You = parent;
        }
        #endregion


        #region EDocDocumentCollectionByPackageId - Zero To Many
        /// <summary>
		/// Represents the collection of EDocDocument objects that are related to this EDocPackage
		/// object through a one to many relationship using the many esCollection.
		/// </summary>
        [XmlIgnore]
		public EDocDocumentCollection EDocDocumentCollectionByPackageId
		{
			get
			{
				if(_EDocDocumentCollectionByPackageId == null)
				{
					_EDocDocumentCollectionByPackageId = new EDocDocumentCollection();
					
					// Copies the connection name and string so the documents are read from and
					// saved to the same database as this package.
					_EDocDocumentCollectionByPackageId.es.Connection.Name = this.es.Connection.Name;
                    _EDocDocumentCollectionByPackageId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;

					// Registers the collection to be saved after this entity, so its documents are
					// written after the package row.
					this.SetPostSave("EDocDocumentCollectionByPackageId", _EDocDocumentCollectionByPackageId);
					
					if(this.PackageId != null)
					{
						// With lazy loading disabled the collection stays empty, but the foreign
						// key below is still registered.
						if (!this.es.IsLazyLoadDisabled)
						{
							_EDocDocumentCollectionByPackageId.Query.Where(_EDocDocumentCollectionByPackageId.Query.PackageId == this.PackageId);
							_EDocDocumentCollectionByPackageId.Query.Load();
						}

						// Auto-hookup Foreign Keys
						_EDocDocumentCollectionByPackageId.fks.Add(EDocDocumentMetadata.ColumnNames.PackageId, this.PackageId);
					}
				}

				return _EDocDocumentCollectionByPackageId;
			}
			
			set
			{
				// Only null may be assigned; it drops the cached collection and its post-save
				// registration, so the next read builds and loads a fresh one.
				if (value != null) throw new Exception("'value' Must be null");
                if (_EDocDocumentCollectionByPackageId != null)
                {
                    this.RemovePostSave("EDocDocumentCollectionByPackageId");
                    _EDocDocumentCollectionByPackageId = null;
                }
			}
		} 
		#endregion


		#region UpToMandatorByMandatorId - Many To One
		/// <summary>
		/// Many to One
		/// Foreign Key Name - MandatorId
		/// </summary>
        [XmlIgnore]
		public ZalroRix.Shared.DAL.DalUserData.Mandator UpToMandatorByMandatorId
		{
			get
			{
                // With lazy loading disabled this returns null, even after a mandator was assigned
                // through the setter.
                if (es.IsLazyLoadDisabled) return null;

                // Loads at most once per cached instance and only when MandatorId is set;
                // SetPreSave makes the mandator save before this package.
                if (_UpToMandatorByMandatorId == null && MandatorId != null)
				{
					_UpToMandatorByMandatorId = new ZalroRix.Shared.DAL.DalUserData.Mandator();
					
					_UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;

					this.SetPreSave("UpToMandatorByMandatorId",  _UpToMandatorByMandatorId);

                    _UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                    _UpToMandatorByMandatorId.Query.Load();
				}
				return _UpToMandatorByMandatorId;
			}
			
			set
			{
				this.RemovePreSave("UpToMandatorByMandatorId");
				
				if(value == null)
				{
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					// The key is copied now, and ApplyPreSaveKeys copies it again at save time,
					// picking up any change to the mandator's key in between.
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
				}
				
			}
		}
		#endregion

		#region Custom esEntity Overrides - Do Not Delete

		/// <summary>
		/// Only the document collection is known by name, and any other name returns null. Reading
		/// the property here may trigger its lazy load.
		/// </summary>
		protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;

			if(name == "EDocDocumentCollectionByPackageId")
			{
				coll = this.EDocDocumentCollectionByPackageId;
			}				

			return coll;
		}

		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			props.Add(new esPropertyDescriptor(this, "EDocDocumentCollectionByPackageId", typeof(EDocDocumentCollection), new EDocDocument()));

			return props;
		}

		/// <summary>
		/// It is not usually necessary to call this method explicitly because this object is
		/// hooked into the save mechanism, however there are some cases where you may want to
		/// use this method. Use this method to synchronize the foreign key values of
		/// this object with any corresponding _UpToMandatorByMandatorId Property.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			// Skipped for deleted rows; otherwise the cached mandator's current key overwrites
			// MandatorId, e.g. a key set on that mandator after it was assigned.
			if(!this.es.IsDeleted && _UpToMandatorByMandatorId != null)
			{
                this.MandatorId = _UpToMandatorByMandatorId.MandatorId;
			}
		}			
		#endregion
	}

}
