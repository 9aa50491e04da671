/*
 * Post-processes account-transaction view rows in three independent ways. The first replaces the
 * amounts of split transactions with the sum of their description amounts for one category. The
 * second spreads a multi-line first booking text over the eight booking-text fields and writes
 * them back to the stored AccountTransaction. The third removes duplicate rows using the key
 * string from CalculatePseudoHash. The amount replacement changes rows only in memory, while the
 * booking-text formatting also saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalroRix.Shared.Core;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    public static class VWAccountTransactionExtensions
    {
        public static void ReplaceAmountByTheSelectedCategorySubAmount(this VWAccountTransactionCollection acts, Guid categoryId)
        {
            // Guid.Empty is treated as "no category", and the rows are left unchanged.
            if (acts == null || categoryId == Guid.Empty)
            {
                return;
            }

            // Only split rows, meaning SplitCount above 1, that also have an id are candidates.
            var idList = acts.Where(t => (t.SplitCount > 1) && t.AccountTransactionId.HasValue)?.Select(t => t.AccountTransactionId.Value).ToList();
            if (idList == null || !idList.Any())
            {
                return;
            }

            HashSet<Guid> accountTransactionIdLookup = new HashSet<Guid>(idList);

            // All descriptions for the category are loaded, then narrowed below to the candidate
            // transactions.
            var accountTransactionDescriptions = AccountTransactionDescriptionCollection.GetDescriptionsByCategoryId(categoryId);
            if (accountTransactionDescriptions == null || !accountTransactionDescriptions.Any())
            {
                return;
            }

            // Amounts are summed per transaction, and descriptions without an amount are ignored.
            // Example: two descriptions of 30 and 20 in the category for one split transaction
            // give that row an amount of 50.
            var descriptionById = accountTransactionDescriptions
                                        .Where(d => d.Amount.HasValue && d.AccountTransactionId.HasValue && accountTransactionIdLookup.Contains(d.AccountTransactionId.Value))
                                        ?.GroupBy(d => d.AccountTransactionId.Value)
                                        ?.ToDictionary(g => g.Key, g => g.Sum(a => a.Amount.Value));

            if (descriptionById == null)
            {
                return;
            }

            foreach (var act in acts)
            {
                // Split rows with no description in the category keep their original amount.
                if ((act.SplitCount > 1) && descriptionById.TryGetValue(act.AccountTransactionId.Value, out decimal amount))
                {
                    // Only the in-memory row changes; nothing is saved here.
                    act.Amount = amount;
                }
            }
        }

        public static void FormatBookingTextsIfRequiredAndTrySaveChanges(this VWAccountTransactionCollection acts)
        {
            if (acts != null && acts.Count > 0)
            {
                foreach (var act in acts)
                {
                    // Only rows whose first text has content and whose texts 2 to 8 are all empty
                    // are formatted, so rows that are already split are left alone.
                    if (!string.IsNullOrWhiteSpace(act.BookingText1)
                        && string.IsNullOrEmpty(act.BookingText2)
                        && string.IsNullOrEmpty(act.BookingText3)
                        && string.IsNullOrEmpty(act.BookingText4)
                        && string.IsNullOrEmpty(act.BookingText5)
                        && string.IsNullOrEmpty(act.BookingText6)
                        && string.IsNullOrEmpty(act.BookingText7)
                        && string.IsNullOrEmpty(act.BookingText8))
                    {
                        // Blank lines are dropped because of RemoveEmptyEntries.
                        var lines = act.BookingText1.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        // A single-line text leaves the row unchanged and triggers no save.
                        if (lines != null && lines.Length > 1)
                        {
                            for (int i = 0; i < lines.Length; i++)
                            {
                                if (i == 0)
                                {
                                    act.BookingText1 = lines[i];
                                }

                                if (i == 1)
                                {
                                    act.BookingText2 = lines[i];
                                }

                                if (i == 2)
                                {
                                    act.BookingText3 = lines[i];
                                }

                                if (i == 3)
                                {
                                    act.BookingText4 = lines[i];
                                }

                                if (i == 4)
                                {
                                    act.BookingText5 = lines[i];
                                }

                                if (i == 5)
                                {
                                    act.BookingText6 = lines[i];
                                }

                                if (i == 6)
                                {
                                    act.BookingText7 = lines[i];
                                }

                                if (i == 7)
                                {
                                    act.BookingText8 = lines[i];
                                }

                                if (i > 7)
                                {
                                    act.BookingText8 += $"\r\n{lines[i]}";
                                }
                            }

                            try
                            {
                                // The stored transaction is reloaded by id and receives all eight
                                // texts. Any exception is swallowed, so the in-memory row keeps
                                // its split texts even if saving fails.
                                var transaction = AccountTransaction.GetTransactionFromId(act.AccountTransactionId.Value);
                                transaction.BookingText1 = act.BookingText1;
                                transaction.BookingText2 = act.BookingText2;
                                transaction.BookingText3 = act.BookingText3;
                                transaction.BookingText4 = act.BookingText4;
                                transaction.BookingText5 = act.BookingText5;
                                transaction.BookingText6 = act.BookingText6;
                                transaction.BookingText7 = act.BookingText7;
                                transaction.BookingText8 = act.BookingText8;
                                transaction.Save();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first row with a given key is kept, and the original order is preserved. Null or
        /// empty input returns the same collection; otherwise a new UserData collection is
        /// returned.
        /// </summary>
        public static VWAccountTransactionCollection RemoveDuplication(this VWAccountTransactionCollection acts, bool includeAccountIdCheck = false)
        {
            if (acts != null && acts.Count > 0)
            {
                var hashSet = new HashSet<string>();
                var resultCollection = new VWAccountTransactionCollection(KindOfDB.UserData);
                foreach (var act in acts)
                {
                    // A null row yields an empty key, so several null rows collapse into one.
                    string pseudoHash = act.CalculatePseudoHash(includeAccountIdCheck);
                    if (!hashSet.Contains(pseudoHash))
                    {
                        hashSet.Add(pseudoHash);
                        resultCollection.Add(act);
                    }
                }
                return resultCollection;
            }
            return acts;
        }

        /// <summary>
        /// Builds a "¦"-separated key from optional account id, booking and valuta dates in
        /// yyyyMMdd format, intraday id, amount, and the booking texts. Missing or whitespace-only
        /// values leave an empty segment so that later fields stay aligned.
        /// </summary>
        public static string CalculatePseudoHash(this VWAccountTransaction act, bool includeAccountIdCheck = false)
        {
            if (act != null)
            {
                var hashBuilder = new StringBuilder();

                // When this check is off, the same movement seen on two accounts produces equal
                // keys.
                if (includeAccountIdCheck && act.AccountId.HasValue)
                {
                    hashBuilder.Append(act.AccountId.Value);
                }

                hashBuilder.Append("¦");
                if (act.BookingDate.HasValue)
                {
                    hashBuilder.Append(act.BookingDate.Value.ToString("yyyyMMdd"));
                }
                hashBuilder.Append("¦");
                if (act.ValutaDate.HasValue)
                {
                    hashBuilder.Append(act.ValutaDate.Value.ToString("yyyyMMdd"));
                }
                hashBuilder.Append("¦");
                if (act.TxIdIntraDay.HasValue)
                {
                    hashBuilder.Append(act.TxIdIntraDay.Value);
                }
                hashBuilder.Append("¦");
                if (act.Amount.HasValue)
                {
                    hashBuilder.Append(act.Amount.Value);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText1))
                {
                    hashBuilder.Append(act.BookingText1);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText1))
                {
                    hashBuilder.Append(act.BookingText1);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText2))
                {
                    hashBuilder.Append(act.BookingText2);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText3))
                {
                    hashBuilder.Append(act.BookingText3);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText4))
                {
                    hashBuilder.Append(act.BookingText4);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText5))
                {
                    hashBuilder.Append(act.BookingText5);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText6))
                {
                    hashBuilder.Append(act.BookingText6);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText7))
                {
                    hashBuilder.Append(act.BookingText7);
                }
                hashBuilder.Append("¦");
                if (!string.IsNullOrWhiteSpace(act.BookingText8))
                {
                    hashBuilder.Append(act.BookingText8);
                }

                return hashBuilder.ToString();
            }

            return string.Empty;
        }
    }
}
