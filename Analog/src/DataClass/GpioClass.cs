namespace DataClass
{
    /// <summary>
    /// The GPIO configuration gathered from the GPIO panels before it is programmed: which pins are
    /// active, inputs or outputs (bit n = GPIO n), which source drives each nibble of four pins, and
    /// the monitor output.
    /// </summary>
    public class GpioClass
    {
        public class MonitorOut
        {
            public int monitor_index;
            public int monitor_gpio_pins;
        }

        public MonitorOut monOut = new MonitorOut();
        /// <summary>Bit n set: nibble n (pins 4n..4n+3) has been given a source.</summary>
        public int GpioSrcCtrlInt;
        public uint GPIO_active_1p8;
        public uint Gpio_input;
        public uint Gpio_output;
        public int Gpio_first_nibble;
        public int Gpio_second_nibble;
        public int Gpio_third_nibble;
        public int Gpio_fourth_nibble;
        public int Gpio_fifth_nibble;

        public void clearGpioSettings()
        {
            monOut = new MonitorOut();
            GpioSrcCtrlInt = 0;
            GPIO_active_1p8 = 0;
            Gpio_input = 0;
            Gpio_output = 0;
            Gpio_first_nibble = 0;
            Gpio_second_nibble = 0;
            Gpio_third_nibble = 0;
            Gpio_fourth_nibble = 0;
            Gpio_fifth_nibble = 0;
        }

        /// <summary>Sets the source of nibble 0..4.</summary>
        public void set_nibble(int nibble, int source)
        {
            switch (nibble)
            {
                case 0: Gpio_first_nibble = source; break;
                case 1: Gpio_second_nibble = source; break;
                case 2: Gpio_third_nibble = source; break;
                case 3: Gpio_fourth_nibble = source; break;
                case 4: Gpio_fifth_nibble = source; break;
            }
        }

        public void setGpioMonOutObj(byte monitorGpioPins, byte monitorIndex)
        {
            monOut.monitor_gpio_pins = monitorGpioPins;
            monOut.monitor_index = monitorIndex;
        }
    }
}
