namespace GALVONIX
{
    /// <summary>
    /// Where a ticket list column takes its value from: a field of the ticket's contact, or a
    /// field of the ticket's own table.
    /// </summary>
    public enum CRecordType
    {
        Contact,
        CustomField,
    }

    /// <summary>
    /// One column of the ticket list, stored in colconfig.json. Two maps of the same field and
    /// record type are equal, so the column picker adds a field once.
    /// </summary>
    public class GridFieldMap
    {
        public string FieldName { get; set; }
        public CRecordType RecordType { get; set; }

        public override bool Equals(object obj)
        {
            GridFieldMap other = obj as GridFieldMap;
            return other != null && other.FieldName == FieldName && other.RecordType == RecordType;
        }

        public override int GetHashCode()
        {
            return (FieldName ?? "").GetHashCode() ^ RecordType.GetHashCode();
        }

        public override string ToString()
        {
            return FieldName;
        }
    }
}
