// Stand-in for List & Label's enumerations (combit.Reporting), written from the members its callers in this tree name.
using System;

namespace combit.Reporting
{
    /// <summary>Kind of project; the designer flag is added to it with |.</summary>
    [Flags]
    public enum LlProject
    {
        List = 1,
        Card = 2,
        SuperDesigner = 0x100
    }

    /// <summary>Where Print sends its output.</summary>
    public enum LlPrintMode
    {
        PrinterSelectMultipleCopies,
        Preview,
        Export
    }

    public enum LlBoxType
    {
        NormalMeter
    }

    public enum LlDialogMode
    {
        MinimizedTaskbar
    }

    public enum LlLanguage
    {
        German,
        English,
        French,
        Italian
    }

    /// <summary>Keys of ListLabel.ExportOptions.</summary>
    public enum LlExportOption
    {
        FileName,
        FileFormat,
        DefaultPath,
        SimpleExportMode,
        ExportTarget,
        ExportFile,
        ExportPath,
        ExportShowResult,
        ExportQuiet
    }

    public enum LlUnits
    {
        SysDefault,
        SystemDefault = SysDefault,
        Millimeter_1_100,
        Millimeter_1_1000,
        Inches,
        Centimeters,
        Measureable
    }

    public enum DataBindingMode
    {
        None,
        AutoDetect,
        DelayAutofill,
        GenericDataSource,
        ListOfCustomObject,
        UseListLabelObjects
    }

    public enum LlAutoMasterMode
    {
        AsFields
    }

    public enum LlDebug
    {
        Enabled
    }
}
