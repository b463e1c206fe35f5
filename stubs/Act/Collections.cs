// Stand-in for the CRM host program's query criteria (Act.Shared.Collections): sort criteria and
// the comparison, date, in and OR/AND filter criteria, evaluated over the in-memory records.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;

namespace Act.Shared.Collections
{
    public class SortCriteria
    {
        internal MutableEntityFieldDescriptor Field;
        internal ListSortDirection Direction;

        public SortCriteria(MutableEntityFieldDescriptor field, ListSortDirection direction)
        {
            Field = field;
            Direction = direction;
        }
    }

    public interface IFilterCriteria
    {
        bool IsMatch(Entity entity);
    }

    public class ComparisonFilterCriteria : IFilterCriteria
    {
        /// <summary>CompareWith takes the operator and quoted value as one text, e.g. "&lt;&gt; ''".</summary>
        public enum Operation { EqualTo, NotEqualTo, LessThan, GreaterThan, Like, CompareWith }

        readonly MutableEntityFieldDescriptor field;
        readonly Operation operation;
        readonly object value;

        public ComparisonFilterCriteria(MutableEntityFieldDescriptor field, Operation operation, object value)
        {
            this.field = field;
            this.operation = operation;
            this.value = value;
        }

        public bool IsMatch(Entity entity) { return Test(field.GetValue(entity), operation, value); }

        static bool Test(object fieldValue, Operation op, object value)
        {
            switch (op)
            {
                case Operation.EqualTo: return Query.Compare(fieldValue, value) == 0;
                case Operation.NotEqualTo: return Query.Compare(fieldValue, value) != 0;
                case Operation.LessThan: return fieldValue != null && Query.Compare(fieldValue, value) < 0;
                case Operation.GreaterThan: return fieldValue != null && Query.Compare(fieldValue, value) > 0;
                case Operation.Like:
                    string pattern = "^" + Regex.Escape(Convert.ToString(value).Trim('\'')).Replace("%", ".*").Replace("_", ".") + "$";
                    return Regex.IsMatch(Convert.ToString(fieldValue) ?? "", pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                default:
                    Match m = Regex.Match(Convert.ToString(value), @"^\s*(<>|>|<|=|like)\s*(.*)$", RegexOptions.IgnoreCase);
                    string text = m.Groups[2].Value.Trim().Trim('\'');
                    switch (m.Groups[1].Value.ToLowerInvariant())
                    {
                        case "<>": return Test(fieldValue, Operation.NotEqualTo, text);
                        case ">": return Test(fieldValue, Operation.GreaterThan, text);
                        case "<": return Test(fieldValue, Operation.LessThan, text);
                        case "like": return Test(fieldValue, Operation.Like, text);
                        default: return Test(fieldValue, Operation.EqualTo, text);
                    }
            }
        }
    }

    /// <summary>Matches a date on or between the days of start and end.</summary>
    public class DateFilterCriteria : IFilterCriteria
    {
        readonly MutableEntityFieldDescriptor field;
        readonly DateTime start, end;

        public DateFilterCriteria(MutableEntityFieldDescriptor field, DateTime start, DateTime end)
        {
            this.field = field;
            this.start = start.Date;
            this.end = end.Date;
        }

        public bool IsMatch(Entity entity)
        {
            object value = field.GetValue(entity);
            if (value == null || value as string == "")
                return false;
            DateTime day = Convert.ToDateTime(value).Date;
            return day >= start && day <= end;
        }
    }

    /// <summary>Matches a value among the given texts; a date is compared as "MM-dd".</summary>
    public class InFilterCriteria : IFilterCriteria
    {
        readonly MutableEntityFieldDescriptor field;
        readonly string[] values;

        public InFilterCriteria(MutableEntityFieldDescriptor field, string[] values)
        {
            this.field = field;
            this.values = values;
        }

        public bool IsMatch(Entity entity)
        {
            object value = field.GetValue(entity);
            string text = value is DateTime ? ((DateTime)value).ToString("MM-dd") : Convert.ToString(value);
            return values.Any(v => string.Equals(v.Trim('\''), text, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class FilterClause : IFilterCriteria
    {
        public enum LogicalConnector { And, Or }

        readonly IFilterCriteria[] criteria;
        readonly LogicalConnector connector;

        public FilterClause(IFilterCriteria[] criteria, LogicalConnector connector)
        {
            this.criteria = criteria;
            this.connector = connector;
        }

        /// <summary>An empty clause puts no condition.</summary>
        public bool IsMatch(Entity entity)
        {
            if (criteria.Length == 0)
                return true;
            return connector == LogicalConnector.Or ? criteria.Any(c => c.IsMatch(entity)) : criteria.All(c => c.IsMatch(entity));
        }
    }

    internal static class Query
    {
        /// <summary>The records that meet every filter, in the order of the sort criteria.</summary>
        internal static List<T> Run<T>(IEnumerable<T> rows, SortCriteria[] sort, IFilterCriteria[] filters) where T : Entity
        {
            IEnumerable<T> result = rows.Where(r => filters == null || filters.All(f => f.IsMatch(r)));
            if (sort != null && sort.Length > 0)
                result = result.OrderBy(r => r, Comparer<T>.Create((a, b) =>
                {
                    foreach (SortCriteria s in sort)
                    {
                        int c = Compare(s.Field.GetValue(a), s.Field.GetValue(b));
                        if (c != 0)
                            return s.Direction == ListSortDirection.Descending ? -c : c;
                    }
                    return 0;
                }));
            return result.ToList();
        }

        /// <summary>
        /// Compares a stored value with another as dates, Yes/No, numbers or text (ignoring case),
        /// by the kind of either; empty text counts as no value.
        /// </summary>
        internal static int Compare(object a, object b)
        {
            if (a as string == "") a = null;
            if (b as string == "") b = null;
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            try
            {
                if (a is DateTime || b is DateTime)
                    return Convert.ToDateTime(a).CompareTo(Convert.ToDateTime(b));
                if (a is bool || b is bool)
                    return ToBool(a).CompareTo(ToBool(b));
                if (IsNumber(a) || IsNumber(b))
                    return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            }
            catch (FormatException) { }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        static bool ToBool(object o)
        {
            if (o is bool)
                return (bool)o;
            string s = o.ToString().Trim().ToLowerInvariant();
            return s == "true" || s == "yes" || s == "1";
        }

        static bool IsNumber(object o) { return o is int || o is decimal || o is double || o is long; }
    }
}
