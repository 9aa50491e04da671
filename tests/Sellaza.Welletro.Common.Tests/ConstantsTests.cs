using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Core.Service.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Xunit;

namespace Sellaza.Welletro.Common.Tests
{
    public class ConstantsTests
    {
        [Fact]
        public void EnumHelper_ParsesNamesIgnoringCase_AndFlagCombinations()
        {
            Assert.Equal(Periodicities.mt, EnumHelperCore.ToPeriodicities("MT", null, false));
            Assert.Equal(ArrangementLifecycleStates.Suspended, EnumHelperCore.ToArrangementLifecycleStates(" suspended ", null, false));
            Assert.Equal(Operations.Create | Operations.Update, EnumHelperCore.ToOperation("Create, Update", null, false));
            // Core.Service.DataContracts' own rewrite of the reply names happens before the base helper parses.
            Assert.Equal(OrderLifecycleStates.Transmitted, EnumHelperCore.ToOrderLifecycleStates("TransmittedNak", null, false));
            Assert.Equal(ExecStateDTO.Done, EnumHelperValnerel.ToExecStateDTO("Done", null, false));
        }

        [Fact]
        public void EnumHelper_NumbersCountOnlyWhereTheyNameAMember()
        {
            Assert.Equal(ArrangementLifecycleStates.Completed, EnumHelperCore.ToArrangementLifecycleStates("3", null, false));
            // ArrangementLifecycleStates starts at 1: "0" and "9" name no member.
            Assert.Equal(ArrangementLifecycleStates.Terminated, EnumHelperCore.ToArrangementLifecycleStates("0", ArrangementLifecycleStates.Terminated, true));
            Assert.Null(EnumHelperCore.ToNullableArrangementLifecycleStates("9", true));
            Assert.Throws<FormatException>(() => EnumHelperCore.ToArrangementLifecycleStates("0", null, false));
        }

        [Fact]
        public void EnumHelper_EmptyAndUnknownText_DefaultWhenSafe_FormatExceptionWhenNot()
        {
            Assert.Equal(Periodicities.y, EnumHelperCore.ToPeriodicities("", Periodicities.y, false));
            Assert.Equal(Periodicities.w, EnumHelperCore.ToPeriodicities("fortnightly", Periodicities.w, true));
            Assert.Equal(default(Periodicities), EnumHelperCore.ToPeriodicities("fortnightly", null, true));
            Assert.Throws<FormatException>(() => EnumHelperCore.ToPeriodicities("fortnightly", Periodicities.w, false));
            Assert.Throws<FormatException>(() => EnumHelperCore.ToPeriodicities(null, null, false));

            Assert.Null(EnumHelperCore.ToNullablePeriodicities("  ", false));
            Assert.Null(EnumHelperCore.ToNullablePeriodicities("fortnightly", true));
            Assert.Throws<FormatException>(() => EnumHelperCore.ToNullablePeriodicities("fortnightly", false));
        }

        [Fact]
        public void DataContractBase_RaisesPropertyChanged_FromContractSetters_OnlyOnChange()
        {
            var names = new List<string>();
            PropertyChangedEventHandler record = (s, e) => names.Add(e.PropertyName);

            var user = new UserDTO();
            user.PropertyChanged += record;
            user.FirstName = "Anna";
            user.FirstName = "Anna";
            user.Name = "anna";

            // Valnerel.DataContracts' metadata contracts call NotifyPropertyChanged() without a name.
            var item = new MetaDataStringDTO();
            item.PropertyName = "Iban";
            item.PropertyChanged += record;
            item.PropertyName = "Bic";

            Assert.Equal(new[] { "FirstName", "Name", "PropertyName" }, names);
        }

        [Fact]
        public void MetaDataClone_KeepsInfoText()
        {
            var item = new MetaDataStringDTO { InfoText = "IBAN des Kontos" };

            Assert.Equal("IBAN des Kontos", item.Clone().InfoText);
        }

        [Fact]
        public void FileFormat_NamesOfOneFormatShareAValue_InsideTheSchemaValidationRange()
        {
            // Checker, reader factory, schema validation and callers name one format differently.
            Assert.Equal(FileFormat.PAIN001, FileFormat.MES1V2_1_ELLELIA);
            Assert.Equal(FileFormat.ISR, FileFormat.Isr5);
            Assert.Equal(FileFormat.CAMT054, FileFormat.CAMT054_DEFAULT);
            Assert.Equal(FileFormatGroup.Statement, FileFormatGroup.Classic);
            Assert.NotEqual(FileFormat.PAIN002, FileFormat.Pain002_003_03);
            Assert.NotEqual(FileFormat.Container, FileFormat.CONTAINER);

            // Schema validation accepts only Pain001SixSID..CamtAChV001_054 (and the container).
            var validated = new[]
            {
                FileFormat.Pain001, FileFormat.PAIN001_001_03_DE, FileFormat.PAIN001_001_03_AT, FileFormat.Pain002,
                FileFormat.Iso20022Pain008, FileFormat.Pain008_DE, FileFormat.Pain008_AT,
                FileFormat.Camt052, FileFormat.Camt053, FileFormat.Camt054
            };
            foreach (var format in validated)
            {
                Assert.InRange(format, FileFormat.Pain001SixSID, FileFormat.CamtAChV001_054);
            }
        }
    }
}
