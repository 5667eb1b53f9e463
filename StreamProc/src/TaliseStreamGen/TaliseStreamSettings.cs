using System;

namespace TaliseStreamGen
{
    /// <summary>
    /// The device setup the generated streams depend on. Each property can be written into a stream
    /// text as $Name (see TaliseStreamGenerator.AssembleStreams).
    /// </summary>
    public class TaliseStreamSettings
    {
        public enum Framer
        {
            FramerA,
            FramerB
        }

        /// <summary>Rx sample format: B = bits of the sample, N = bits it takes in the JESD stream.</summary>
        public enum DataFormat
        {
            B16N16,
            B12N16,
            B24N32
        }

        public Framer RxFramerSelect { get; set; } = Framer.FramerA;
        public Framer OrxFramerSelect { get; set; } = Framer.FramerB;
        public byte RxM { get; set; } = 4;
        public byte RxS { get; set; } = 1;
        public byte OrxM { get; set; } = 2;
        public byte OrxS { get; set; } = 1;
        public bool AdcStitchingEnabled { get; set; }
        public bool DacPowerDownEnabled { get; set; } = true;
        public DataFormat RxFormatting { get; set; } = DataFormat.B16N16;
        public bool OverrideOrxLoSelect { get; set; }
        public bool DualChannelStreamEnabled { get; set; }
        /// <summary>ADC power-up delay in ARM clocks.</summary>
        public ushort AdcPowerupDelay { get; set; } = 240;
        /// <summary>ADC settling delay in ARM clocks.</summary>
        public ushort AdcSettlingDelay { get; set; } = 272;

        public TaliseStreamSettings Clone()
        {
            return (TaliseStreamSettings)MemberwiseClone();
        }
    }
}
