/*
 * Reads user-data entities for mandators, accounts, account-per-mandator links, account
 * transactions and payments. Each ReadOnly class holds the queries, and its writable subclass only
 * adds constructors, so both expose the same queries. Queries run against the inherited
 * _dbContext. Methods that take id lists query in groups produced by Partition(200) and
 * concatenate the results. GetAccountsByNr can build a ReadOnlyAccountPerMandatorRepository on its
 * own context to keep only accounts linked to a mandator.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
	internal class ReadOnlyAccountPerMandatorRepository : Repository<AccountPerMandator>, IReadOnlyAccountPerMandatorRepository
	{
		/// <summary>
		/// ownsDBContext goes to the base Repository; GetAccountsByNr passes false when it lends
		/// its own context to a short-lived instance of this class.
		/// </summary>
		internal ReadOnlyAccountPerMandatorRepository(IDatabaseContext dbContext, bool ownsDBContext = true) : base(dbContext, ownsDBContext)
		{
		}

		internal ReadOnlyAccountPerMandatorRepository(IBaseRepositories readOnly) : base(readOnly)
		{
		}

		public IEnumerable<AccountPerMandator> GetByMandatorId(int mandatorId)
		{
			try
			{
				// ToList runs the query inside the try, so database errors are logged here rather
				// than when the caller enumerates.
				return _dbContext.Set<AccountPerMandator>().Where(p => p.MandatorId == mandatorId).ToList();
			}
			catch (Exception ex)
			{
				try
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"AccountPerMandatorRepository.GetByMandatorId({mandatorId}) failed", ex);
				}
				catch
				{
				}

				// A bare throw keeps the original stack trace, and the empty inner catch stops a
				// logging failure from replacing the original exception.
				throw;
			}
		}

		public IEnumerable<AccountPerMandator> GetByAccountId(Guid accountId)
		{
			try
			{
				return _dbContext.Set<AccountPerMandator>().Where(p => p.AccountId == accountId).ToList();
			}
			catch (Exception ex)
			{
				try
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"AccountPerMandatorRepository.GetByAccountId({accountId}) failed", ex);
				}
				catch
				{
				}

				throw;
			}
		}

		/// <summary>
		/// Only a positive mandatorId filters; the default -1, zero or any negative value returns
		/// ids across all mandators. Example: rows (1,A), (2,A), (1,B) with mandatorId 0 give
		/// {A,B}, while mandatorId 1 gives {A,B} too.
		/// </summary>
		public HashSet<Guid> GetActiveAccountIds(int mandatorId = -1)
		{
			var apmQuery = GetQueryable();

			if (mandatorId > 0)
			{
				apmQuery = apmQuery.Where(a => a.MandatorId == mandatorId);
			}

			// Full rows are loaded, and the AccountId values are projected in memory afterwards.
			var apmResults = apmQuery.ToList();

			if (apmResults != null && apmResults.Any())
			{
				return new HashSet<Guid>(apmResults.Select(a => a.AccountId).Distinct().ToList());
			}

			return new HashSet<Guid>();
		}
	}

	internal class AccountPerMandatorRepository : ReadOnlyAccountPerMandatorRepository, IAccountPerMandatorRepository
	{
		internal AccountPerMandatorRepository(IDatabaseContext dbContext) : base(dbContext, true)
		{
		}

		internal AccountPerMandatorRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
		{
		}
	}

	internal class ReadOnlyAccountRepository : Repository<Account>, IReadOnlyAccountRepository
	{
		internal ReadOnlyAccountRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal ReadOnlyAccountRepository(IBaseRepositories readOnly) : base(readOnly)
		{
		}

		/// <summary>
		/// A null or empty accountNr returns an empty list without querying. Otherwise the input is
		/// converted into two candidate formats by the SELLAZA.CoreLib helpers. An account matches
		/// when its Number or its PropNumber equals either candidate.
		/// </summary>
		public List<Account> GetAccountsByNr(string accountNr, bool includeAccountsWithIgnoredBC = true, bool includeActiveAccountsOnly = false)
		{
			var accounts = new List<Account>();

			if (!string.IsNullOrEmpty(accountNr))
			{
				string formatedAccountNr = SELLAZA.CoreLib.IBANFunc.TransferFormat(accountNr);

				string accountPZ = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(SELLAZA.CoreLib.ESRFunc.TransferFormatPK(formatedAccountNr));

                var foundAccounts = Find(a => a.Number == formatedAccountNr || a.Number == accountPZ || a.PropNumber == formatedAccountNr || a.PropNumber == accountPZ);

				if (foundAccounts != null && foundAccounts.Any())
				{
					// Null means no active filter, and it stays null unless
					// includeActiveAccountsOnly is set.
					HashSet<Guid> activeAccountIds = null;
					if (includeActiveAccountsOnly)
					{
						// The helper borrows this repository's context with ownsDBContext false,
						// because _dbContext must stay usable after the using block ends.
						using (var apmRepo = new ReadOnlyAccountPerMandatorRepository(_dbContext, false))
						{
							// -1 disables the mandator filter, so an account counts as active if
							// any mandator links to it.
							activeAccountIds = apmRepo.GetActiveAccountIds(-1);
						}
					}

					foreach (var account in foundAccounts)
					{
						// Accounts whose BC equals "99999" are dropped only when
						// includeAccountsWithIgnoredBC is false.
						if (includeAccountsWithIgnoredBC || account.BC != "99999")
						{
							if (activeAccountIds == null || activeAccountIds.Contains(account.Id))
							{
								accounts.Add(account);
							}
						}
					}
				}
			}

			return accounts;
		}
	}

	internal class AccountRepository : ReadOnlyAccountRepository, IAccountRepository
	{
		internal AccountRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal AccountRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
		{
		}
	}

	internal class ReadOnlyAccountTransactionRepository : Repository<AccountTransaction>, IReadOnlyAccountTransactionRepository
	{
		internal ReadOnlyAccountTransactionRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal ReadOnlyAccountTransactionRepository(IBaseRepositories readOnly) : base(readOnly)
		{
		}

		public IEnumerable<AccountTransaction> GetByAccountIds(IEnumerable<Guid> accountIds)
		{
			try
			{
				List<AccountTransaction> transactions = new List<AccountTransaction>();

				// A null or empty id list returns an empty list without a query.
				if (accountIds != null && accountIds.Any())
				{
					// Each group from Partition(200) becomes one Contains filter, so a single
					// query never gets the whole id list. Example: 450 ids give three queries, and
					// their results are appended in group order.
					foreach (List<Guid> subIds in accountIds.Partition(200))
					{
						var subTransactions = _dbContext.Set<AccountTransaction>().Where(p => subIds.Contains(p.AccountId)).ToList();

						if (subTransactions != null && subTransactions.Any())
						{
							transactions.AddRange(subTransactions);
						}
					}
				}

				return transactions;
			}
			catch (Exception ex)
			{
				try
				{
					// The message enumerates accountIds a second time, and any failure while doing
					// so is swallowed so that ex is what gets rethrown.
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"AccountTransaction.GetByAccountIds({string.Join(",", accountIds.Select(r => r.ToString()))}) failed", ex);
				}
				catch
				{
				}

				throw;
			}
		}
	}

	internal class AccountTransactionRepository : ReadOnlyAccountTransactionRepository, IAccountTransactionRepository
	{
		internal AccountTransactionRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal AccountTransactionRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
		{
		}
	}

	internal class ReadOnlyMandatorRepository : ReadOnlyRepository<Mandator>, IReadOnlyMandatorRepository
	{
		internal ReadOnlyMandatorRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal ReadOnlyMandatorRepository(IBaseRepositories readOnly) : base(readOnly)
		{
		}

		/// <summary> Searches for the first occurance of a Mandator with the specified name.
		/// <para>Throws an error if name is null or empty.</para>
		/// </summary>
		/// <param name="name"> Name of Mandator. </param>
		/// <returns> Mandator if Mandator with the specified name exists; Otherwise NULL. </returns>
		public Mandator FindByName(string name)
		{
			// Protect
			if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException(nameof(name)); }

			try
			{
				// SingleOrDefault returns null when no mandator has the name. When several
				// mandators share the name, it throws, and the catch logs the error and rethrows.
				return GetQueryable().SingleOrDefault(s => s.Name == name);
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"Could find Mandator by name {name}", ex);
				throw;
			}
		}

		/// <summary>
		/// Each get calls GetAll and builds a new dictionary from Id to MandatorId. Example: a
		/// mandator with Id g and MandatorId 3 gives {g: 3}. Duplicate Ids would make ToDictionary
		/// throw.
		/// </summary>
		public Dictionary<Guid, int> MandatorIdLookupTable
		{
			get
			{
				var mandators = GetAll();

				if (mandators != null && mandators.Any())
				{
					return mandators.ToDictionary(k => k.Id, v => v.MandatorId);
				}

				return new Dictionary<Guid, int>();
			}
		}

		/// <summary>
		/// This is the inverse map, and it is rebuilt on every get. If two mandators share a
		/// MandatorId, ToDictionary throws an ArgumentException.
		/// </summary>
		public Dictionary<int, Guid> IdLookupTable
		{
			get
			{
				var mandators = GetAll();

				if (mandators != null && mandators.Any())
				{
					return mandators.ToDictionary(k => k.MandatorId, v => v.Id);
				}

				return new Dictionary<int, Guid>();
			}
		}
	}

	internal class ReadOnlyPaymentRepository : Repository<Payment>, IReadOnlyPaymentRepository
	{
		internal ReadOnlyPaymentRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal ReadOnlyPaymentRepository(IBaseRepositories readOnly) : base(readOnly)
		{
		}

		public IEnumerable<Payment> GetByAccountIds(IEnumerable<Guid> accountIds)
		{
			// -1 turns off the mandator filter in the overload below.
			return GetByAccountIds(-1, accountIds);
		}

		public IEnumerable<Payment> GetByAccountIds(int mandatorId, IEnumerable<Guid> accountIds)
		{
			try
			{
				List<Payment> payments = new List<Payment>();

				if (accountIds != null && accountIds.Any())
				{
					foreach (List<Guid> subIds in accountIds.Partition(200))
					{
						// Only -1 bypasses the mandator check; 0 matches payments whose MandatorId
						// is 0. Example: mandatorId 5 keeps only payments with MandatorId 5 whose
						// AccountId is in the current group.
						var subPayments = _dbContext.Set<Payment>().Where(p => (mandatorId == -1 || p.MandatorId == mandatorId) && subIds.Contains(p.AccountId)).ToList();

						if (subPayments != null && subPayments.Any())
						{
							payments.AddRange(subPayments);
						}
					}
				}

				return payments;
			}
			catch (Exception ex)
			{
				try
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"PaymentRepository.GetByAccountIds({mandatorId}, {string.Join(",", accountIds.Select(r => r.ToString()))}) failed", ex);
				}
				catch
				{
				}

				throw;
			}
		}

		public IEnumerable<Payment> Get(int mandatorId, IEnumerable<Guid> ids)
		{
			try
			{
				List<Payment> payments = new List<Payment>();

				if (ids != null && ids.Any())
				{
					foreach (List<Guid> subIds in ids.Partition(200))
					{
						// Unlike GetByAccountIds, the filter here is on payment Id, and the
						// mandator filter is always applied. Passing -1 therefore matches only
						// payments whose MandatorId is -1.
						var subPayments = _dbContext.Set<Payment>().Where(p => p.MandatorId == mandatorId && subIds.Contains(p.Id)).ToList();

						if (subPayments != null && subPayments.Any())
						{
							payments.AddRange(subPayments);
						}
					}
				}

				return payments;
			}
			catch (Exception ex)
			{
				try
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, $"PaymentRepository.Get({mandatorId}, {string.Join(",", ids.Select(r => r.ToString()))}) failed", ex);
				}
				catch
				{
				}

				throw;
			}
		}
	}

	internal class PaymentRepository : ReadOnlyPaymentRepository, IPaymentRepository
	{
		internal PaymentRepository(IDatabaseContext dbContext) : base(dbContext)
		{
		}

		internal PaymentRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
		{
		}
	}
}
