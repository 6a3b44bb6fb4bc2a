using System;
using Sage.Diagnostics;

namespace Sage.Parser
{
   /// <summary>
   /// ParseableBaseObe - base class for supplying verification, naming, encoding, and value assignment for application data
   ///                    the application(s) use.  It is "encouraged" that the application field attributes are created
   ///                    prior to its use.
   ///                    
   /// If this object is ever serialized for some reason, wire "ToString" appropriately since that is what this object was 
   /// originally created to do
   /// </summary>
   public abstract class ParseableBaseObj
   {
      #region Data Members
      // parseValueAttribute holds a relationship between the parameter (see example below) and its value
      private ParseValueAttribute m_parseValueAttribute = null;

      // Object that binds "this" object to a specific field
      // pulled from in example below it points to the object, "MyApplication"
      private object m_owner = null;

      // late bound value - if stored data ONLY.  Nothing is shadowed if this parameter is created from
      // command-line arguments that are parsed.
      private object m_shadowValue = null;
      #endregion

      #region Constructors
      /// <summary>
      /// Called by specific implementation classes
      /// </summary>
      /// <param name="parseValueAttribute"> attribute to use          Required </param>
      /// <param name="owner">               owning object (see above) Required </param>
      protected ParseableBaseObj(ParseValueAttribute parseValueAttribute, object owner)
      {
         // The attribute is checked for null before its Name is read, so a null attribute gives
         // ArgumentNullException rather than NullReferenceException. Name must be non-empty and
         // owner non-null, so Owner and AssociatedAttribute are never null afterwards.
         ArgumentValidator.ValidateNonNullReference(parseValueAttribute, "parseValueAttribute", typeof(ParseableBaseObj).FullName);
         ArgumentValidator.ValidateNonEmptyString(parseValueAttribute.Name, "PropertyFieldName", typeof(ParseableBaseObj).FullName);
         ArgumentValidator.ValidateNonNullReference(owner, "owner", typeof(ParseableBaseObj).FullName);

         m_parseValueAttribute = parseValueAttribute;
         m_owner = owner;
      }

      #endregion

      #region Methods and Properties

      /// <summary>
      /// Needs to be implemented to supply access to actual object with type string info of original object (see below)
      /// </summary>
      protected abstract object GetInternalValue();

      /// <summary>
      /// Needs to be implemented to set the actual data on "the other side" (see below)
      /// </summary>
      /// <param name="value"> value to place in object </param>
      protected abstract void SetInternalValue(object value);

      /// <summary>
      /// Retrieve the data type
      /// </summary>
      public abstract Type PropertyType
      {
         get;
      }

      /// <summary>
      /// Methods are pointed to here
      /// </summary>
      public ParseValueAttribute AssociatedAttribute 
      {
         get 
         {
            return m_parseValueAttribute;
         }
      }

      /// <summary>
      /// Store a reference to the object that "owns" this object
      /// </summary>
      public object Owner
      {
         get
         {
            return m_owner;
         }
      }

      /// <summary>
      /// Access to consumer value
      /// </summary>
      public object Value
      {
         // Example - Assume "-c" is our parameter.  The CommandArgumentAttribute object has the "Name" property, AND
         // the object that owns this parameter, "CommandArgumentsAttribute", could have this value in its
         // ApplicationName property, which is the "owner" in this implementation

         // example of serialized data with 'm_shadowValue' implementation

         // commandArgumentsAttribute.ApplicationName  = 'C:\something\myApplication.exe'
         // commandArgumentsAttribute.m_shadowValue    = null (original implementation) value at this point will be different - keep reading

         // Demonstrates how to change the data to point to this object instead of the application reference by
         // streaming xxx.ApplicationName :File0, the commandline has applicationName banging in the wind

         // commandArgumentsAttribute.ApplicationName  = 'File0'
         // commandArgumentsAttribute.m_shadowValue    = 'C:\something\myApplication.exe'

         // Example command-line:   // MyApplication:{"-c 3 -f MyFile.txt"}
         get
         {
            // The owner's live value wins. The shadow copy is used only when the owner gives null,
            // for example when a member has no readable accessor. The case rule is applied on
            // every read, so text written straight into the owner's member still comes back lower-
            // or upper-cased.
            object returnData = GetInternalValue();

            if (returnData != null)
               return processStringAttributes(returnData, this);
            else
               return processStringAttributes(m_shadowValue, this);
         }

         set
         {
            // The case rule is applied once, and the same result goes both to the owner and to the
            // shadow copy, so the getter's fallback returns what was set.
            object workValue = processStringAttributes(value, this);

            SetInternalValue(workValue);
            m_shadowValue = workValue;
         }
      }

      /// <summary>
      /// Returns string version of 'value' or string.Empty
      /// </summary>
      public override string ToString()
      {
         // Value is read twice here, and each read calls GetInternalValue again. Conversion can
         // throw, for example a FormatException for non-numeric text on an int member, so ToString
         // is not guaranteed to succeed.
         if (this.Value == null)
            return string.Empty;

         string valueString = this.Value.ToString();
         object convertedData = ConvertParamValue(valueString, this);

         if (convertedData != null)
            return convertedData.ToString();

         return string.Empty; // blank is semantically better than 'null'        
      }

      #endregion

      #region Private and Static Methods

      /// <summary>
      /// Processes the value to detect string manipulation attributes (tolower, toupper, etc)
      /// </summary>
      /// <param name="paramValue">     Parameter to convert > Required </param>
      /// <param name="parseableBaseObj"> ParseableBaseObj object     Required </param>
      private static object processStringAttributes(object paramValue, ParseableBaseObj parseableBaseObj)
      {
         // A null value or a null object gives null. Non-string values pass through unchanged.
         // When both flags are set, ToLowerCase wins. The parameterless ToLower and ToUpper use
         // the current culture.
         if ((paramValue == null) || (parseableBaseObj == null))
            return null;

         if (!(paramValue is string))
            return paramValue;

         if (parseableBaseObj.AssociatedAttribute.ToLowerCase)
            return paramValue.ToString().ToLower();
         else if (parseableBaseObj.AssociatedAttribute.ToUpperCase)
            return paramValue.ToString().ToUpper();

         return paramValue;
      }

      /// <summary>
      /// Converts the parameter value to the handled return type
      /// </summary>
      /// <param name="paramValue">    Parameter to convert  Required </param>
      /// <param name="parseableBaseObj"> Object to use      Required </param>
      /// <returns> Actual parameter value </returns>
      public static object ConvertParamValue(string paramValue, ParseableBaseObj parseableBaseObj)
      {
         // Empty text or missing type information gives null instead of an exception. A null
         // ConversionType therefore switches conversion off for that member.
         if ((string.IsNullOrEmpty(paramValue)) ||
               (parseableBaseObj == null) ||
               (parseableBaseObj.PropertyType == null) ||
               (parseableBaseObj.AssociatedAttribute == null) ||
               (parseableBaseObj.AssociatedAttribute.ConversionType == null))
            return null;

         object argData = null;
         // The branch is chosen by the member's declared type, and ConversionType picks the output
         // form. A ConversionType that the branch does not list leaves argData null, so the result
         // is null.
         Type foundObjType = parseableBaseObj.PropertyType;

         // ints
         if (foundObjType == typeof(int))
         {
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // beyond the int range, and neither is caught. For example, "3" becomes 3, or true
            // when converted to bool, because any non-zero value is true and "0" gives false.
            int temp = Convert.ToInt32(paramValue);

            // avoid "exception swallowing"
            if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(int))
            {
               argData = temp;
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(bool))
            {
               argData = Convert.ToBoolean(temp);
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(string))
            {
               argData = Convert.ToString(temp);
            }
         }
         // bools
         else if (foundObjType == typeof(bool))
         {
            // Convert.ToBoolean on a string accepts only "True" or "False", in any case. "1"
            // throws FormatException, and true converts to the int 1.
            bool temp = Convert.ToBoolean(paramValue);
            if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(int))
            {
               argData = Convert.ToInt32(temp);
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(bool))
            {
               argData = temp;
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(string))
            {
               argData = Convert.ToString(temp);
            }
         }
         // enums
         else if (foundObjType.IsEnum)
         {
            // Enum.Parse is case-sensitive here and also accepts numeric text. With an int
            // ConversionType, "High" on Level gives 1.
            Enum tempEnum = (Enum)Enum.Parse(foundObjType, paramValue);
            if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(int))
            {
               argData = Convert.ToInt32(tempEnum);
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType.IsEnum)
            {
               argData = tempEnum;
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(string))
            {
               argData = Convert.ToString(tempEnum);
            }
         }
         // strings 
         else if (foundObjType == typeof(string))
         {
            // Here the result type comes from ConversionType, not from the member type, so the
            // enum parse uses ConversionType.
            if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(int))
            {
               argData = Convert.ToInt32(paramValue);
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(string))
            {
               argData = paramValue;
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType == typeof(bool))
            {
               argData = Convert.ToBoolean(paramValue);
            }
            else if (parseableBaseObj.AssociatedAttribute.ConversionType.IsEnum)
            {
               argData = Enum.Parse(parseableBaseObj.AssociatedAttribute.ConversionType, paramValue);
            }
         }
         else
         {
            // force an exception
            string message = string.Format("Could not convert parameter value: {0}", paramValue);
            // Any other declared type, for example double, DateTime or an array, throws here, even
            // though ParseableMethodObj accepts those types.
            throw new ArgumentException(message);
         }

         // Only string results are affected by the case rule. An int such as 8080 is returned
         // unchanged.
         return processStringAttributes(argData, parseableBaseObj);
      }
      #endregion
   }
}
