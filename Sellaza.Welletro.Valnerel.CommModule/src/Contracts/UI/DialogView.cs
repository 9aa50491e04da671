/*
 * Describes a dialog page by name, title and image Guid, plus three input property slots, each
 * with a type, name, semantic, label, second label and required flag.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public class DialogView
	{
		public int ParametersCount { get; set; }
		/// <summary>
		/// Slots 1 to 3 follow the same naming pattern, but their members are declared out of order
		/// below, so match them by number.
		/// </summary>
		public MetaDataItemType Property1Type { get; set; }
		public MetaDataItemType Property2Type { get; set; }
		public MetaDataItemType Property3Type { get; set; }
		public string PageName { get; set; }
		public string PageTitle { get; set; }	
		public string Param1Semantic { get; set; }
		public string Property1Label { get; set; }
		public string Property1SndLabel { get; set; }
		public string Property1Name { get; set; }	
		public string Param2Semantic { get; set; }
		public string Property2Label { get; set; }
		public string Property2SndLabel { get; set; }
		public string Property2Name { get; set; }
		public string Param3Semantic { get; set; }					
		public string Property3Name { get; set; }
		public bool IsProperty3Required { get; set; }
		public string Property3Label { get; set; }
		public string Property3SndLabel { get; set; }
		public Guid ImageFileId { get; set; }
		public bool IsProperty2Required { get; set; }
		public bool IsProperty1Required { get; set; }
	}	
}
