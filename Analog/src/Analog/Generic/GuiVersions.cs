namespace Analog.Generic
{
    /// <summary>
    /// Device names the program shows and looks for in the device selection.
    /// </summary>
    public static class GuiVersions
    {
        /// <summary>The TDD device (Rx, Tx and ORx on one chip).</summary>
        public const string TDD_ADRV9009 = "ADRV9009";
    }
}
