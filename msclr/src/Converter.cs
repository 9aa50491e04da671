/*
 * Turns a contract DTO into a native contract object by acting as a visitor, so each DTO kind
 * reaches its own Handle method. For the two banking kinds, that method allocates a 168-byte
 * native block, runs a Module1 routine on it and keeps the returned pointer in result. GetResult
 * hands that pointer out, so callers read it after the visit. Every Handle method returns 0.
 */
using System;
using System.Runtime.InteropServices;
using Sellaza.Welletro.Valnerel.InternalContracts;

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct Converter
{
	public class ContractFromDTO : IContractVisitor<Int32>, IDisposable
	{
			private unsafe Contract* result;
	
			//--------------
			// constructors:
			//--------------
	
			public unsafe ContractFromDTO()
			{
				result = null;
			}
	
			//----------
			// methods:
			//----------

			public virtual unsafe Int32 HandleMiroTroBanking(
					 MiroTroBankingHwTokenContractDTO c)
			{
				Int32 retValue = 0;
			
				if(c == null)
					return retValue;
			
				// If ahi throws, constructed stays false and the finally frees the 168-byte block
				// before the exception leaves. A null block skips the call and yields a null
				// contract.
				MiroTroBankingHwTokenContract* memory = (MiroTroBankingHwTokenContract*)Module1.@new(168u);
				MiroTroBankingHwTokenContract* contract;
				bool constructed = false;
				try
				{
					contract = memory != null ? Module1.ahi(memory) : null;
					constructed = true;
				}
				finally
				{
					// release the memory if the construction failed
					if (!constructed)
						Module1.delete((void*)memory, 168u);
				}
				// Overwrites any pointer left by an earlier visit. Nothing in this class frees the
				// object, so whoever takes it from GetResult owns it.
				result = (Contract*)contract;

				return retValue;
			}

			public virtual unsafe Int32 HandleBriritorOfx(
					 BriritorOfxContractDTO c)
			{
				Int32 retValue = 0;
			
				if(c == null)
					return retValue;
			
				BriritorOfxContract* memory = (BriritorOfxContract*)Module1.@new(168u);
				BriritorOfxContract* contract;
				bool constructed = false;
				try
				{
					contract = memory != null ? Module1.aiv(memory) : null;
					constructed = true;
				}
				finally
				{
					// release the memory if the construction failed
					if (!constructed)
						Module1.delete((void*)memory, 168u);
				}
				result = (Contract*)contract;

				return retValue;
			}

			public virtual Int32 HandleTORLEVEX(
					 TORLEVEXContractDTO c)
			{
				Int32 retValue = 0;

				return retValue;
			}

			public virtual Int32 HandleQuickLink(
					 QuickLinkContractDTO c)
			{
				Int32 retValue = 0;

				return retValue;
			}

			/// <summary>
			/// Returns null until a Handle method has stored an object.
			/// </summary>
			public unsafe Contract* GetResult()
			{
				return result;
			}
			
			protected virtual void Dispose(bool disposing)
			{
			}
			
			// Finish Destroy
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

		} // public class ContractFromDTO :
}
