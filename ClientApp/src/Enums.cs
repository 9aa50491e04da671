/*
 * Groups numeric error codes by where the failure comes from: general database errors in the 10000
 * block, client app database in 11000, mandator database in 12000, migration database in 13000,
 * and 99999 for anything unidentified.
 */
namespace ClientApp
{
    public class Enums
    {
        public enum ErrorCodes
        {
            #region Db Errors : Errors 10000-10999
            DBMISSING = 10000,
            VERSION_DETAILS_EXCEPTION = 10001,
            UPDATEEXCEPTION  = 10002,
            #endregion

            #region Client App DB - Errors 11000-11999
            TABLENOTAVAILABLE_CLIENTAPP = 11000,
            /// <summary>
            /// Within a block, the table-missing and data-missing codes sit 100 apart, as 11000 and
            /// 11100.
            /// </summary>
            DATANOTAVAILABLE_CLIENTAPP =  11100,      
            #endregion

            #region Mandator DB - Errors 12000-12999
            TABLENOTAVAILABLE_MANDATOR = 12000,
            DATANOTAVAILABLE_MANDATOR = 12100,
            #endregion

            #region Migration DB - Errors 13000-13999
            TABLENOTAVAILABLE_MIGRATION = 13000,
            #endregion

            #region Unidentified - Errors 99999
            FATALERROR_UNIDENTIFIED = 99999,
            #endregion
        }        
    }

   
}
