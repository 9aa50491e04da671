// Stand-in for List & Label's project object model (combit.Reporting.Dom), written from its caller in PCQrInvoice (a list project
// made of PDF objects, one per page). Save writes the project as a small XML file; no List & Label project format is made.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace combit.Reporting.Dom
{
    public enum LlDomFileMode
    {
        CreateAlways
    }

    public enum LlDomAccessMode
    {
        ReadWrite
    }

    public class ProjectList : IDisposable
    {
        private string fileName;

        public ProjectList(ListLabel listLabel)
        {
            ProjectParameters = new ProjectParameterCollection();
            Regions = new List<Region> { new Region() };
            Objects = new ObjectCollection();
        }

        public ProjectParameterCollection ProjectParameters { get; private set; }

        /// <summary>A new project has one region.</summary>
        public List<Region> Regions { get; private set; }

        public ObjectCollection Objects { get; private set; }

        /// <summary>CreateAlways starts an empty project that Save writes to this file.</summary>
        public void Open(string fileName, LlDomFileMode fileMode, LlDomAccessMode accessMode)
        {
            this.fileName = fileName;
        }

        public void Save()
        {
            var document = new XmlDocument();
            XmlElement project = document.CreateElement("Project");
            document.AppendChild(project);
            foreach (KeyValuePair<string, ProjectParameter> parameter in ProjectParameters.Items)
            {
                XmlElement element = Add(project, "Parameter");
                element.SetAttribute("Name", parameter.Key);
                element.InnerText = parameter.Value.Contents ?? string.Empty;
            }
            foreach (Region region in Regions)
                Add(project, "Region").SetAttribute("Orientation", region.Paper.Orientation ?? string.Empty);
            foreach (ObjectPdf pdf in Objects.Items)
            {
                XmlElement element = Add(project, "PdfObject");
                element.SetAttribute("FileName", pdf.Definition.Source.FileInfo.FileName ?? string.Empty);
                element.SetAttribute("OriginalSize", pdf.Definition.Source.Display.OriginalSize ?? string.Empty);
                element.SetAttribute("BreakBefore", pdf.BreakBefore ?? string.Empty);
                element.SetAttribute("Position", pdf.Position.Rectangle.ToString());
            }
            document.Save(fileName);
        }

        private static XmlElement Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        public void Dispose()
        {
        }
    }

    public class ProjectParameterCollection
    {
        internal readonly Dictionary<string, ProjectParameter> Items = new Dictionary<string, ProjectParameter>();

        /// <summary>A parameter is created on first use.</summary>
        public ProjectParameter this[string name]
        {
            get
            {
                ProjectParameter parameter;
                if (!Items.TryGetValue(name, out parameter))
                    Items[name] = parameter = new ProjectParameter();
                return parameter;
            }
        }
    }

    public class ProjectParameter
    {
        public string Contents { get; set; }
    }

    public class Region
    {
        public Region()
        {
            Paper = new Paper();
        }

        public Paper Paper { get; private set; }
    }

    public class Paper
    {
        public Paper()
        {
            Extent = new PaperExtent();
        }

        public string Orientation { get; set; }

        public PaperExtent Extent { get; private set; }
    }

    /// <summary>A new project's paper is A4, in thousandths of a millimetre.</summary>
    public class PaperExtent
    {
        public Size Get()
        {
            return new Size(210000, 297000);
        }
    }

    public class ObjectCollection
    {
        internal readonly List<ObjectPdf> Items = new List<ObjectPdf>();
    }

    /// <summary>A PDF file placed on the page; creating it adds it to the collection.</summary>
    public class ObjectPdf
    {
        public ObjectPdf(ObjectCollection objects)
        {
            Definition = new PdfDefinition();
            Position = new ObjectPosition();
            objects.Items.Add(this);
        }

        public PdfDefinition Definition { get; private set; }

        public ObjectPosition Position { get; private set; }

        public string BreakBefore { get; set; }
    }

    public class PdfDefinition
    {
        public PdfDefinition()
        {
            Source = new PdfSource();
        }

        public PdfSource Source { get; private set; }
    }

    public class PdfSource
    {
        public PdfSource()
        {
            Display = new PdfDisplay();
            FileInfo = new PdfFileInfo();
        }

        public PdfDisplay Display { get; private set; }

        public PdfFileInfo FileInfo { get; private set; }
    }

    public class PdfDisplay
    {
        public string OriginalSize { get; set; }
    }

    public class PdfFileInfo
    {
        public string FileName { get; set; }
    }

    public class ObjectPosition
    {
        internal Rectangle Rectangle { get; private set; }

        public void Set(Rectangle rectangle)
        {
            Rectangle = rectangle;
        }
    }
}
