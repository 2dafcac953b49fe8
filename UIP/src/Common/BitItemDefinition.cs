/*
 * Serializable definitions for items inside a register. A bit item holds index, length, register
 * name and an untyped Data value, and its Size is scaled by subclasses: byte items multiply Length
 * by 8 and int items by 16. A separate state item holds only an enum value.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class BitItemDefinition : ElementDefinition
    {
        [ConfigXMLField("index")]
        public int Index
        {
            get;
            set;
        }

        [ConfigXMLField("length")]
        public int Length
        {
            get;
            set;
        }

        [ConfigXMLField("register")]
        public String Register
        {
            get;
            set;
        }

        /// <summary>
        /// Untyped payload with no ConfigXMLField tag; it holds whatever a caller assigns.
        /// </summary>
        public Object Data
        {
            get;
            set;
        }

        /// <summary>
        /// Base Size returns Length unchanged, so a bit item of Length 3 has Size 3.
        /// </summary>
        public virtual int Size
        {
            get
            {
                return Length;
            }
        }
    }

    [Serializable]
    public class StateItemDefinition : ElementDefinition
    {
        [ConfigXMLField("enumValue")]
        public int EnumValue
        {
            get;
            set;
        }
    }

    [Serializable]
    public class ByteItemDefinition : BitItemDefinition
    {
        public override int Size
        {
            get
            {
                // Length 2 gives Size 16.
                return Length * 8;
            }
        }
    }

    [Serializable]
    public class IntItemDefinition : BitItemDefinition
    {
        public override int Size
        {
            get
            {
                // Length 2 gives Size 32.
                return Length * 16;
            }
        }
    }
}
