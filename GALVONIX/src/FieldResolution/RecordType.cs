namespace FieldResolution
{
    /// <summary>
    /// The kind of host record whose fields RecordFieldResolver searches.
    /// </summary>
    enum RecordType
    {
        Contact,
        Company,
        Group,
        Opportunity,
    }
}
