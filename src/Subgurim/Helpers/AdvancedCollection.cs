/*
 * An ordered list of entries, each a value with an optional name and type, written as one string:
 * StartOfCollection, the entries joined by NameValuesSeparator, EndOfCollection; a named entry is
 * name, NameValueSeparator, value. An entry added with a false condition is left out, so is an
 * unnamed value whose text is empty, and an empty collection writes "" with no start or end.
 * typeof(string) puts the value in double quotes, a bool
 * is written true/false, numbers use GMapHelper.UsCulture; anything else is written as it stands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Subgurim.Web;

namespace Subgurim.Helpers
{
    public class AdvancedCollection
    {
        private class Entry
        {
            public string Name;
            public object Value;
            public Type Type;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public string StartOfCollection = string.Empty;
        public string EndOfCollection = string.Empty;
        public string NameValueSeparator = ":";
        public string NameValuesSeparator = ",";

        public void Add(object value)
        {
            Add(null, value, true, null);
        }

        public void Add(object value, bool condition)
        {
            Add(null, value, condition, null);
        }

        public void Add(object value, Type type)
        {
            Add(null, value, true, type);
        }

        public void Add(string value, Type type)
        {
            Add(null, value, true, type);
        }

        public void Add(object value, bool condition, Type type)
        {
            Add(null, value, condition, type);
        }

        public void Add(string name, object value)
        {
            Add(name, value, true, null);
        }

        public void Add(string name, object value, bool condition)
        {
            Add(name, value, condition, null);
        }

        public void Add(string name, object value, Type type)
        {
            Add(name, value, true, type);
        }

        public void Add(string name, bool value, Type type)
        {
            Add(name, value, true, type);
        }

        public void Add(string name, object value, bool condition, Type type)
        {
            if (condition && (name != null || Write(value, type).Length > 0))
                entries.Add(new Entry { Name = name, Value = value, Type = type });
        }

        public void Fill(IEnumerable values)
        {
            foreach (object value in values)
                Add(value);
        }

        /// <summary>
        /// Reads back named entries from text written with the same separators.
        /// </summary>
        public void FillFromString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (StartOfCollection.Length > 0 && text.StartsWith(StartOfCollection))
                text = text.Substring(StartOfCollection.Length);
            if (EndOfCollection.Length > 0 && text.EndsWith(EndOfCollection))
                text = text.Substring(0, text.Length - EndOfCollection.Length);

            foreach (string pair in text.Split(new[] { NameValuesSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nameValue = pair.Split(new[] { NameValueSeparator }, 2, StringSplitOptions.None);
                Add(nameValue[0], nameValue.Length > 1 ? nameValue[1] : string.Empty);
            }
        }

        public NameValueCollection NameValueCollection
        {
            get
            {
                NameValueCollection collection = new NameValueCollection();
                foreach (Entry entry in entries)
                    if (entry.Name != null)
                        collection.Add(entry.Name, Convert.ToString(entry.Value, GMapHelper.UsCulture));
                return collection;
            }
        }

        private static string Write(object value, Type type)
        {
            if (value is bool)
                return (bool)value ? "true" : "false";
            string text = Convert.ToString(value, GMapHelper.UsCulture);
            return type == typeof(string) ? "\"" + text + "\"" : text;
        }

        public override string ToString()
        {
            if (entries.Count == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder(StartOfCollection);
            for (int i = 0; i < entries.Count; i++)
            {
                if (i > 0)
                    sb.Append(NameValuesSeparator);
                if (entries[i].Name != null)
                    sb.Append(entries[i].Name).Append(NameValueSeparator);
                sb.Append(Write(entries[i].Value, entries[i].Type));
            }
            return sb.Append(EndOfCollection).ToString();
        }
    }
}
