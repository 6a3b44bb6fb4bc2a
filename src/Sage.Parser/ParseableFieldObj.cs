using System;
using System.Reflection;
using Sage.Diagnostics;

namespace Sage.Parser
{
    /// <summary>
    /// Class wrapper around a command-line argument defined by the use of a Field attribute
    /// </summary>
    public class ParseableFieldObj : ParseableBaseObj
    {
        #region Data Members
        FieldInfo m_fieldInfo = null;
        Type m_propertyType = null; // handle to Type of underlying class 
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes the field wrapper and prepares it for use.
        /// </summary>
        /// <param name="parseableContentAttribute">    ParseableContentAttribute Class containing meta-data about the new field > Required </param>
        /// <param name="propertyOwner">  object           Class that contains this field attribute                             > Required </param>
        /// <param name="fieldInfo">      FieldInfo          Field of the property owner that this instance wraps             > Required </param>
        public ParseableFieldObj(ParseValueAttribute parseableContentAttribute, object propertyOwner, FieldInfo fieldInfo)
            : base(parseableContentAttribute, propertyOwner)
        {
            // fieldInfo is required. A null value throws NullReferenceException on the next line,
            // after the base checks have already passed.
            m_fieldInfo = fieldInfo;
            m_propertyType = fieldInfo.FieldType;
        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Type of parameter that owning class expects to receive and place
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return m_propertyType;
            }
        }

        /// <summary>
        /// Retrieve the data through a property interface
        /// </summary>
        protected override object GetInternalValue()
        {
            object returnObj = null;

            if ((Owner != null) && m_fieldInfo != null)
            {
                // For a value-type field GetValue gives a boxed value and never null, so the base
                // shadow fallback only matters for reference-type fields that hold null.
                returnObj = this.m_fieldInfo.GetValue(Owner);
            }

            return returnObj;
        }

        /// <summary>
        /// Set the data through a property interface
        /// </summary>
        protected override void SetInternalValue(object value)
        {
            if ((Owner != null) && (this.m_fieldInfo != null))
            {
                // FieldInfo.SetValue throws ArgumentException when the value cannot be stored in
                // the field's type. The base setter passes the value through without converting
                // it.
                this.m_fieldInfo.SetValue(Owner, value);
            }
        }
        #endregion
    }
}
