// PLAIN STAND-IN for the MvCalcs gas-calculation library. This is NOT the certified AGA8 detail
// method (ISO 12213-2) and NOT the certified SGERG-88 method (ISO 12213-3); it only has the same
// call shape, so the plug-in builds and produces plausible numbers. Its results must not be used
// for custody transfer or sent to a device as certified values.
//
// What it does instead:
//   aga3Calc:   pseudo-critical temperature and pressure by Kay's mixing rule over the 21 mole
//               fractions (AGA8 detail order), then Z from the Papay correlation.
//   gerg88Calc: molar mass from the standard density at the reference conditions, pseudo-critical
//               properties of the hydrocarbon part from the Sutton gravity correlation, corrected
//               for CO2 and H2 by Kay's rule, then Z from the Papay correlation.
//   Both:       density = p M / (Z R T).
//
// Papay: Z = 1 - 3.52 Ppr / 10^(0.9813 Tpr) + 0.274 Ppr^2 / 10^(0.8157 Tpr). Its range here is
// that of the Standing-Katz chart it was fitted to: 1.05 <= Tpr <= 3.0 and 0 < Ppr <= 15.
//
// Pressures are taken as absolute. Units are HART unit codes (communication type 0 = HART, the
// only one the callers pass). The results of the last call on the calling thread are read back
// with getCompFactor and getDensity; both are 0 after a rejected call.
using System;

namespace MvCalcs
{
    public static class MvCalcsClass
    {
        // Response codes, same numbers and meanings as UIP.VT5.Common.ResponseCode.
        private const int OK = 0;
        private const int CALC_PRESSURE_OUT_RANGE = 1;
        private const int CALC_TEMPERATURE_OUT_RANGE = 2;
        private const int CALC_METHANE_OUT_RANGE = 3;               // 3 + component index, up to 23 (argon)
        private const int CALC_CARBON_DIOXIDE_OUT_RANGE = 5;
        private const int CALC_HYDROGEN_OUT_RANGE = 10;
        private const int CALC_FRAC_SUM_OUT_RANGE = 24;
        private const int CALC_REL_MASS_OUT_RANGE = 25;
        private const int CALC_CALOR_VAL_OUT_RANGE = 26;
        private const int CALC_CONFLICTING_INPUT = 27;
        private const int CALC_NO_CONVERGENCY = 30;
        private const int CALC_NO_SOLUTION = 31;
        private const int CALC_REF_COND_INVALID = 32;
        private const int CALC_INVALID_COMM_TYPE_PRESSURE_UNIT = 35;
        private const int CALC_INVALID_PRESSURE_UNIT = 39;
        private const int CALC_INVALID_TEMPERATURE_UNIT = 40;
        private const int CALC_INVALID_DENSITY_UNIT = 41;
        private const int CALC_INVALID_CALORIFIC_VALUE_UNIT = 42;

        private const byte CommTypeHart = 0;
        private const double R = 8.314462618;           // J/(mol K)
        private const double MolarMassAir = 28.9647;    // g/mol
        private const double FracSumTolerance = 1e-3;

        // Critical temperature (K), critical pressure (MPa) and molar mass (g/mol) in AGA8 detail
        // order: methane, nitrogen, CO2, ethane, propane, water, H2S, hydrogen, CO, oxygen,
        // i-butane, n-butane, i-pentane, n-pentane, n-hexane, n-heptane, n-octane, n-nonane,
        // n-decane, helium, argon.
        private static readonly double[] Tc =
        {
            190.564, 126.192, 304.128, 305.322, 369.89, 647.096, 373.1, 33.145, 132.86, 154.581,
            407.81, 425.125, 460.35, 469.7, 507.82, 540.13, 569.32, 594.55, 617.7, 5.1953, 150.687
        };
        private static readonly double[] Pc =
        {
            4.5992, 3.3958, 7.3773, 4.8722, 4.2512, 22.064, 9.000, 1.2964, 3.494, 5.043,
            3.629, 3.796, 3.378, 3.370, 3.034, 2.736, 2.497, 2.281, 2.103, 0.22746, 4.863
        };
        private static readonly double[] M =
        {
            16.043, 28.0135, 44.010, 30.070, 44.097, 18.0153, 34.082, 2.0159, 28.010, 31.9988,
            58.123, 58.123, 72.150, 72.150, 86.177, 100.204, 114.231, 128.258, 142.285, 4.0026, 39.948
        };
        private const int IdxCO2 = 2;
        private const int IdxH2 = 7;

        [ThreadStatic]
        private static double _compFactor;
        [ThreadStatic]
        private static double _density;

        /// <summary>
        /// Compressibility factor and density (kg/m3) from a 21-component composition in mole
        /// fractions (not percent), AGA8 detail order. Returns 0 or a response code.
        /// </summary>
        public static int aga3Calc(byte commType, double pressure, UInt16 pressureUnit, double temperature, UInt16 temperatureUnit,
            double methane, double nitrogen, double carbonDioxide, double ethane, double propane,
            double water, double hydrogenSulfide, double hydrogen, double carbonMonoxide, double oxygen,
            double isoButane, double nButane, double isoPentane, double nPentane, double nHexane,
            double nHeptane, double nOctane, double nNonane, double nDecane, double helium, double argon)
        {
            _compFactor = 0.0;
            _density = 0.0;

            double[] x =
            {
                methane, nitrogen, carbonDioxide, ethane, propane, water, hydrogenSulfide, hydrogen,
                carbonMonoxide, oxygen, isoButane, nButane, isoPentane, nPentane, nHexane, nHeptane,
                nOctane, nNonane, nDecane, helium, argon
            };

            double p;
            double t;
            int code = ConvertInputs(commType, pressure, pressureUnit, temperature, temperatureUnit, out p, out t);
            if (code != OK)
            {
                return code;
            }

            double sum = 0.0;
            for (int i = 0; i < x.Length; i++)
            {
                if (!(x[i] >= 0.0 && x[i] <= 1.0))
                {
                    return CALC_METHANE_OUT_RANGE + i;
                }
                sum += x[i];
            }
            if (!(Math.Abs(sum - 1.0) <= FracSumTolerance))
            {
                return CALC_FRAC_SUM_OUT_RANGE;
            }

            // Kay's rule on the normalised composition.
            double tpc = 0.0;
            double ppc = 0.0;
            double molarMass = 0.0;
            for (int i = 0; i < x.Length; i++)
            {
                double xi = x[i] / sum;
                tpc += xi * Tc[i];
                ppc += xi * Pc[i] * 1e6;
                molarMass += xi * M[i];
            }

            double z;
            code = Papay(p / ppc, t / tpc, out z);
            if (code != OK)
            {
                return code;
            }

            _compFactor = z;
            _density = p * molarMass * 1e-3 / (z * R * t);
            return OK;
        }

        /// <summary>
        /// Compressibility factor and density from the standard density at reference conditions
        /// refCond, the calorific value and the CO2 and H2 mole fractions (not percent). The
        /// standard density and the returned density are both in densityUnit. Returns 0 or a
        /// response code.
        /// </summary>
        public static int gerg88Calc(byte commType, double pressure, UInt16 pressureUnit, double temperature, UInt16 temperatureUnit,
            byte refCond, double standardDensity, UInt16 densityUnit, double calorificValue, UInt16 calorificValueUnit,
            double carbonDioxide, double hydrogen)
        {
            _compFactor = 0.0;
            _density = 0.0;

            double p;
            double t;
            int code = ConvertInputs(commType, pressure, pressureUnit, temperature, temperatureUnit, out p, out t);
            if (code != OK)
            {
                return code;
            }

            double densityFactor;
            if (!DensityToKgPerM3(densityUnit, out densityFactor))
            {
                return CALC_INVALID_DENSITY_UNIT;
            }
            // 0 is the only calorific value unit/mode the callers pass. The value is checked but
            // not used by this stand-in; its unit is not known well enough to check a range.
            if (calorificValueUnit != 0)
            {
                return CALC_INVALID_CALORIFIC_VALUE_UNIT;
            }
            if (!(calorificValue > 0.0) || double.IsInfinity(calorificValue))
            {
                return CALC_CALOR_VAL_OUT_RANGE;
            }

            // Reference conditions as labelled in the plug-in's list: 1 = 1013.25 mbar 0 degC,
            // 3 = 1013.25 mbar 20 degC, 4 = 14.7 psia 60 degF, 5 = 14.7 psia 70 degF.
            double pRef;
            double tRef;
            switch (refCond)
            {
                case 1:
                    pRef = 101325.0;
                    tRef = 273.15;
                    break;
                case 3:
                    pRef = 101325.0;
                    tRef = 293.15;
                    break;
                case 4:
                    pRef = 14.7 * 6894.757293168;
                    tRef = (60.0 + 459.67) * 5.0 / 9.0;
                    break;
                case 5:
                    pRef = 14.7 * 6894.757293168;
                    tRef = (70.0 + 459.67) * 5.0 / 9.0;
                    break;
                default:
                    return CALC_REF_COND_INVALID;
            }

            // SGERG-88 composition ranges: CO2 0 to 0.30, H2 0 to 0.10.
            if (!(carbonDioxide >= 0.0 && carbonDioxide <= 0.30))
            {
                return CALC_CARBON_DIOXIDE_OUT_RANGE;
            }
            if (!(hydrogen >= 0.0 && hydrogen <= 0.10))
            {
                return CALC_HYDROGEN_OUT_RANGE;
            }

            double rhoRef = standardDensity * densityFactor;
            if (!(rhoRef > 0.0) || double.IsInfinity(rhoRef))
            {
                return CALC_REL_MASS_OUT_RANGE;
            }

            // M = rho_ref Z_ref R T_ref / p_ref, where Z_ref itself depends on M: iterate from
            // Z_ref = 1.
            double zRef = 1.0;
            double molarMass = 0.0;
            double tpc = 0.0;
            double ppc = 0.0;
            bool converged = false;
            for (int i = 0; i < 50 && !converged; i++)
            {
                molarMass = rhoRef * zRef * R * tRef / pRef * 1e3;
                double relDensity = molarMass / MolarMassAir;
                // SGERG-88 relative density range.
                if (!(relDensity >= 0.55 && relDensity <= 0.90))
                {
                    return CALC_REL_MASS_OUT_RANGE;
                }
                code = SuttonKay(molarMass, carbonDioxide, hydrogen, out tpc, out ppc);
                if (code != OK)
                {
                    return code;
                }
                double zNew;
                code = Papay(pRef / ppc, tRef / tpc, out zNew);
                if (code != OK)
                {
                    return CALC_NO_SOLUTION;
                }
                converged = Math.Abs(zNew - zRef) < 1e-10;
                zRef = zNew;
            }
            if (!converged)
            {
                return CALC_NO_CONVERGENCY;
            }

            double z;
            code = Papay(p / ppc, t / tpc, out z);
            if (code != OK)
            {
                return code;
            }

            _compFactor = z;
            _density = p * molarMass * 1e-3 / (z * R * t) / densityFactor;
            return OK;
        }

        /// <summary>
        /// Compressibility factor of the last calculation on this thread (0 after a rejected call).
        /// </summary>
        public static double getCompFactor()
        {
            return _compFactor;
        }

        /// <summary>
        /// Density at flowing conditions of the last calculation on this thread: kg/m3 after
        /// aga3Calc, the densityUnit passed after gerg88Calc (0 after a rejected call).
        /// </summary>
        public static double getDensity()
        {
            return _density;
        }

        private static int ConvertInputs(byte commType, double pressure, UInt16 pressureUnit, double temperature, UInt16 temperatureUnit,
            out double pa, out double kelvin)
        {
            pa = 0.0;
            kelvin = 0.0;
            if (commType != CommTypeHart)
            {
                // Only HART unit codes are known, so no unit is valid for another type.
                return CALC_INVALID_COMM_TYPE_PRESSURE_UNIT;
            }
            if (!PressureToPa(pressureUnit, pressure, out pa))
            {
                return CALC_INVALID_PRESSURE_UNIT;
            }
            if (!TemperatureToK(temperatureUnit, temperature, out kelvin))
            {
                return CALC_INVALID_TEMPERATURE_UNIT;
            }
            if (!(pa > 0.0) || double.IsInfinity(pa))
            {
                return CALC_PRESSURE_OUT_RANGE;
            }
            if (!(kelvin > 0.0) || double.IsInfinity(kelvin))
            {
                return CALC_TEMPERATURE_OUT_RANGE;
            }
            return OK;
        }

        private static bool PressureToPa(UInt16 unit, double value, out double pa)
        {
            double factor;
            switch (unit)
            {
                case 6:     // psi
                    factor = 6894.757293168;
                    break;
                case 7:     // bar
                    factor = 1e5;
                    break;
                case 8:     // mbar
                    factor = 100.0;
                    break;
                case 10:    // kg/cm2
                    factor = 98066.5;
                    break;
                case 11:    // Pa
                    factor = 1.0;
                    break;
                case 12:    // kPa
                    factor = 1e3;
                    break;
                case 237:   // MPa
                    factor = 1e6;
                    break;
                default:
                    pa = 0.0;
                    return false;
            }
            pa = value * factor;
            return true;
        }

        private static bool TemperatureToK(UInt16 unit, double value, out double kelvin)
        {
            switch (unit)
            {
                case 32:    // degC
                    kelvin = value + 273.15;
                    return true;
                case 33:    // degF
                    kelvin = (value + 459.67) * 5.0 / 9.0;
                    return true;
                case 34:    // degR
                    kelvin = value * 5.0 / 9.0;
                    return true;
                case 35:    // K
                    kelvin = value;
                    return true;
                default:
                    kelvin = 0.0;
                    return false;
            }
        }

        // Factor from one densityUnit to kg/m3.
        private static bool DensityToKgPerM3(UInt16 unit, out double factor)
        {
            switch (unit)
            {
                case 91:    // g/cm3
                case 95:    // g/mL
                case 96:    // kg/L
                    factor = 1e3;
                    return true;
                case 92:    // kg/m3
                case 97:    // g/L
                    factor = 1.0;
                    return true;
                case 94:    // lb/ft3
                    factor = 16.018463373960138;
                    return true;
                case 98:    // lb/in3
                    factor = 27679.904710203125;
                    return true;
                default:
                    factor = 0.0;
                    return false;
            }
        }

        // Sutton (1985) pseudo-criticals of the hydrocarbon part, mixed with CO2 and H2 by Kay's
        // rule. Returns CALC_CONFLICTING_INPUT when the hydrocarbon part would be lighter than
        // methane, i.e. the standard density does not fit the CO2 and H2 content.
        private static int SuttonKay(double molarMass, double xCO2, double xH2, out double tpc, out double ppc)
        {
            tpc = 0.0;
            ppc = 0.0;
            double xHc = 1.0 - xCO2 - xH2;
            double gHc = (molarMass - xCO2 * M[IdxCO2] - xH2 * M[IdxH2]) / xHc / MolarMassAir;
            if (!(gHc >= 0.55))
            {
                return CALC_CONFLICTING_INPUT;
            }
            double tpcHc = (169.2 + 349.5 * gHc - 74.0 * gHc * gHc) * 5.0 / 9.0;       // degR to K
            double ppcHc = (756.8 - 131.0 * gHc - 3.6 * gHc * gHc) * 6894.757293168;   // psia to Pa
            tpc = xHc * tpcHc + xCO2 * Tc[IdxCO2] + xH2 * Tc[IdxH2];
            ppc = xHc * ppcHc + (xCO2 * Pc[IdxCO2] + xH2 * Pc[IdxH2]) * 1e6;
            return OK;
        }

        private static int Papay(double ppr, double tpr, out double z)
        {
            z = 0.0;
            if (!(ppr > 0.0 && ppr <= 15.0))
            {
                return CALC_PRESSURE_OUT_RANGE;
            }
            if (!(tpr >= 1.05 && tpr <= 3.0))
            {
                return CALC_TEMPERATURE_OUT_RANGE;
            }
            z = 1.0 - 3.52 * ppr / Math.Pow(10.0, 0.9813 * tpr) + 0.274 * ppr * ppr / Math.Pow(10.0, 0.8157 * tpr);
            if (!(z > 0.0))
            {
                z = 0.0;
                return CALC_NO_SOLUTION;
            }
            return OK;
        }
    }
}
