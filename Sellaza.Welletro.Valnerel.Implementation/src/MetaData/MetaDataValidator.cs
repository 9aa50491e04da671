/*
 * Checks a metadata page tree and records a message on each element it visits. Each static
 * Validate call makes a new visitor; Work calls Accept with that visitor on the page's top-level
 * items, and the visitor's Handle methods write a formatted StringResource message on failure or
 * an empty string on success. HandleGroup walks its own children the same way, so nested groups of
 * any depth are covered. The only shared state is the result flag, which goes from true to false
 * and never back. Work and HandleGroup read it after each child, and the Validate overloads return
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    /// <summary>
    /// Visitor that sets ValidationError on every element, to an empty string when the value
    /// passes. It folds all errors into one result, which stays true only if no element got an
    /// error.
    /// </summary>
    public partial class MetaDataValidator : IMetaDataVisitor
    {
        /// <summary>
        /// Starts true in the constructor. Work and HandleGroup only ever set it to false, so one
        /// instance reports whether any item it visited across all pages had an error.
        /// </summary>
        private bool result;

        /// <summary>
        /// Private, so instances come only from the static Validate methods, and each call starts
        /// with a fresh true result.
        /// </summary>
        private MetaDataValidator()
        {
            result = true;
        }


        /// <summary>
        /// A null collection counts as valid. Unlike the single-page overload, this one does not
        /// set HasValidationErrors on the pages.
        /// </summary>
        public static bool Validate(ICollection<MetaDataPageDTO> data)
        {
            if (data == null) return true;

            var validator = new MetaDataValidator();
            // Pages are visited in collection order and share one result. An error on the first
            // page makes the return false even if later pages pass, but later pages still get
            // their ValidationError values written.
            foreach (var pg in data)
            {
                validator.Work(pg);
            }

            // An empty collection visits nothing and returns true.
            return validator.result;

        }


        public static bool Validate(MetaDataPageDTO data)
        {
            if (data == null) return true;
            
            // A fresh visitor keeps errors from earlier calls out of this page's result.
            var validator = new MetaDataValidator();
            validator.Work(data);
            // Written after the walk, so the flag covers errors found in nested groups as well as
            // in top-level items.
            data.HasValidationErrors = !validator.result;
            return validator.result;
        }


        /// <summary>
        /// Every item is visited even after a failure, so that all errors on the page are filled in
        /// at once.
        /// </summary>
        private void Work(MetaDataPageDTO data)
        {
            // A null page or a page with null Items adds nothing and leaves the result unchanged,
            // so it counts as valid.
            if (data == null) return;
            if (data.Items == null) return;
            foreach (var item in data.Items)
            {
                item.Accept(this);
                // The check comes after Accept so that it reads the value the handler has just
                // written. Any text other than empty or whitespace counts as a failure.
                if (!string.IsNullOrWhiteSpace(item.ValidationError))
                {
                    result = false;
                }
            }
        }

        #region IMetaDataVisitor

        /// <summary>
        /// These element kinds are never checked, so their ValidationError is always cleared to
        /// empty and they always pass.
        /// </summary>
        public void HandleBase(MetaDataBaseDTO element)
        {
            element.ValidationError = string.Empty;
        }

        public void HandleActivity(MetaDataActivityDTO element)
        {
            element.ValidationError = string.Empty;
        }

        public void HandleBinary(MetaDataBinaryDTO element)
        {
            element.ValidationError = string.Empty;
        }

        public void HandleBool(MetaDataBoolDTO element)
        {
            // Data is a nullable bool. An explicit false is a valid answer, and only a missing
            // value on a required element is an error.
            if (element.Data.HasValue == false && element.IsOptional == false)
            {
                element.ValidationError = StringResource.ErrorNoValue;
            }
            else
            {
                element.ValidationError = string.Empty;
            }
        }

        /// <summary>
        /// Buttons are validated exactly like a choice.
        /// </summary>
        public void HandleButtons(MetaDataButtonsDTO element)
        {
            this.HandleChoice(element);
        }

        /// <summary>
        /// With radio buttons, Data is always rebuilt from the IsSelected flags, which replaces any
        /// earlier value. Otherwise Data is filled only when it is empty. If nothing is selected,
        /// Data ends up null.
        /// </summary>
        public void HandleChoice(MetaDataChoiceDTO element)
        {
            // The selection is rebuilt only here. Without radio buttons, a Data value already set
            // is kept as it is, even if no item is marked selected.
            if (element.Data == null || element.UseRadioButtons)
            {
                MetaDataChoiceDTO.Item selectedItem = null;
                // The first item marked IsSelected wins. With items A (unselected), B (selected)
                // and C (selected), Data becomes B and C is ignored.
                foreach (var item in element.Items)
                {
                    if (item.IsSelected)
                    {
                        selectedItem = item;
                        break;
                    }
                }

                element.Data = selectedItem;
            }

            // An optional choice with nothing selected passes with an empty error.
            if (element.Data == null && element.IsOptional == false)
            {
                element.ValidationError = StringResource.ErrorNoChoice;
            }
            else
            {
                element.ValidationError = string.Empty;
            }
        }

        public void HandleDateTime(MetaDataDateTimeDTO element)
        {
            // The range checks are inclusive. A Data equal to Minimum or Maximum passes, and only
            // values strictly outside the range fail.
            if (element.Data.HasValue)
            {
                // The minimum is checked first, so only one error is reported even when Minimum is
                // greater than Maximum.
                if (element.Data.Value < element.Minimum)
                {
                    // "G" formats the DateTime with the current culture's short date and long time
                    // patterns.
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("G"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("G"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        public void HandleDecimal(MetaDataDecimalDTO element)
        {
            // Same structure as the other numeric handlers. For example, with Minimum 1, Maximum
            // 10 and Data 10.5, the minimum check passes and the maximum check sets ErrorRangeMax
            // with the limit shown as "10.00".
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    // "N2" shows the limit with two decimals, for example 1000 is shown as
                    // "1,000.00" in an English culture.
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("N2"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("N2"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                // A missing value is an error only on a required element. An optional element with
                // no value passes without any range check.
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        /// <summary>
        /// The range checks use plain comparisons. If Data is NaN, both comparisons are false, so
        /// the value passes.
        /// </summary>
        public void HandleDouble(MetaDataDoubleDTO element)
        {
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    // "N" uses the culture's default number of decimals.
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("N"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("N"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        public void HandleFile(MetaDataFileDownloadDTO element)
        {
            // Download and upload elements share one rule, which looks only at FileStoreId.
            HandleFileIntern(element);
        }

        public void HandleFile(MetaDataFileUploadDTO element)
        {
            HandleFileIntern(element);
        }

        /// <summary>
        /// Takes the shared base type so that both file element kinds can use one check.
        /// </summary>
        private void HandleFileIntern(MetaDataFileDTO element)
        {
            // Guid.Empty stands for no stored file.
            if (element.FileStoreId == Guid.Empty && element.IsOptional == false)
            {
                element.ValidationError = StringResource.ErrorNoFileSelected;
            }
            else
            {
                element.ValidationError = string.Empty;
            }
        }

        /// <summary>
        /// A group's own ValidationError is left untouched. Its children's errors are folded into
        /// the result directly.
        /// </summary>
        public void HandleGroup(MetaDataGroupDTO element)
        {
            // Children are checked in order. A nested group comes back into this method through
            // Accept, so errors at any depth clear the shared result directly.
            foreach (var item in element.Items)
            {
                item.Accept(this);
                if (!string.IsNullOrWhiteSpace(item.ValidationError))
                {
                    this.result = false;
                }
            }
        }

        public void HandleImage(MetaDataImageDTO element)
        {
            // Images are never checked and always pass.
            element.ValidationError = string.Empty;
        }

        public void HandleInt(MetaDataIntDTO element)
        {
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    // "D" prints the integer with no group separators, so a Minimum of -5 is shown
                    // as "-5" in the message.
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("D"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("D"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        /// <summary>
        /// A password follows the string rules, so a masked value is checked as typed.
        /// </summary>
        public void HandlePassword(MetaDataPasswordDTO element)
        {
            // Passing the element to HandleString compiles only because MetaDataPasswordDTO is a
            // MetaDataStringDTO, so it gets the same emptiness, regex and length rules.
            HandleString(element);
        }

        /// <summary>
        /// Same range logic as HandleInt, applied to the short type.
        /// </summary>
        public void HandleShort(MetaDataShortDTO element)
        {
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("D"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("D"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        public void HandleString(MetaDataStringDTO element)
        {
            // A value that is only whitespace counts as missing, not as too short.
            if (string.IsNullOrWhiteSpace(element.Data))
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(element.RegEx))
                {
                    // MinimumLength is checked even without a regex. A MaximumLength of zero or
                    // less means there is no upper limit.
                    if (element.Data.Length < element.MinimumLength)
                    {
                        // For example, with a MinimumLength of 3 and Data "ab" (length 2), the
                        // message is formatted with "3". Data is known to be non-blank here.
                        element.ValidationError = string.Format(StringResource.ErrorTooShort, element.MinimumLength.ToString("D"));
                        return;
                    }

                    // For example, with a MaximumLength of 5, Data "abcdef" (length 6) fails, and
                    // with a MaximumLength of 0 the same Data passes.
                    if (element.MaximumLength > 0 && element.Data.Length > element.MaximumLength)
                    {
                        element.ValidationError = string.Format(StringResource.ErrorTooLong, element.MaximumLength.ToString("D"));
                        return;
                    }

                    // This is reached only when the length is within both limits, and it clears
                    // any message left from an earlier run.
                    element.ValidationError = string.Empty;
                }
                else
                {
                    // The regex is built from element data on every call, and an invalid pattern
                    // throws here. Match succeeds on any substring unless the pattern is anchored.
                    var regEx = new Regex(element.RegEx);
                    // Regex.Match returns the first match found anywhere in Data. Only its Success
                    // flag is used, not the matched text.
                    var match = regEx.Match(element.Data);
                    if (match.Success)
                    {
                        // The length limits apply only after the pattern has matched. A mismatch
                        // reports ErrorWrongValue instead.
                        if (element.Data.Length < element.MinimumLength)
                        {
                            // The same length rules as the branch without a regex, applied only
                            // after the pattern has matched.
                            element.ValidationError = string.Format(StringResource.ErrorTooShort, element.MinimumLength.ToString("D"));
                            return;
                        }

                        if (element.MaximumLength > 0 && element.Data.Length > element.MaximumLength)
                        {
                            element.ValidationError = string.Format(StringResource.ErrorTooLong, element.MaximumLength.ToString("D"));
                            return;
                        }

                        element.ValidationError = string.Empty;
                    }
                    else
                    {
                        // A failed match gets a single generic message, with no length check and
                        // no details of the pattern.
                        element.ValidationError = StringResource.ErrorWrongValue;
                    } 
                }
            }
        }

        /// <summary>
        /// Same as HandleInt for unsigned values. A Data of 0 with a Minimum of 1 fails the minimum
        /// check.
        /// </summary>
        public void HandleUInt(MetaDataUIntDTO element)
        {
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("D"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("D"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same range logic for unsigned short values, with "D" formatting of the limit in the
        /// message.
        /// </summary>
        public void HandleUShort(MetaDataUShortDTO element)
        {
            if (element.Data.HasValue)
            {
                if (element.Data.Value < element.Minimum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMin, element.Minimum.ToString("D"));
                    return;
                }

                if (element.Data.Value > element.Maximum)
                {
                    element.ValidationError = string.Format(StringResource.ErrorRangeMax, element.Maximum.ToString("D"));
                    return;
                }

                element.ValidationError = string.Empty;
            }
            else
            {
                if (element.IsOptional == false)
                {
                    element.ValidationError = StringResource.ErrorNoValue;
                }
                else
                {
                    element.ValidationError = string.Empty;
                }
            }
        }

        /// <summary>
        /// Checks the Url property rather than a Data value. Whitespace alone counts as missing.
        /// </summary>
        public void HandleUrl(MetaDataUrlDTO element)
        {
            // Only the presence of Url is checked, not its format.
            if (string.IsNullOrWhiteSpace(element.Url) == true && element.IsOptional == false)
            {
                element.ValidationError = StringResource.ErrorNoValue;
            }
            else
            {
                element.ValidationError = string.Empty;
            }
        }


        #endregion

    }
}
