/*
 * Converts a metadata DTO into a newly allocated native object derived from MetaDataBase. Convert
 * creates a private visitor instance, lets the DTO's Accept pick the Handle overload for its
 * runtime type, and returns the pointer that overload stored in result. Each overload allocates
 * raw native memory, constructs the concrete type in place, and releases the memory only if
 * construction throws. It then passes the new object and the DTO to a two-argument overload keyed
 * to the shared base, choice, single-choice or file type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class MetaDataFromDTO : Sellaza.Welletro.Valnerel.DataContracts.MetaData.IMetaDataVisitor, IDisposable
{
    // Fields
    unsafe private MetaDataBase *result;

    // Methods
    public static unsafe MetaDataBase* Convert(Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO element)
    {
        // A fresh visitor is created for each call, so results from separate conversions never
        // mix. A null element throws NullReferenceException at Accept.
        MetaDataFromDTO dto = new MetaDataFromDTO();
        element.Accept(dto);
        return dto.result;
    }

    /// <summary>
    /// Ignores src and starts with a null result, like the default constructor.
    /// </summary>
    private unsafe MetaDataFromDTO(MetaDataFromDTO src)
    {
        this.result = null;
    }

    private unsafe MetaDataFromDTO()
    {
        this.result = null;
    }

    public virtual unsafe void HandleBase(Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO element)
    {
        // Sizes differ by concrete type (0x48, 0x54, 0x58, 100), and each new/delete pair within a
        // method must use the same value.
        MetaDataBase* rawVal = (MetaDataBase*)Module1.@new(0x48);
        bool flag = false;
        MetaDataBase* newMetaData;
        try
        {
            // A null allocation skips construction and leaves newMetaData null, which is then
            // stored and passed on unchanged.
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataBase(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            // Set only after construction returns. If construction threw, flag stays false and the
            // finally block frees the raw memory before the exception propagates.
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x48);
            }
        }
        // result is recorded before HandleBase(element, newMetaData) runs, whereas the other
        // overloads record it only after their helper returns.
        this.result = newMetaData;
        this.HandleBase(element, newMetaData);
    }

    public virtual unsafe void HandleChoice(Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceCheckDTO element)
    {
        MetaDataChoiceCheck* rawVal = (MetaDataChoiceCheck*)Module1.@new(0x54);
        bool flag = false;
        MetaDataChoiceCheck* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataChoiceCheck(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x54);
            }
        }
        // Upcasting both the DTO and the native pointer selects the overload that takes the shared
        // choice types, so check and toggle go through the same path.
        this.HandleChoice((Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceDTO)element, (MetaDataChoice*)newMetaData);
        // Cast back to MetaDataBase so Convert can return every concrete kind through one pointer
        // type.
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleChoice(Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceToggleDTO element)
    {
        MetaDataChoiceToggle* rawVal = (MetaDataChoiceToggle*)Module1.@new(0x54);
        bool flag = false;
        MetaDataChoiceToggle* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataChoiceToggle(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x54);
            }
        }
        this.HandleChoice((Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceDTO)element, (MetaDataChoice*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleChoice(Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceAutoCompleteDTO element)
    {
        MetaDataChoiceAutoComplete* rawVal = (MetaDataChoiceAutoComplete*)Module1.@new(0x58);
        bool flag = false;
        MetaDataChoiceAutoComplete* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataChoiceAutoComplete(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x58);
            }
        }
        // Autocomplete, combo and radio go through HandleSingleChoice rather than HandleChoice.
        // The DTO is passed as is, and only the native pointer is cast.
        this.HandleSingleChoice(element, (MetaDataSingleChoice*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleChoice(Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceComboDTO element)
    {
        MetaDataChoiceCombo* rawVal = (MetaDataChoiceCombo*)Module1.@new(0x58);
        bool flag = false;
        MetaDataChoiceCombo* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataChoiceCombo(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x58);
            }
        }
        this.HandleSingleChoice(element, (MetaDataSingleChoice*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleChoice(Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceRadioDTO element)
    {
        MetaDataChoiceRadio* rawVal = (MetaDataChoiceRadio*)Module1.@new(0x58);
        bool flag = false;
        MetaDataChoiceRadio* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataChoiceRadio(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 0x58);
            }
        }
        this.HandleSingleChoice(element, (MetaDataSingleChoice*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleFile(Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileUploadDTO element)
    {
        // File upload and download both use size 100 and share the HandleFile(MetaDataFileDTO,
        // MetaDataFile*) path.
        MetaDataFileUpload* rawVal = (MetaDataFileUpload*)Module1.@new(100);
        bool flag = false;
        MetaDataFileUpload* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataFileUpload(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 100);
            }
        }
        this.HandleFile((Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDTO)element, (MetaDataFile*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    public virtual unsafe void HandleFile(Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDownloadDTO element)
    {
        MetaDataFileDownload* rawVal = (MetaDataFileDownload*)Module1.@new(100);
        bool flag = false;
        MetaDataFileDownload* newMetaData;
        try
        {
            if (rawVal != null)
            {
                newMetaData = Module1.ConstructMetaDataFileDownload(rawVal);
            }
            else
            {
                newMetaData = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete((void *)rawVal, 100);
            }
        }
        this.HandleFile((Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDTO)element, (MetaDataFile*)newMetaData);
        this.result = (MetaDataBase*)newMetaData;
    }

    /// <summary>
    /// Empty, so disposing the visitor leaves the converted object alive for the caller of Convert.
    /// </summary>
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
