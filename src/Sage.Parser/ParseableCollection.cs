namespace Sage.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Collection class to hold parsing results.
    /// </summary>
    public class ParseableCollection : IEnumerable
    {
        /// <summary>
        /// Adds a new item to the internal collection.
        /// </summary>
        /// <param name="parseableBaseObj">Object to associate with this parseable collection</param>
        public void Add(ParseableBaseObj parseableBaseObj)
        {
            // Items without an attribute or a name are dropped without error. A duplicate name
            // makes Dictionary.Add throw ArgumentException.
            if ((parseableBaseObj != null) && (parseableBaseObj.AssociatedAttribute != null) && !String.IsNullOrEmpty(parseableBaseObj.AssociatedAttribute.Name))
            {
                // Keyed by the name exactly as given, so lookups here are case-sensitive, unlike
                // CoreParser's lower-cased lookups.
                m_collection.Add(parseableBaseObj.AssociatedAttribute.Name, parseableBaseObj);
            }
        }

        /// <summary>
        /// Returns a count of the number of parseable items.
        /// </summary>
        public int Count
        {
            get { return m_collection.Count; }
        }

        /// <summary>
        /// Attempts to find the Parsable item at hand...
        /// </summary>
        /// <param name="parseableContentAttr">The attribute that the caller is trying to match...</param>
        /// <returns>A null value at the end of the day if nothing was found...</returns>
        public ParseableBaseObj FindByAttribute(ParseValueAttribute parseableContentAttr)
        {
            if (parseableContentAttr != null)
            {
                // A null attribute gives null instead of throwing.
                return FindByName(parseableContentAttr.Name);
            }
            return null;
        }

        /// <summary>
        /// Attempts ot find the Parseabe item at hand...
        /// </summary>
        /// <param name="name">The name (property, field, method) that's associated with the parseable item</param>
        /// <returns>null is not parseable item found.</returns>
        public ParseableBaseObj FindByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Exact, case-sensitive match only.
            if (m_collection.ContainsKey(name))
            {
                return m_collection[name];
            }

            return null;
        }

        /// <summary>
        /// Encapsulates the find by name code, handy for testing the presence of a parseable object instance.
        /// </summary>
        /// <param name="name">The name of the item searching for</param>
        /// <returns>boolean indicating success</returns>
        public bool Exists(string name)
        {
            return (FindByName(name) != null);
        }

        /// <summary>
        /// Encapsulates the find by name code, handy for testing the presence of a parseable object instance.
        /// </summary>
        /// <param name="parseableContentAttr">The attribute instance to check</param>
        /// <returns>boolean indicating success</returns>
        public bool Exists(ParseValueAttribute parseableContentAttr)
        {
            return (FindByAttribute(parseableContentAttr) != null);
        }

        #region IEnumerable
        /// <summary>
        /// Returns the enumerator associated with the object collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates a copy, so adding items while enumerating does not invalidate the
            // enumerator.
            Collection<ParseableBaseObj> valueCollection = new Collection<ParseableBaseObj>();
            foreach (ParseableBaseObj o in m_collection.Values)
            {
                valueCollection.Add(o);
            }
            return valueCollection.GetEnumerator();
        }
        #endregion IEnumerable

        private Dictionary<string, ParseableBaseObj> m_collection = new Dictionary<string, ParseableBaseObj>();
    }
}
