/*
 * Holds the grid's column list as pairs of field name and record type. A new instance starts
 * empty, and Seed appends a fixed default set of ten columns. ColumnConfigurationManager saves and
 * loads instances as JSON.
 */
using System.Collections.Generic;

namespace GALVONIX
{
    public class ColumnConfigurationItem
    {
        public List<GridFieldMap> TicketFieldNames { get; set; }

        /// <summary>
        /// Appends rather than replaces, so calling it twice, or after a list was loaded, leaves
        /// duplicate entries; the order of the calls here sets the column order.
        /// </summary>
        public void Seed()
        {
            // The first three entries are tagged CustomField.
            TicketFieldNames.Add(new GridFieldMap()
            {
                 FieldName = "Number",
                 RecordType= CRecordType.CustomField
                 
            }); 
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "DialNo",
                RecordType = CRecordType.CustomField
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "TimeCharged",
                RecordType = CRecordType.CustomField
            });
            // From here to the end, every entry is tagged Contact.
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "TotalTarif",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookWorkNo",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookMobile",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookHome",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "PhBookOther",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "CpnyDept",
                RecordType = CRecordType.Contact
            });
            TicketFieldNames.Add(new GridFieldMap()
            {
                FieldName = "CpnyName",
                RecordType = CRecordType.Contact
            }); 
        }

        public ColumnConfigurationItem()
        {
            // Starts with an empty list so Seed works on a new instance; Newtonsoft runs this
            // constructor before filling properties, so JSON lacking the property still yields an
            // empty list.
            TicketFieldNames = new List<GridFieldMap>();
        }
    }
}
