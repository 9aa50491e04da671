/*
 * Defines the column handles of a dynamic query over beneficiaries, one for each column that
 * BeneficiaryProxyStub carries. Each property returns a new esQueryItem that ties this query to a
 * column name and a value type, and callers combine these items into query expressions. Meta
 * supplies the column metadata from BeneficiaryMetadata. The class is abstract, so queries run
 * through a concrete subclass.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esBeneficiaryQuery : esDynamicQuery
	{
    	/// <summary>
    	/// Calls BeneficiaryMetadata.Meta() on every read rather than caching its result in this
    	/// query.
    	/// </summary>
    	protected override IMetadata Meta
		{
			get { return ZalroRix.Shared.DAL.DalUserData.BeneficiaryMetadata.Meta(); }
		}
		

        /// <summary>
        /// Each getter builds a fresh esQueryItem, so two reads of the same property give separate
        /// objects. The string is the column name handed to the item: renaming the property leaves
        /// it unchanged, while changing the string changes which column the query names.
        /// </summary>
        public esQueryItem BeneficiaryID
        {
            get { return new esQueryItem(this, "BeneficiaryID", esSystemType.Guid); }
        } 
        
        /// <summary>
        /// Typed Guid like BeneficiaryID, matching the Nullable&lt;Guid&gt; the proxy carries for
        /// this column.
        /// </summary>
        public esQueryItem CategoryId
        {
            get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
        } 
        
        public esQueryItem PaymentType
        {
            // Int16 mirrors the Nullable<Int16> PaymentType the proxy exchanges, unlike the Int32
            // used for the other numeric columns.
            get { return new esQueryItem(this, "PaymentType", esSystemType.Int16); }
        } 
        
        public esQueryItem BenAccount
        {
            get { return new esQueryItem(this, "BenAccount", esSystemType.String); }
        } 
        
        public esQueryItem BenAddr1
        {
            get { return new esQueryItem(this, "BenAddr1", esSystemType.String); }
        } 
        
        public esQueryItem BenAddr2
        {
            get { return new esQueryItem(this, "BenAddr2", esSystemType.String); }
        } 
        
        public esQueryItem BenAddr3
        {
            get { return new esQueryItem(this, "BenAddr3", esSystemType.String); }
        } 
        
        public esQueryItem BenAddr4
        {
            get { return new esQueryItem(this, "BenAddr4", esSystemType.String); }
        } 
        
        public esQueryItem BankAccount
        {
            get { return new esQueryItem(this, "BankAccount", esSystemType.String); }
        } 
        
        public esQueryItem BankBIC
        {
            get { return new esQueryItem(this, "BankBIC", esSystemType.String); }
        } 
        
        /// <summary>
        /// Int32, matching the proxy's Nullable&lt;Int32&gt; BankBC.
        /// </summary>
        public esQueryItem BankBC
        {
            get { return new esQueryItem(this, "BankBC", esSystemType.Int32); }
        } 
        
        public esQueryItem BankAddr1
        {
            get { return new esQueryItem(this, "BankAddr1", esSystemType.String); }
        } 
        
        public esQueryItem BankAddr2
        {
            get { return new esQueryItem(this, "BankAddr2", esSystemType.String); }
        } 
        
        public esQueryItem BankAddr3
        {
            get { return new esQueryItem(this, "BankAddr3", esSystemType.String); }
        } 
        
        public esQueryItem BankAddr4
        {
            get { return new esQueryItem(this, "BankAddr4", esSystemType.String); }
        } 
        
        public esQueryItem BankInstruction
        {
            get { return new esQueryItem(this, "BankInstruction", esSystemType.String); }
        } 
        
        public esQueryItem Bookingtext
        {
            get { return new esQueryItem(this, "Bookingtext", esSystemType.String); }
        } 
        
        public esQueryItem ComReference
        {
            get { return new esQueryItem(this, "ComReference", esSystemType.String); }
        } 
        
        /// <summary>
        /// Boolean, matching the proxy's Nullable&lt;Boolean&gt; Abroad.
        /// </summary>
        public esQueryItem Abroad
        {
            get { return new esQueryItem(this, "Abroad", esSystemType.Boolean); }
        } 
        
        public esQueryItem Currency
        {
            get { return new esQueryItem(this, "Currency", esSystemType.String); }
        } 
        
        public esQueryItem Country
        {
            get { return new esQueryItem(this, "Country", esSystemType.String); }
        } 
        
        public esQueryItem Flag
        {
            get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
        } 
        
        /// <summary>
        /// DateTime, matching the proxy's Nullable&lt;DateTime&gt; LastDate.
        /// </summary>
        public esQueryItem LastDate
        {
            get { return new esQueryItem(this, "LastDate", esSystemType.DateTime); }
        } 
        
        public esQueryItem FibuAccountNo
        {
            get { return new esQueryItem(this, "FibuAccountNo", esSystemType.String); }
        } 
        
        /// <summary>
        /// Int32, matching the proxy's Nullable&lt;Int32&gt; MandatorId.
        /// </summary>
        public esQueryItem MandatorId
        {
            get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
        } 
        
        /// <summary>
        /// Typed Int32 although the entity holds an AddressType enum. The proxy likewise exchanges
        /// this column as the enum's int value, so values compared against it are numbers, such as
        /// an AddressType member cast to int.
        /// </summary>
        public esQueryItem BenAddressType
        {
            get { return new esQueryItem(this, "BenAddressType", esSystemType.Int32); }
        } 
        
        /// <summary>
        /// Uses the same Int32 typing as BenAddressType.
        /// </summary>
        public esQueryItem BankAddressType
        {
            get { return new esQueryItem(this, "BankAddressType", esSystemType.Int32); }
        } 
        
        public esQueryItem BenName
        {
            get { return new esQueryItem(this, "BenName", esSystemType.String); }
        } 
        
        public esQueryItem BenStrtNm
        {
            get { return new esQueryItem(this, "BenStrtNm", esSystemType.String); }
        } 
        
        public esQueryItem BenBldgNb
        {
            get { return new esQueryItem(this, "BenBldgNb", esSystemType.String); }
        } 
        
        public esQueryItem BenPstCd
        {
            get { return new esQueryItem(this, "BenPstCd", esSystemType.String); }
        } 
        
        public esQueryItem BenTwnNm
        {
            get { return new esQueryItem(this, "BenTwnNm", esSystemType.String); }
        } 
        
        public esQueryItem BenAdrLine1
        {
            get { return new esQueryItem(this, "BenAdrLine1", esSystemType.String); }
        } 
        
        public esQueryItem BenAdrLine2
        {
            get { return new esQueryItem(this, "BenAdrLine2", esSystemType.String); }
        } 
        
        public esQueryItem BenCtry
        {
            get { return new esQueryItem(this, "BenCtry", esSystemType.String); }
        } 
        
        public esQueryItem BankName
        {
            get { return new esQueryItem(this, "BankName", esSystemType.String); }
        } 
        
        public esQueryItem BankStrtNm
        {
            get { return new esQueryItem(this, "BankStrtNm", esSystemType.String); }
        } 
        
        public esQueryItem BankBldgNb
        {
            get { return new esQueryItem(this, "BankBldgNb", esSystemType.String); }
        } 
        
        public esQueryItem BankPstCd
        {
            get { return new esQueryItem(this, "BankPstCd", esSystemType.String); }
        } 
        
        public esQueryItem BankTwnNm
        {
            get { return new esQueryItem(this, "BankTwnNm", esSystemType.String); }
        } 
        
        public esQueryItem BankAdrLine1
        {
            get { return new esQueryItem(this, "BankAdrLine1", esSystemType.String); }
        } 
        
        public esQueryItem BankAdrLine2
        {
            get { return new esQueryItem(this, "BankAdrLine2", esSystemType.String); }
        } 
        
        /// <summary>
        /// Typed String, like every bank address part from BankName on.
        /// </summary>
        public esQueryItem BankCtry
        {
            get { return new esQueryItem(this, "BankCtry", esSystemType.String); }
        } 
		
	}
}
