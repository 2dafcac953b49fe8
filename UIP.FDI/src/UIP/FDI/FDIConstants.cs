namespace UIP.FDI
{
    /// <summary>
    /// All Global Constants for All FDI Devices
    /// </summary>
    public static class FDIConstants
    {
        ///<summary>  
        ///Value for Bitmask calculation
        ///</summary>
        public static int[] Value = new int[2] { 0, 0 };
    }
}
