/*
 * Holds a fixed table from code strings to a system name and answers whether a code maps to
 * "FINNOVA". The static constructor fills the table once, before IsFinnova is first called, and
 * then logs either success or the exception it caught. Every entry maps to the same value, so
 * IsFinnova amounts to a membership test on the keys.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{

    public static class BCSystem
    {

        /// <summary>
        /// Keys are matched as exact strings, with no trimming or zero padding, so " 763" or "0763"
        /// do not match "763".
        /// </summary>
        static private Dictionary<string, string> BankSystem;

        static BCSystem()
        {
            // Created before the try, so the dictionary exists even if an Add throws and IsFinnova
            // can still run against whatever was added.
            BankSystem = new Dictionary<string, string>();
            // Add throws on a repeated key. The catch below only logs, so any entries listed after
            // a failing Add would be missing from the table.
            try
            {
                BankSystem.Add("6900", "FINNOVA");
                BankSystem.Add("8704", "FINNOVA");
                BankSystem.Add("6920", "FINNOVA");
                BankSystem.Add("8390", "FINNOVA");
                BankSystem.Add("763", "FINNOVA");
                BankSystem.Add("8394", "FINNOVA");
                BankSystem.Add("8393", "FINNOVA");
                BankSystem.Add("8518", "FINNOVA");
                BankSystem.Add("6964", "FINNOVA");
                BankSystem.Add("8733", "FINNOVA");
                BankSystem.Add("768", "FINNOVA");
                BankSystem.Add("8521", "FINNOVA");
                BankSystem.Add("8389", "FINNOVA");
                BankSystem.Add("6980", "FINNOVA");
                BankSystem.Add("8327", "FINNOVA");
                BankSystem.Add("6182", "FINNOVA");
                BankSystem.Add("6434", "FINNOVA");
                BankSystem.Add("6575", "FINNOVA");
                BankSystem.Add("6588", "FINNOVA");
                BankSystem.Add("6450", "FINNOVA");
                BankSystem.Add("6935", "FINNOVA");
                BankSystem.Add("6977", "FINNOVA");
                BankSystem.Add("6955", "FINNOVA");
                BankSystem.Add("6313", "FINNOVA");
                BankSystem.Add("6888", "FINNOVA");
                BankSystem.Add("6858", "FINNOVA");
                BankSystem.Add("6240", "FINNOVA");
                BankSystem.Add("6180", "FINNOVA");
                BankSystem.Add("6670", "FINNOVA");
                BankSystem.Add("6866", "FINNOVA");
                BankSystem.Add("6814", "FINNOVA");
                BankSystem.Add("6428", "FINNOVA");
                BankSystem.Add("6850", "FINNOVA");
                BankSystem.Add("6387", "FINNOVA");
                BankSystem.Add("8519", "FINNOVA");
                BankSystem.Add("6835", "FINNOVA");
                BankSystem.Add("773", "FINNOVA");
                BankSystem.Add("774", "FINNOVA");
                BankSystem.Add("6807", "FINNOVA");
                BankSystem.Add("6875", "FINNOVA");
                BankSystem.Add("6830", "FINNOVA");
                BankSystem.Add("8401", "FINNOVA");
                BankSystem.Add("779", "FINNOVA");
                BankSystem.Add("780", "FINNOVA");
                BankSystem.Add("6828", "FINNOVA");
                BankSystem.Add("8785", "FINNOVA");
                BankSystem.Add("6342", "FINNOVA");
                BankSystem.Add("782", "FINNOVA");
                BankSystem.Add("6363", "FINNOVA");
                BankSystem.Add("8395", "FINNOVA");
                BankSystem.Add("8784", "FINNOVA");
                BankSystem.Add("6374", "FINNOVA");
                BankSystem.Add("6824", "FINNOVA");
                BankSystem.Add("6633", "FINNOVA");
                BankSystem.Add("6186", "FINNOVA");
                BankSystem.Add("6690", "FINNOVA");
                BankSystem.Add("785", "FINNOVA");
                BankSystem.Add("6300", "FINNOVA");
                BankSystem.Add("8821", "FINNOVA");
                BankSystem.Add("8391", "FINNOVA");
                BankSystem.Add("6877", "FINNOVA");
                BankSystem.Add("6382", "FINNOVA");
                BankSystem.Add("788", "FINNOVA");
                BankSystem.Add("765", "FINNOVA");
                BankSystem.Add("766", "FINNOVA");
                BankSystem.Add("777", "FINNOVA");
                BankSystem.Add("787", "FINNOVA");
                BankSystem.Add("789", "FINNOVA");
                BankSystem.Add("6873", "FINNOVA");
                BankSystem.Add("8255", "FINNOVA");

                // Written once, when the type is first used.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Log, LogManager.LogType.Log, "BankSystem listed");

            }
            catch (Exception ex)
            {
                // The exception is logged at Loader level and not rethrown, so type initialization
                // still succeeds with a partial table.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Loader,
                    LogManager.LogType.Log, ex);
            }
        }



        static public bool IsFinnova(string valnerelBC)
        {
            // The null-or-empty test comes first because ContainsKey throws on a null key. For
            // example, "6900" gives true, while "6901", "" or null give false.
            return !string.IsNullOrEmpty(valnerelBC) && BankSystem.ContainsKey(valnerelBC) && BankSystem[valnerelBC] == "FINNOVA";
        }
    }
}
