namespace NorviVo
{
	/// <summary>
	/// Which EBICS dialect an institute speaks. The list of institutes with the French dialect and
	/// their FDL/FUL file formats did not come with the source, so no institute is known as French:
	/// every institute gets the plain order types, with the German dialect and country code "DE",
	/// as the generic order types are sent.
	/// </summary>
	internal static class ClassFrenchDialect
	{
		internal static ClassEClientJob1.EbicsDialect GetEbicsDialect(int bc, out string countryCode)
		{
			countryCode = "DE";
			return IsFrenchInstitute(bc.ToString()) ? ClassEClientJob1.EbicsDialect.french : ClassEClientJob1.EbicsDialect.german;
		}

		internal static bool IsFrenchInstitute(string bic)
		{
			return false;
		}

		/// <summary>
		/// The FDL/FUL file format of a data type; none is known (see above).
		/// </summary>
		internal static string GetEbicsFxlFileFormat(int bc, ClassEClientJob1.DataType dataType)
		{
			return string.Empty;
		}
	}
}
