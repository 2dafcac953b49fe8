namespace PanelData
{
    /// <summary>
    /// The gas settings as last read from or sent to the device: the 21 mole fractions in percent, the
    /// calorific value, the reference condition (GasRef) and the calculation mode
    /// (GasComputeType). The send methods write only what differs from these.
    /// </summary>
    public class FlowMoleFraction
    {
        public double Methane { get; set; }
        public double Nitrogen { get; set; }
        public double CarbonDioxide { get; set; }
        public double Ethane { get; set; }
        public double Propane { get; set; }
        public double Water { get; set; }
        public double HydrogenSulfide { get; set; }
        public double Hydrogen { get; set; }
        public double CarbonMonoxide { get; set; }
        public double Oxygen { get; set; }
        public double Isobutane { get; set; }
        public double nButane { get; set; }
        public double Isopentane { get; set; }
        public double nPentane { get; set; }
        public double nHexane { get; set; }
        public double Heptane { get; set; }
        public double Octane { get; set; }
        public double Nonane { get; set; }
        public double Decane { get; set; }
        public double Helium { get; set; }
        public double Argon { get; set; }
        public double CaloricficVal { get; set; }
        public int RefCondnVal { get; set; }
        public int GasStdModeVal { get; set; }
    }
}
