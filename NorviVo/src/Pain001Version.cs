namespace NorviVo
{
	/// <summary>
	/// The schema version of a pain.001 file, from the namespace of its document.
	/// </summary>
	internal enum Pain001Version
	{
		Unknown,
		pain_001_001_02,
		pain_001_001_03,
		pain_001_001_03_ch_02,
		pain_001_003_03,
		pain_001_003_03_ch_02,
		pain_001_003_03_ze11,
		pain_001_003_03_ze11_28
	}
}
