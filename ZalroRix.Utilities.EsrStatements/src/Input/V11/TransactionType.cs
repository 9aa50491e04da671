/*
 * Interprets the transaction type field of a V11 record, optionally together with a transaction
 * code field, by looking both up in one of two static tables chosen by the data format. The
 * constructor copies the type field's state through the base copy constructor and then flags an
 * error when no table row matches. GetTransaction, GetAmountSign and GetTransactionDescription
 * each scan the selected table in declaration order. Each stops at the first row whose type text
 * equals the field text and whose code passes CheckTransactionCode. The classification methods
 * build on GetTransaction, so every answer depends on the format, the optional code and the order
 * of rows.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using System;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    public class TransactionType : EsrField
    {
        /// <summary>
        /// Classification used by the Is... methods. Unknown is the result when the field has no
        /// value, the format has no table, or no row matches.
        /// </summary>
        enum Transaction { Unknown, EsrCredit, EsrStorno, EsrCorrection, LsvCredit, LsvStorno, LsvCorrection, TotalPositive, TotalNegative };
        /// <summary>
        /// Sign reported by GetAmountSign. Storno and total-negative rows carry AmountNegative;
        /// credit, correction and total-positive rows carry AmountPositive.
        /// </summary>
        public enum AmountSign { AmountPositive = 1, AmountNegative = 2 }

        /// <summary>
        /// Text of the optional code field. It is null when no code field was given or its value
        /// was rejected, and then CheckTransactionCode accepts every row.
        /// </summary>
        private string transactionCode = null;


        /// <summary>
        /// Builds a type without a code, so rows are matched by type text alone and the first row
        /// with that text wins.
        /// </summary>
        public TransactionType(EsrField esrFieldTransactionType, EsrV11DataFormat esrV11DataFormat)
            : this(esrFieldTransactionType, null, esrV11DataFormat)
        {
        }

        /// <summary>
        /// Starts as Unknown, for which GetArrayTransactionDescription returns no table; every
        /// lookup would fall back to its default until the constructor assigns the real format.
        /// </summary>
        private EsrV11DataFormat esrV11DataFormat = EsrV11DataFormat.Unknown;

        /// <summary>
        /// The base copy constructor takes over value, name and error list from the already
        /// validated type field. If that field's value was rejected, no lookup error is added on
        /// top.
        /// </summary>
        public TransactionType(EsrField esrFieldTransactionType, EsrField esrFieldTransactionCode, EsrV11DataFormat esrV11DataFormat)
            : base(esrFieldTransactionType)
        {
            // Must be set before the description lookup below, because that lookup selects its
            // table from this format.
            this.esrV11DataFormat = esrV11DataFormat;

            if (esrFieldTransactionCode != null)
            {
                // ToString yields null for a rejected code field, which leaves transactionCode
                // null and the code unchecked.
                transactionCode = esrFieldTransactionCode.ToString();
            }


            // A null description means either no match in the selected table or an Unknown format
            // with no table at all; both are reported as an unknown transaction type.
            if ((esrFieldValue != null) && string.IsNullOrEmpty(GetTransactionDescription()))
            {
                // Position and name come from the copied type field, so the error points at the
                // type text.
                parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName,
                    string.Format(ResourceV11.EsrFieldError_UnknownTransactionType, esrFieldValue.text));
            }
        }

        /// <summary>
        /// True for ESR credit, storno and correction rows. False when the field has no value or
        /// the lookup gives Unknown or another kind.
        /// </summary>
        public bool IsEsrRecordCredit()
        {
            bool result = false;
            if (esrFieldValue != null)
            {
                Transaction transaction = GetTransaction(esrFieldValue.text);
                // Storno and correction rows count as ESR records here, not only plain credits.
                result = ((transaction == Transaction.EsrCredit) || ((transaction == Transaction.EsrStorno)) || (transaction == Transaction.EsrCorrection));
            }

            return result;
        }

        /// <summary>
        /// Same test as IsEsrRecordCredit, but for the LSV credit, storno and correction kinds.
        /// </summary>
        public bool IsLsvRecordCredit()
        {

            bool result = false;
            if (esrFieldValue != null)
            {
                Transaction transaction = GetTransaction(esrFieldValue.text);
                result = ((transaction == Transaction.LsvCredit) || ((transaction == Transaction.LsvStorno)) || (transaction == Transaction.LsvCorrection));
            }

            return result;
        }

        /// <summary>
        /// True only for the two total kinds; with no value, the Unknown default makes it false.
        /// </summary>
        public bool IsEsrRecordTotal()
        {
            Transaction transaction = Transaction.Unknown;
            if (esrFieldValue != null)
            {
                transaction = GetTransaction(esrFieldValue.text);
            }

            // Example: in Type3, text "995" maps to TotalNegative and gives true, while "002" maps
            // to EsrCredit and gives false.
            return ((transaction == Transaction.TotalPositive) || ((transaction == Transaction.TotalNegative)));
        }

        /// <summary>
        /// Returns the sign of the first matching row. It defaults to AmountNegative when the field
        /// has no value, the format has no table, or nothing matches.
        /// </summary>
        public AmountSign GetAmountSign()
        {
            AmountSign result = AmountSign.AmountNegative;
            if (esrFieldValue != null)
            {
                // Uses the same first-match scan as GetTransaction but reads the sign column
                // instead of the kind.
                TransactionDescription[] arrayTransactionDescription = GetArrayTransactionDescription();
                if (arrayTransactionDescription != null)
                {
                    // Example: Type3 text "005" hits a storno row and gives AmountNegative; "008"
                    // hits a correction row and gives AmountPositive.
                    string transactionType = esrFieldValue.text;
                    foreach (TransactionDescription transactionDescription in arrayTransactionDescription)
                    {
                        // !! Achtung: TransactionCode im ESR File wird gar nicht benutzt, aber in den Banken testinformationen schon (hat einfach keine Bedeutung aber schon hier mitgeschickt) !!
                        if ((transactionType == transactionDescription.transactionType) && CheckTransactionCode(transactionDescription))
                        {
                            // A matching row without a sign throws rather than falling back to the
                            // default.
                            if (transactionDescription.amountSign.HasValue)
                            {
                                result = transactionDescription.amountSign.Value;
                            }
                            else
                            {
                                throw new Exception(string.Format("transactionDescription.amountSign not set! transactionType = \"{0}\"", transactionType));
                            }
                            // Stopping at the first match makes table order decide between rows
                            // that share the same type text.
                            break;
                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Returns the resource text of the first matching row, or null when nothing matches; the
        /// constructor relies on that null to detect unknown types.
        /// </summary>
        public string GetTransactionDescription()
        {
            string result = null;
            if (esrFieldValue != null)
            {
                string transactionType = esrFieldValue.text;

                TransactionDescription[] arrayTransactionDescription = GetArrayTransactionDescription();
                if (arrayTransactionDescription != null)
                {
                    foreach (TransactionDescription transactionDescription in arrayTransactionDescription)
                    {
                        // !! Achtung: TransactionCode im ESR File wird gar nicht benutzt (aber in den Banken testinformationen schon) !!
                        if ((transactionType == transactionDescription.transactionType) && CheckTransactionCode(transactionDescription))
                        {
                            // A matching row without text throws instead of returning null, so it
                            // is not reported as an unknown type.
                            if (transactionDescription.transactionText != null)
                            {
                                result = transactionDescription.transactionText;
                            }
                            else
                            {
                                throw new Exception(string.Format("transactionDescription.transactionType not set! transactionType = \"{0}\"", transactionType));
                            }
                            break;
                        }
                    }

                }

            }

            return result;
        }

        /// <summary>
        /// Maps Type3 and Type4 to their static tables. Unknown and any other value give null,
        /// which each caller treats as no match.
        /// </summary>
        private TransactionDescription[] GetArrayTransactionDescription()
        {
            TransactionDescription[] result = null;
            switch (esrV11DataFormat)
            {
                case EsrV11DataFormat.Type3:
                    result = arrayTransactionDescription_EsrType3;
                    break;
                case EsrV11DataFormat.Type4:
                    result = arrayTransactionDescription_EsrType4;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Shares the matching rule of the other lookups but takes the type text as an argument;
        /// callers pass the field text.
        /// </summary>
        private Transaction GetTransaction(string transactionType)
        {
            Transaction result = Transaction.Unknown;

            TransactionDescription[] arrayTransactionDescription = GetArrayTransactionDescription();
            if (arrayTransactionDescription != null)
            {
                // Rows are scanned in declaration order, and the first row passing both the type
                // check and the code check decides the result.
                foreach (TransactionDescription transactionDescription in arrayTransactionDescription)
                {
                    // !! Achtung: TransactionCode im ESR File wird gar nicht benutzt (aber in den Banken testinformationen schon) !!
                    if ((transactionType == transactionDescription.transactionType) && CheckTransactionCode(transactionDescription))
                    {
                        // A matching row with no Transaction value throws, so Unknown is returned
                        // only when nothing matches.
                        if (transactionDescription.transaction != null)
                        {
                            result = transactionDescription.transaction.Value;
                        }
                        else
                        {
                            throw new Exception(string.Format("transactionDescription.transactionType not set! transactionType = \"{0}\"", transactionType));
                        }
                        break;
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// A row matches on code when either side has no code or both codes are equal. Example:
        /// with code "05" and type "1" in Type4, the four rows coded 98 and 99 fail, and the
        /// uncoded row with type "1" yields EsrCredit.
        /// </summary>
        private bool CheckTransactionCode(TransactionDescription transactionDescription)
        {
            bool result = false;

            if ((transactionCode != null) && (transactionDescription.transactionCode != null))
            {
                // Codes are compared as exact strings, with no trimming or numeric conversion.
                result = (transactionCode == transactionDescription.transactionCode);
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// One table row: the type text to match, an optional code that narrows the match, and the
        /// kind, sign and display text reported for it. The nullable members let a row leave a
        /// value unset, which the lookups turn into exceptions.
        /// </summary>
        private class TransactionDescription
        {
            /// <summary>
            /// Null matches any code from the caller. A value must equal the caller's code unless
            /// the caller has none.
            /// </summary>
            public string transactionCode;
            /// <summary>
            /// Compared with the field text by exact string equality, so "1" and "001" are
            /// different types and no padding is applied.
            /// </summary>
            public string transactionType;
            public Transaction? transaction;
            /// <summary>
            /// Read by GetAmountSign; a matching row left null makes that method throw.
            /// </summary>
            public AmountSign? amountSign;
            /// <summary>
            /// Returned by GetTransactionDescription. A matching row left null makes the
            /// constructor's validation throw rather than log an error.
            /// </summary>
            public string transactionText;
        }

        // ESR type 3: "Verarbeitungen im Privat-/Geschäfts-Layout"

        private static TransactionDescription[] arrayTransactionDescription_EsrType3 = new TransactionDescription[]
        {
            new TransactionDescription
            {
                // Every row in the Type3 table has a null code, so CheckTransactionCode always
                // passes and the three-character type text alone selects the row. Each type text
                // appears once, so row order does not change the result.
                transactionCode = null,
                transactionType = "002",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "012",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "032",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "102",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "112",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "132",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "001",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "011",     // "Bareinzahlung"
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,      // 2= Einzelsätze und Storni ;  0= Einzelsätze mit Text ; 1= Totalsätze ; 6= Korrekturen ; 7= berticht (aber treffen alle äquivalenten )
                transactionType = "101",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "111",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "022",     // "ISR-Basisverfahren mit Zeitschriftenabo"
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "005",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "015",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "035",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "105",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "115",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "135",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "025",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "008",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "018",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "038",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "108",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "118",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "138",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "028",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "202",
                transaction = Transaction.LsvCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_LsvCredit
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "205",
                transaction = Transaction.LsvStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_LsvStorno
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "208",
                transaction = Transaction.LsvCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_LsvCorrection
            },

            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "995",
                transaction = Transaction.TotalNegative,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_TotalAmountNegative
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "999",
                transaction = Transaction.TotalPositive,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_TotalAmountPositive
            }
        };


        // ESR type 4: "Verarbeitungen im Firmen-Service-Layout"

        private static TransactionDescription[] arrayTransactionDescription_EsrType4 = new TransactionDescription[]
        {
            new TransactionDescription
            {
                // Type texts repeat in the Type4 table, so order matters: the rows coded 98 and 99
                // come before the uncoded rows for "1" and "2". With no code given, type "1"
                // matches this first row and reads as TotalPositive, never EsrCredit. With code
                // "98" or "99" it is a total, and with any other code the coded rows fail and the
                // uncoded row gives EsrCredit.
                transactionCode = "98",
                transactionType = "1",
                transaction = Transaction.TotalPositive,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_TotalAmountPositive
            },
            new TransactionDescription
            {
                transactionCode = "98",
                transactionType = "2",
                transaction = Transaction.TotalNegative,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_TotalAmountNegative
            },
            new TransactionDescription
            {
                transactionCode = "99",
                transactionType = "1",
                transaction = Transaction.TotalPositive,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_TotalAmountPositive
            },
            new TransactionDescription
            {
                transactionCode = "99",
                transactionType = "2",
                transaction = Transaction.TotalNegative,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_TotalAmountNegative
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "1",
                transaction = Transaction.EsrCredit,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCredit
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "2",
                transaction = Transaction.EsrStorno,
                amountSign = AmountSign.AmountNegative,
                transactionText = Resource1.EsrRecordType_EsrStorno
            },
            new TransactionDescription
            {
                transactionCode = null,
                transactionType = "3",
                transaction = Transaction.EsrCorrection,
                amountSign = AmountSign.AmountPositive,
                transactionText = Resource1.EsrRecordType_EsrCorrection
            }
        };

        /// <summary>
        /// Selects the table used by every lookup. Unknown has no table, so a field built with it
        /// always gets the unknown-type error when it has a value.
        /// </summary>
        public enum EsrV11DataFormat { Unknown = 1, Type3 = 2, Type4 = 3 };
    }
}
