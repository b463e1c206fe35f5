/*
 * Stores QueueItem objects in the inner list of CollectionBase, and separately keeps a list of
 * property descriptors that callers fill in for data binding. The IQueryable members don't query
 * the items. Each one wraps the descriptor list with AsQueryable, so a query runs over
 * descriptors. Items are found by parsing a string into an integer Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GALVONIX.DataStruct;

namespace GALVONIX.Classes
{
	public class QueueItemList : CollectionBase, ITypedList, IQueryable, IEnumerable
	{
		/// <summary>
		/// This list starts empty in the constructor.
		/// </summary>
		public List<PropertyDescriptor> PropertyDescriptorList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public Expression Expression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.PropertyDescriptorList.AsQueryable<PropertyDescriptor>().Expression;
			}
		}

		public Type ElementType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.PropertyDescriptorList.AsQueryable<PropertyDescriptor>().ElementType;
			}
		}

		public IQueryProvider Provider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.PropertyDescriptorList.AsQueryable<PropertyDescriptor>().Provider;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QueueItemList()
		{
			this.PropertyDescriptorList = new List<PropertyDescriptor>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(QueueItem value)
		{
			base.InnerList.Add(value);
		}

		public QueueItem this[string Id]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				foreach (QueueItem queueItem in base.InnerList)
				{
					// The Id string is parsed on every pass through the loop. A non-numeric Id
					// throws once the list holds any item, while an empty list returns null
					// without parsing. If Ids repeat, the first match wins.
					if (queueItem.Id == int.Parse(Id))
					{
						return queueItem;
					}
				}
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// The descriptors are copied into a new array, so later changes to
			// PropertyDescriptorList don't alter a collection already returned, and listAccessors
			// is ignored.
			return new PropertyDescriptorCollection(this.PropertyDescriptorList.ToArray());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return "";
		}
	}
}
