/*
 * Reads product information with the database opened read-only; any failure is written to the file
 * log and rethrown with `throw;`, which keeps the original stack trace for callers.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
	using System;

	using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.Core.Log;
	using ZalroRix.Shared.DAL.DalWelletro;

	internal class ProductInfoService : IProductInfoService
	{
		public ProductInformation Get()
		{
			try
			{
				return ProductInformation.Get(DbOpenMode.ReadOnly);
			}
			catch (Exception e)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "ProductInfoService.Get() failed", e);
				throw;
			}
		}
	}
}
