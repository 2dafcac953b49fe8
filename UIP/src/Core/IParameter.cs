/*
 * Describes a named, typed parameter of a given length whose Value can be turned into bytes with
 * Pack and restored with Unpack. Position, Group, Index, Bitmask, ShiftLeft, ShiftRight,
 * BitPosition, ScalingFactor and Operation are settings for implementations to use. The interface
 * itself does not say how they are applied.
 */
using System;

using UIP.Data;

namespace UIP.Core
{
    public interface IParameter
    {
        /// <summary>
        /// Name, DataType and Length are read-only here, while every other property can also be
        /// set.
        /// </summary>
        string Name
        {
            get;
        }

        string DataType
        {
            get;
        }

        int Length
        {
            get;
        }

        object Value
        {
            get;
            set;
        }

        int Position
        {
            get;
            set;
        }

        string Group
        {
            get;
            set;
        }

        int Index
        {
            get;
            set;
        }

        int Bitmask
        {
            get;
            set;
        }

        int ShiftLeft
        {
            get;
            set;
        }

        int ShiftRight
        {
            get;
            set;
        }

        bool IsConstantParam
        {
            get;
            set;
        }

        int BitPosition
        {
            get;
            set;
        }

        object ProcessItemValue
        {
            get;
            set;
        }

        string ProcessItemName
        {
            get;
            set;
        }

        string ScalingFactor
        {
            get;
            set;
        }

        string Operation
        {
            get;
            set;
        }

        byte[] Pack();

        void Unpack(byte[] dataBuffer);

    }
}
