// Stand-in for List & Label's event handlers and event arguments (combit.Reporting), written from its callers in this tree.
using System;
using System.Drawing;

namespace combit.Reporting
{
    public delegate void DefineFieldsHandler(object sender, DefineElementsEventArgs e);

    public delegate void DefineVariablesHandler(object sender, DefineElementsEventArgs e);

    public delegate void NotifyProgressHandler(object sender, NotifyProgressEventArgs e);

    public delegate void AutoDefineElementHandler(object sender, AutoDefineElementEventArgs e);

    public delegate void DrawObjectHandler(object sender, DrawObjectEventArgs e);

    /// <summary>
    /// Handed to DefineFields and DefineVariables: the program adds one record's fields and says with IsLastRecord
    /// when the data has ended.
    /// </summary>
    public class DefineElementsEventArgs : EventArgs
    {
        public DefineElementsEventArgs(bool isDesignMode)
        {
            IsDesignMode = isDesignMode;
        }

        public bool IsDesignMode { get; private set; }

        public bool IsLastRecord { get; set; }

        public int ProgressPercent { get; set; }
    }

    /// <summary>Raised after each record handed to the report.</summary>
    public class NotifyProgressEventArgs : EventArgs
    {
    }

    /// <summary>Raised for each field taken from a DataSource.</summary>
    public class AutoDefineElementEventArgs : EventArgs
    {
    }

    /// <summary>Report objects are drawn by a real renderer only; this stand-in draws none.</summary>
    public class DrawObjectEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public Rectangle ClipRectangle { get; private set; }

        public Graphics Graphics { get; private set; }

        public bool IsBeforePaint { get; private set; }

        public bool HideObject { get; set; }
    }

    /// <summary>A report expression could not be evaluated; this stand-in evaluates none.</summary>
    public class ExpressionErrorEventArgs : EventArgs
    {
        public string ErrorText { get; private set; }
    }
}
