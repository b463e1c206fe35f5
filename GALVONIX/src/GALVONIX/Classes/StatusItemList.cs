/*
 * Holds StatusItem objects in the CollectionBase inner list for grid binding, while the columns
 * reported through ITypedList come from PropertyDescriptorList, which callers fill. The IQueryable
 * members query that descriptor list, not the stored items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using GALVONIX.DataStruct;

namespace GALVONIX.Classes
{
    /// <summary>
    /// Class for grid binding purpose
    /// </summary>
    public class StatusItemList : System.Collections.CollectionBase, ITypedList, IQueryable
    {
        private List<PropertyDescriptor> mPropertyDescriptorList;

        public List<PropertyDescriptor> PropertyDescriptorList
        {
            get { return this.mPropertyDescriptorList; }
            set { this.mPropertyDescriptorList = value; }
        }

        public System.Linq.Expressions.Expression Expression => mPropertyDescriptorList.AsQueryable().Expression;

        public Type ElementType => mPropertyDescriptorList.AsQueryable().ElementType;

        public IQueryProvider Provider => mPropertyDescriptorList.AsQueryable().Provider;

        public StatusItemList()
        {
            this.PropertyDescriptorList = new List<PropertyDescriptor>();
        }
        public void Add(StatusItem item)
        {
            this.InnerList.Add(item);
        }

        /// <summary>
        /// Parses IdString again for each item and returns the first item with a matching Id, or
        /// null if there is none; a non-numeric string throws FormatException once any item is
        /// checked, while an empty list returns null without parsing.
        /// </summary>
        public StatusItem this[string IdString]
        {
            get
            {
                foreach (StatusItem item in this.InnerList)
                {
                    if (item.Id == int.Parse(IdString))
                    {
                        return item;
                    }
                }


                return null;
            }
        }
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return new PropertyDescriptorCollection(PropertyDescriptorList.ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return "";
        }
    }
}
