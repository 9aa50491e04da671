/*
 * Maps an XML document rooted at DataSetTestXml1 for XmlSerializer. Each repeated
 * DataTableValidationErrors or DataTableValidationWarnings element becomes one item in its own
 * list of ID and Message pairs, with errors and warnings shaped alike but kept as separate types.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace XHelper.Ebics
{
	[XmlRoot(ElementName = "DataSetTestXml1")]
	public class DataSetTestXml1
	{
		[XmlElement(ElementName = "DataTableValidationErrors")]
		public List<TableValidationErrors> TableValidationErrors { get; set; }
		[XmlElement(ElementName = "DataTableValidationWarnings")]
		public List<TableValidationWarnings> TableValidationWarnings { get; set; }

		/// <summary>
		/// Both lists start empty, so code that reads or adds to a new instance needs no null
		/// check.
		/// </summary>
		public DataSetTestXml1()
		{
			this.TableValidationErrors = new List<TableValidationErrors>();
			this.TableValidationWarnings = new List<TableValidationWarnings>();
		}
	}

	public class TableValidationErrors
	{
		[XmlElement(ElementName = "ID")]
		public int ID { get; set; }
		[XmlElement(ElementName = "Message")]
		public string Message { get; set; }
	}

	public class TableValidationWarnings
	{
		[XmlElement(ElementName = "ID")]
		public int ID { get; set; }
		[XmlElement(ElementName = "Message")]
		public string Message { get; set; }
	}

}
