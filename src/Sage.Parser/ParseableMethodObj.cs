using System;
using System.Reflection;

using Sage.Diagnostics;
using Sage.Parser.Parsers.CommandLine;

namespace Sage.Parser
{
   /// <summary>
   /// Class wrapper around a command-line argument defined by the use of a method attribute
   /// </summary>
   public class ParseableMethodObj : ParseableBaseObj
   {
      private MethodInfo m_setMethodInfo = null;
      private MethodInfo m_getMethodInfo = null;
      private Type m_propertyType = null;

      /// <summary>
      /// Used by methods to initialize and confirm adherence to various criteria
      /// </summary>
      public ParseableMethodObj(ParseValueAttribute parseableContentAttribute, object propertyOwner, MethodInfo mi)
         : base(parseableContentAttribute, propertyOwner)
      {
         // for initial release only - property support ONLY: 1.1.0.0
         if (IsTypeSupported(mi.ReturnType))
         {
            // This constructor stores no accessor, so reads always give null and writes do
            // nothing. Value then relies only on the base shadow copy.
            m_propertyType = mi.ReturnType;
            
            // possibly set the display name for the object
            if (parseableContentAttribute is CommandLineAttribute)
            {
               CommandLineAttribute cmdAttr = (CommandLineAttribute)parseableContentAttribute;
               if (!string.IsNullOrEmpty(cmdAttr.DisplayName))
               {
                  // cannot use bool displaynames since bools can't TAKE arguments
                  if (m_propertyType != typeof(bool))
                  {
                     // The attribute object itself is changed, for example DisplayName "number" on
                     // Port becomes "Port:{number}". Wrapping the same attribute instance a second
                     // time would nest the text again. Bool members are left as they are because a
                     // flag takes no value.
                     cmdAttr.DisplayName = this.AssociatedAttribute.Name + ":{" + cmdAttr.DisplayName + "}";
                  }
               }
            }
         }
         else
            throw new ArgumentException("Class does not support the specified command argument type: " + mi.ReturnType.ToString());
      }

      /// <summary>
      /// Used by all properties (which use setters and getters as opposed to methods) to initialize and confirm adherence to
      /// various criteria
      /// </summary>
      public ParseableMethodObj(ParseValueAttribute parseableContentAttribute, object propertyOwner, PropertyInfo pi)
         : base(parseableContentAttribute, propertyOwner)
      
      {
         // The base constructor has already thrown for a null attribute or owner, so only a null
         // pi reaches this check.
         if (parseableContentAttribute == null || propertyOwner == null || pi == null)
            throw new ArgumentNullException();

         // for initial release:  property support only: 1.1.0.0
         if (IsTypeSupported(pi.PropertyType))
         {
            m_propertyType = pi.PropertyType;
            // The parameterless GetSetMethod and GetGetMethod return only public accessors. A
            // private or missing accessor leaves the field null, so reads give null and writes are
            // dropped silently.
            m_setMethodInfo = pi.GetSetMethod();
            m_getMethodInfo = pi.GetGetMethod();

            // possibly set the display name for the object
            if (parseableContentAttribute is CommandLineAttribute)
            {
               CommandLineAttribute cmdAttr = (CommandLineAttribute)parseableContentAttribute;
               if (!string.IsNullOrEmpty(cmdAttr.DisplayName))
               {
                  // cannot use bool displaynames since bools can't TAKE arguments
                  if (m_propertyType != typeof(bool))
                  {
                    cmdAttr.DisplayName = this.AssociatedAttribute.Name + ":{" + cmdAttr.DisplayName + "}";
                  }
               }
            }
         }
         else
            throw new ArgumentException("Class does not support the specified command argument type: " + 
                                         pi.PropertyType.ToString());
      }
      /// <summary>
      /// Base implementation to allow derived classes to determine it is still cool to move forward
      /// </summary>
      private static bool IsTypeSupported(Type t)
      {
         // This accepts more types than ParseableBaseObj.ConvertParamValue converts, which handles
         // only int, bool, enum and string.
         if (t == typeof(bool) || t == typeof(byte) || t == typeof(string) || t == typeof(short) ||
               t == typeof(ushort) || t == typeof(int) || t == typeof(uint) || t == typeof(float) ||
               t == typeof(double) || t == typeof(long) || t == typeof(ulong) || t == typeof(DateTime) ||
               t.IsEnum || t.IsArray)
            return true;

         return false;
      }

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

         if (Owner != null && m_getMethodInfo != null)
         {
            // An exception thrown inside the getter arrives wrapped in TargetInvocationException.
            returnObj = m_getMethodInfo.Invoke(Owner, null);
         }

         return returnObj;
      }

      /// <summary>
      /// Set the data through a property interface
      /// </summary>
      protected override void SetInternalValue(object value)
      {
         if (Owner != null && m_setMethodInfo != null)
         {
            m_setMethodInfo.Invoke(Owner, new object[] { value });
         }
      }
   }
}
