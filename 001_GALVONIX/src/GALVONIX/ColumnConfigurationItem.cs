using GALVONIX.CustomControls;
using System.Collections.Generic;

namespace GALVONIX
{
    /// <summary>
    /// Per-user column layout, stored as JSON by ColumnConfigurationManager.
    /// </summary>
    public class ColumnConfigurationItem
    {
        public List<GridFieldMap> TicketFieldNames { get; set; }

        /// <summary>
        /// Appends the default columns in this order. Nothing checks for existing entries, so a
        /// second call adds duplicates.
        /// </summary>
        public void Seed()
        {
            // Number, DialNo and TimeCharged map to the caller record; the remaining fields map to
            // the linked record.
            TicketFieldNames.Add(new GridFieldMap()
            {
                 FieldName = "Number",
                 RecordType= CRecordType.rtCaller
                 
            }); 
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "DialNo",
                RecordType = CRecordType.rtCaller
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "TimeCharged",
                RecordType = CRecordType.rtCaller
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "TotalTarif",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookWorkNo",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookMobile",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookHome",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookOther",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "CpnyDept",
                RecordType = CRecordType.rtLinked
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "CpnyName",
                RecordType = CRecordType.rtLinked
            }); 
        }

        /// <summary>
        /// Json.NET fills this existing list when loading, so defaults belong in Seed rather than
        /// here.
        /// </summary>
        public ColumnConfigurationItem()
        {
            TicketFieldNames = new List<GridFieldMap>();
        }
    }
}
