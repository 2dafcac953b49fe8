using System;
using UIP.Configuration;

namespace UIP.FDI
{
    /// <summary>
    /// Describes where one parameter sits in a HART response frame and how its value is taken out
    /// of the bytes, with every field read from configuration.
    /// </summary>
    public class HartParamDefinition : ElementDefinition
    {

        #region Constructor
        public HartParamDefinition()
        {
        }
        #endregion

        #region Properties
        private string _DataType = string.Empty;
        /// <summary>
        /// Index Number in Response
        /// </summary>
        private int _Index = -1;

        /// <summary>
        /// Index Number in Response
        /// </summary>
        [ConfigXMLFieldAttribute("index")]
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        private string _Group = string.Empty;
        /// <summary>
        /// Stays -1 when no position is configured, which keeps an unset position apart from offset
        /// zero.
        /// </summary>
        private int _Position = -1;

        /// <summary>
        /// Position of element in HART frame
        /// </summary>
        [ConfigXMLFieldAttribute("position")]
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        /// <summary>
        /// Defaults to 0 when not configured, so an element with no length covers no bytes.
        /// </summary>
        private int _Length;
        /// <summary>
        /// Length of element in HART response frame
        /// </summary>
        [ConfigXMLFieldAttribute("length")]
        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }
        /// <summary>
        /// Gets or sets the Group Name of element 
        /// </summary>
        [ConfigXMLFieldAttribute("group")]
        public string Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        
        /// <summary>
        /// Holds the mask as its integer value; for example binary 00000010 is stored as 2,
        /// selecting the second lowest bit.
        /// </summary>
        private int _Bitmask;
        /// <summary>
        /// Bit Position of char (Specific Bit of that Param i.e 00000010 = 2)
        /// </summary>
        [ConfigXMLFieldAttribute("bitmask")]
        public int Bitmask
        {
            get { return _Bitmask; }
            set { _Bitmask = value; }
        }
        /// <summary>
        /// Both shift counts default to 0, meaning no shift unless configuration sets one.
        /// </summary>
        private int _ShiftLeft;
        /// <summary>
        /// no of left shift
        /// </summary>
        [ConfigXMLFieldAttribute("shiftLeft")]
        public int ShiftLeft
        {
            get { return _ShiftLeft; }
            set { _ShiftLeft = value; }
        }

        private int _ShiftRight;
        /// <summary>
        /// no of right shift
        /// </summary>
        [ConfigXMLFieldAttribute("shiftRight")]
        public int ShiftRight
        {
            get { return _ShiftRight; }
            set { _ShiftRight = value; }
        }

        private bool _IsConstantParam;
        /// <summary>
        /// used to define whether element is constant param
        /// </summary>
        [ConfigXMLFieldAttribute("isConstantParam")]
        public bool IsConstantParam
        {
            get { return _IsConstantParam; }
            set { _IsConstantParam = value; }
        }
        private int _BitPosition;
        /// <summary>
        /// Index of bit (if any)
        /// </summary>
        [ConfigXMLFieldAttribute("bitPosition")]
        public int BitPosition
        {
            get { return _BitPosition; }
            set { _BitPosition = value; }
        }
        /// <summary>
        /// Virtual, so derived definitions may map the process item name differently.
        /// </summary>
        private string _ProcessItemName = string.Empty;
        /// <summary>
        /// ProcessItemName Name
        /// </summary>
        [ConfigXMLFieldAttribute("processItemName")]
        public virtual string ProcessItemName
        {
            get { return _ProcessItemName; }
            set { _ProcessItemName = value; }
        }

        #endregion
    }
}
