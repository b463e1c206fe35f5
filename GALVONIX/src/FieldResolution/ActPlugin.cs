using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using FieldResolution;
using Keystroke.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FieldResolution
{
    /// <summary>
    /// Finds Act record field descriptors by display name and reads field values as text. It
    /// requires a non-null ActFramework.
    /// </summary>
    class RecordFieldResolver
    {
        private ActFramework actFramework = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordFieldResolver(Act.Framework.ActFramework actFramework)
        {
            // Failing here means later lookups never dereference a null framework.
            if (actFramework == null)
            {
                throw new ArgumentException("Act framework can not be null");
            }
            this.actFramework = actFramework;
        }

        /// <summary>
        /// Never returns null. A null field value becomes an empty string, and anything else
        /// becomes its own ToString text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFieldValue(MutableEntityFieldDescriptor property, Entity recipient)
        {
            object o = property.GetValue(recipient);
            if (o == null)
            {
                return "";
            }
            return o.ToString();
        }

        /// <summary>
        /// Returns the first descriptor of the given record type whose display name matches
        /// fieldName ignoring case. If none matches, it logs an error and returns null.
        /// </summary>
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
                // Both sides are lower-cased with the current culture, so "First Name" matches
                // "first name".
                if (mefd.DisplayName.ToLower() == fieldName.ToLower())
                {
                    return mefd;
                }
            }
            Logger.GetInstance.Log(string.Concat("Error accessing a property named (", fieldName), LogLevel.ERROR);
            return null;
        }
    }
}

namespace FieldCache
{
    /// <summary>
    /// Caches contact field descriptors under lower-case field names, so each name is resolved
    /// against Act only once.
    /// </summary>
    class FieldDescriptorCache
    {
        private ActFramework actFramework;

        RecordFieldResolver fieldResolver;

        private Dictionary<string, MutableEntityFieldDescriptor> fieldDescriptors;

        /// <summary>
        /// Gets the field descriptors dictionary. Field names are ALWAYS in lowercase.
        /// </summary>
        /// <returns>
        /// The field descriptors in this form: key: field name, value: MutableEntityFieldDescriptor
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, MutableEntityFieldDescriptor> GetFieldDescriptors()
        {
            // Returns the live dictionary, so changes made by callers alter the cache itself.
            return fieldDescriptors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FieldDescriptorCache(Act.Framework.ActFramework actFramework)
        {
            this.actFramework = actFramework;
            fieldResolver = new RecordFieldResolver(this.actFramework);
            fieldDescriptors = new Dictionary<string, MutableEntityFieldDescriptor>();
        }
        
        /// <summary>
        /// Registers a new field. If the field already exists, does nothing.
        /// </summary>
        /// <remarks>The field is looked up in contacts fields</remarks>
        /// <param name="fieldName">The name of the field.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldDescriptor(string fieldName)
        {
            // A failed lookup is stored as null too, so later calls neither search again nor
            // replace it.
            if (!GetFieldDescriptors().ContainsKey(fieldName.ToLower()))
            {
                MutableEntityFieldDescriptor fieldDescriptor = fieldResolver.FindFieldDescriptor(fieldName, RecordType.Contact);
                GetFieldDescriptors().Add(fieldName.ToLower(), fieldDescriptor);
            }
        }

        /// <summary>
        /// Gets the descriptor of the field corresponding to the given field name. If the field is not registered, this won't work even if its actually in Act. You need to call AddFieldDescriptor(fieldName) first.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>The descriptor of the field</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MutableEntityFieldDescriptor GetFieldDescriptor(string fieldName)
        {
            // Lower-casing here matches the keys written by AddFieldDescriptor, which makes
            // lookups case-insensitive.
            if (GetFieldDescriptors().ContainsKey(fieldName.ToLower()))
            {
                return GetFieldDescriptors()[fieldName.ToLower()];
            }
            Logger.GetInstance.Log(string.Concat("Error accessing a property named (", fieldName), LogLevel.ERROR);
            return null;
        }
    }
}
