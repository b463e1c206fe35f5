namespace i
{
	/// <summary>
	/// The left-out string table under the loader form's name for it: Resources2.ResourceStrings,
	/// which answers with the id's own digits.
	/// </summary>
	internal static class StringTable
	{
		internal static object abp(int id)
		{
			return Resources2.ResourceStrings.gbj(id);
		}
	}
}
