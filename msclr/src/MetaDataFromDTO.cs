/*
 * Builds a native metadata object from a metadata DTO through the visitor pattern. Convert creates
 * a fresh converter and lets the DTO's Accept pick the Handle overload for its concrete kind. Each
 * overload allocates a native block sized for that kind and runs a Module1 routine on it. It then
 * passes the pointer and the DTO to a two-argument helper for the shared part and stores the
 * pointer in result. Convert returns that pointer to the caller, who then owns it.
 */
using System;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

    internal partial class MetaDataFromDTO : IMetaDataVisitor, IDisposable
    {
        private unsafe MetaDataBase* result;

        //-----------
        // constructors:
        //-----------

        private unsafe MetaDataFromDTO(MetaDataFromDTO src)
        {
            result = null;
        }

        /// <summary>
        /// Both constructors are private, so instances come only from Convert, and each conversion
        /// starts with result null.
        /// </summary>
        private unsafe MetaDataFromDTO()
        {
            result = null;
        }

        /// <summary>
        /// A null element throws NullReferenceException at the Accept call. If Accept calls back no
        /// Handle overload, null is returned.
        /// </summary>
        public static unsafe MetaDataBase* Convert(MetaDataBaseDTO element)
        {
            MetaDataFromDTO converter = new MetaDataFromDTO();

            // Result is read only after Accept returns, because the Handle overload it calls back
            // is what stores the object there.
            element.Accept(converter);

            return converter.result;
        }

        //---------
        // methods:
        //---------

        public virtual unsafe void HandleBase(MetaDataBaseDTO element)
        {
            // If aox throws, constructed stays false and the finally frees the 72-byte block. The
            // same guard repeats in every overload with that overload's size.
            MetaDataBase* memory = (MetaDataBase*)Module1.@new(72u);
            MetaDataBase* @base;
            bool constructed = false;
            try
            {
                @base = memory != null ? Module1.aox(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 72u);
            }

            // Here result is set before the helper runs, while every other overload sets it only
            // after its helper returns.
            result = @base;


            HandleBase(element, @base);
        }


        public virtual unsafe void HandleChoice(MetaDataChoiceCheckDTO element)
        {
            // Check and toggle take 84 bytes, the three single-choice kinds 88 and the two file
            // kinds 100. Each size is both the block handed to that kind's Module1 routine and the
            // size given back to delete.
            MetaDataChoiceCheck* memory = (MetaDataChoiceCheck*)Module1.@new(84u);
            MetaDataChoiceCheck* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.aqd(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 84u);
            }

            // The pointer cast reuses the same address as a MetaDataChoice, so the shared helper
            // works on the object just created. The DTO cast selects the helper overload that
            // takes a MetaDataChoiceDTO.
            HandleChoice((MetaDataChoiceDTO)element, (MetaDataChoice*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleChoice(MetaDataChoiceToggleDTO element)
        {
            MetaDataChoiceToggle* memory = (MetaDataChoiceToggle*)Module1.@new(84u);
            MetaDataChoiceToggle* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.apz(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 84u);
            }

            HandleChoice((MetaDataChoiceDTO)element, (MetaDataChoice*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleChoice(MetaDataChoiceAutoCompleteDTO element)
        {
            MetaDataChoiceAutoComplete* memory = (MetaDataChoiceAutoComplete*)Module1.@new(88u);
            MetaDataChoiceAutoComplete* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.apv(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 88u);
            }

            // Autocomplete, combo and radio go through HandleSingleChoice with the DTO uncast,
            // while check and toggle go through HandleChoice.
            HandleSingleChoice(element, (MetaDataSingleChoice*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleChoice(MetaDataChoiceComboDTO element)
        {
            MetaDataChoiceCombo* memory = (MetaDataChoiceCombo*)Module1.@new(88u);
            MetaDataChoiceCombo* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.apr(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 88u);
            }

            HandleSingleChoice(element, (MetaDataSingleChoice*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleChoice(MetaDataChoiceRadioDTO element)
        {
            MetaDataChoiceRadio* memory = (MetaDataChoiceRadio*)Module1.@new(88u);
            MetaDataChoiceRadio* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.apn(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 88u);
            }

            HandleSingleChoice(element, (MetaDataSingleChoice*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleFile(MetaDataFileUploadDTO element)
        {
            MetaDataFileUpload* memory = (MetaDataFileUpload*)Module1.@new(100u);
            MetaDataFileUpload* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.aqq(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 100u);
            }

            // Upload and download share the MetaDataFileDTO helper, with the pointer passed as
            // MetaDataFile*.
            HandleFile((MetaDataFileDTO)element, (MetaDataFile*)choice);

            result = (MetaDataBase*)choice;
        }

        public virtual unsafe void HandleFile(MetaDataFileDownloadDTO element)
        {
            MetaDataFileDownload* memory = (MetaDataFileDownload*)Module1.@new(100u);
            MetaDataFileDownload* choice;
            bool constructed = false;
            try
            {
                choice = memory != null ? Module1.aqn(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)memory, 100u);
            }

            HandleFile((MetaDataFileDTO)element, (MetaDataFile*)choice);

            result = (MetaDataBase*)choice;
        }

        private void Destructor()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up managed resources
                Destructor();
            }
        }

        // Finish Destroy
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
