using Act.Framework;
using Act.Framework.MutableEntities;
using FieldResolution;
using Keystroke.Utilities;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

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
