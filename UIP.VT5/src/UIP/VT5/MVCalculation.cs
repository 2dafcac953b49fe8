/*
 * Wraps the MvCalcs AGA3 and GERG88 calculations as static methods. Each method passes its inputs
 * to the library's calculation call, then reads the compressibility factor and density back
 * through the library's getters.
 */
using System;
using MvCalcs;

namespace UIP.VT5
{
    class MVCalculation
    {
        public MVCalculation()
        {
        }

        public static int AGA3Calc(double pressure, int pressureUnit, double temperature, int tempUnit, double[] moleFract, ref double compFactor, ref double density)
        {
            int iRet = 0;
            // A null array returns 0 before any library call, leaving compFactor and density
            // unchanged.
            if (moleFract == null)
            {
                return iRet;
            }
            // Indexes 0 to 20 are read, so moleFract needs at least 21 entries or an
            // IndexOutOfRangeException is thrown. Unit codes are narrowed to UInt16 without a
            // checked context.
            iRet = MvCalcs.MvCalcsClass.aga3Calc((byte)0, pressure, (UInt16)pressureUnit, temperature, (UInt16)tempUnit, moleFract[0],
           moleFract[1], moleFract[2], moleFract[3], moleFract[4], moleFract[5],
           moleFract[6], moleFract[7], moleFract[8], moleFract[9], moleFract[10],
           moleFract[11], moleFract[12], moleFract[13], moleFract[14], moleFract[15],
           moleFract[16], moleFract[17], moleFract[18], moleFract[19], moleFract[20]);

            compFactor = MvCalcs.MvCalcsClass.getCompFactor();
            density = MvCalcs.MvCalcsClass.getDensity();

            return iRet;
        }

        public static int GERG88Calc(double pressure, int pressureUnit, double temperature, int tempUnit, int refCond, double stdDens, 
            int densityUnit, double calorificVal, int calorificUnit, double gasMCO2, double gasMH2, ref double compFactor, ref double massDensity)
        {
            int iRet = 0;

            // refCond is narrowed to byte and the unit codes to UInt16 before the call.
            iRet = MvCalcs.MvCalcsClass.gerg88Calc((byte)0, pressure, (UInt16)pressureUnit, temperature, (UInt16)tempUnit, (byte)refCond, stdDens, (UInt16)densityUnit,
                                                     calorificVal, (UInt16)calorificUnit, gasMCO2, gasMH2);
            compFactor = MvCalcs.MvCalcsClass.getCompFactor();
            massDensity = MvCalcs.MvCalcsClass.getDensity();

            return iRet;
        }
    }
}
