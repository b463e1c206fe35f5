/*
 * Finds record fields by display name and reads their values as text, through the Act framework
 * instance given to the constructor. FindFieldDescriptor picks the descriptor list for the record
 * type and returns the first one whose display name matches, ignoring case. GetFieldValue then
 * reads that descriptor's value from an entity.
 */
using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Keystroke.Utilities;
using System;
using System.Runtime.CompilerServices;

namespace FieldResolution
{
    class RecordFieldResolver
    {
        private ActFramework actFramework = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordFieldResolver(Act.Framework.ActFramework actFramework)
        {
            if (actFramework == null)
            {
                // The framework is required because FindFieldDescriptor reads every descriptor
                // list through it.
                throw new ArgumentException("Act framework can not be null");
            }
            this.actFramework = actFramework;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFieldValue(MutableEntityFieldDescriptor property, Entity recipient)
        {
            object o = property.GetValue(recipient);
            if (o == null)
            {
                // A null field value comes back as empty text instead of null.
                return "";
            }
            return o.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MutableEntityFieldDescriptor FindFieldDescriptor(string fieldName, RecordType objectType)
        {
            MutableEntityFieldDescriptor[] fieldDescriptors;
            switch (objectType)
            {
                case RecordType.Contact:
                    fieldDescriptors = this.actFramework.Contacts.GetContactFieldDescriptors();
                    break;
                case RecordType.Company:
                    fieldDescriptors = this.actFramework.Companies.GetCompanyFieldDescriptors();
                    break;
                case RecordType.Group:
                    fieldDescriptors = this.actFramework.Groups.GetGroupFieldDescriptors();
                    break;
                case RecordType.Opportunity:
                    fieldDescriptors = this.actFramework.Opportunities.GetMutableEntityFieldDescriptors();
                    break;
                default:
                    fieldDescriptors = null;
                    break;
            }
            foreach (MutableEntityFieldDescriptor mefd in fieldDescriptors)
            {
                // Both names are lowered before comparing, so "Phone" matches a display name of
                // "PHONE". The first match in descriptor order wins.
                if (mefd.DisplayName.ToLower() == fieldName.ToLower())
                {
                    return mefd;
                }
            }
            // When nothing matches, an error naming the requested field is logged and null is
            // returned, so callers must check the result.
            Logger.GetInstance.Log(string.Concat("Error accessing a property named (", fieldName), LogLevel.ERROR);
            return null;
        }
    }
}
